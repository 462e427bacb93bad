/*
 * Empty base type that every serialized log entry derives from.
 */
namespace CytaDor.ProductionTests.TestLog
{
    public class productionTestObj
    {
    }
}
