/*
 * Log entry that holds a test name and a free-text comment.
 */
namespace CytaDor.ProductionTests.TestLog
{
    public class productionTestComment : productionTestObj
    {
        public string Test { get; set; }
        public string Comment { get; set; }
    }
}
