using System;

namespace CytaDor.Utilities
{
    /// <summary>
    /// Small numeric helpers. Inside this class Math names the class itself, so System.Math is
    /// written out.
    /// </summary>
    public static class Math
    {
        /// <summary>
        /// An odd value goes down by one, so 7 gives 6 and -3 gives -4; an even value is kept.
        /// </summary>
        public static int RoundDownToClosestEven(int value)
        {
            return value % 2 == 0 ? value : value - 1;
        }

        /// <summary>
        /// Inclusive: true when lower &lt;= value &lt;= upper.
        /// </summary>
        public static bool Between(double value, double lower, double upper)
        {
            return value >= lower && value <= upper;
        }

        /// <summary>
        /// Rounds to the nearest whole number, halves away from zero, so 2.5 gives 3 and -2.5
        /// gives -3.
        /// </summary>
        public static int RoundOff(double value)
        {
            return (int)System.Math.Round(value, MidpointRounding.AwayFromZero);
        }
    }
}
