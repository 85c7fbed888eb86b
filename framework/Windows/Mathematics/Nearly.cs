using System;

namespace Sytazo.Windows.Mathematics
{
    public static class Nearly
    {
        /// <summary>
        /// Whether the two values differ by at most the tolerance.
        /// </summary>
        public static bool Equals(double value1, double value2, double tolerance)
        {
            return Math.Abs(value1 - value2) <= tolerance;
        }
    }
}
