using System;

namespace BeltaFen.Core.Extensions
{
    public static class NumberExtensions
    {
        /// <summary>
        /// True when the two values differ by no more than epsilon.
        /// </summary>
        public static bool NearlyEqual(this double value, double other, double epsilon = 0.00001)
        {
            return Math.Abs(value - other) <= epsilon;
        }
    }
}
