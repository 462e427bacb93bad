namespace CytaDor.ProductionTests
{
    static class TestConstants
    {
        /// <summary>
        /// Pause in milliseconds between consecutive steps.
        /// </summary>
        public static int SleepBetweenTests { get { return 200; } }

        public static string errMessage = "Connect the test fixture";
    }
}
