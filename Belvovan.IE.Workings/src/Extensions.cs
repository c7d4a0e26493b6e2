/*
 * Rounding helpers for money in pence and pounds, plus a pence converter and a chaining helper.
 * Most penny and pound rounders first round to four decimal places through
 * RoundToNearestHundredthPenny. That way tiny residue left by earlier arithmetic does not push a
 * value across a penny or pound boundary.
 */
using System;

namespace Belvovan.IE.Workings
{
    public static class Extensions
    {
        public static decimal RoundToNearestPenny(this decimal value)
        {
            // Midpoints go to the even penny, as Math.Round does by default: 2.345 stays 2.3450,
            // times 100 is 234.5, which rounds to 234 and gives 2.34.
            return Math.Round(value.RoundToNearestHundredthPenny() * 100) * 0.01M;
        }

        public static decimal RoundUpPenny(this decimal value)
        {
            // The pre-rounding matters here: 1.00001 first becomes 1.0000, so the ceiling stays
            // 1.00 rather than 1.01.
            return Math.Ceiling(value.RoundToNearestHundredthPenny() * 100) * 0.01M;
        }

        public static decimal RoundDownPenny(this decimal value)
        {
            return Math.Floor(value.RoundToNearestHundredthPenny() * 100) * 0.01M;
        }

        public static decimal RoundToNearestPound(this decimal value) {
	        // Unlike the other rounders this skips the four-place step and sends midpoints away
	        // from zero, so 2.5 gives 3.
	        return Math.Round(value, MidpointRounding.AwayFromZero);
        }

        public static decimal RoundUpPound(this decimal value) {
	        return Math.Ceiling(value.RoundToNearestHundredthPenny());
        }

        public static decimal RoundDownPound(this decimal value) {
	        return Math.Floor(value.RoundToNearestHundredthPenny());
        }

        #region RoundToNearestHundredthPenny

        public static decimal RoundToNearestHundredthPenny(this decimal value)
        {
            return Math.Round(value * 10000) * 0.0001M;
        }

        #endregion

        #region AsPence

        public static int AsPence(this decimal value)
        {
            // Halves go away from zero, so 0.125 gives 13; a pence total outside the int range
            // throws OverflowException on the cast.
            return (int) Math.Round(value * 100, MidpointRounding.AwayFromZero);
        }

        #endregion

        #region Assign

        /// <summary>
        /// Passes the value through the function and returns its result, so a transformation can be
        /// chained onto an expression.
        /// </summary>
        public static T Assign<T>(this T value, Func<T, T> function)
        {
            return function(value);
        }

        #endregion
    }
}
