/*
 * Money rounding helpers on decimal. Every penny helper, and the pound ceiling and floor, first
 * round to four decimal places (half away from zero), so tiny residues do not tip a value into the
 * next unit.
 */
using System;

namespace Belvovan.UK.Workings {
    public static class Extensions {
        public static decimal RoundToNearestPenny(this decimal value) {
            return Math.Round(RoundToNearestHundredthPenny(value) * 100, MidpointRounding.AwayFromZero) * 0.01m;
        }

        /// <summary>
        /// Example: 1.00001 first becomes 1.0000, so the result is 1.00, where a direct ceiling
        /// would give 1.01.
        /// </summary>
        public static decimal RoundUpPenny(this decimal value) {
            return Math.Ceiling(RoundToNearestHundredthPenny(value) * 100) * 0.01m;
        }

        public static decimal RoundDownPenny(this decimal value) {
            return Math.Floor(RoundToNearestHundredthPenny(value) * 100) * 0.01m;
        }

        /// <summary>
        /// Skips the four-place pre-step, so 2.49995 gives 2 rather than 3.
        /// </summary>
        public static decimal RoundToNearestPound(this decimal value) {
            return Math.Round(value, MidpointRounding.AwayFromZero);
        }
        public static decimal RoundUpPound(this decimal value) {
            return Math.Ceiling(RoundToNearestHundredthPenny(value));
        }

        public static decimal RoundDownPound(this decimal value) {
            return Math.Floor(RoundToNearestHundredthPenny(value));
        }

        public static decimal RoundToNearestHundredthPenny(this decimal value) {
            return Math.Round(value * 10000, MidpointRounding.AwayFromZero) * 0.0001m;
        }

        /// <summary>
        /// Converting to int throws OverflowException when the pence value falls outside the Int32
        /// range.
        /// </summary>
        public static int AsPence(this decimal value) {
            return (int)Math.Round(value * 100, MidpointRounding.AwayFromZero);
        }
    }
}
