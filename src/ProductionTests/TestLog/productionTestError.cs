/*
 * Log entry for a failed check: test name, message, measured values as text, and comment.
 */
namespace CytaDor.ProductionTests.TestLog
{
    public class productionTestError : productionTestObj
    {
        public string Test { get; set; }
        public string Message { get; set; }
        public string MeassurementValues { get; set; }
        public string Comment { get; set; }
    }
}
