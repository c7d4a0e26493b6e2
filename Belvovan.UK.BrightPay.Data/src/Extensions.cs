/*
 * Provides decimal rounding helpers for money, each of which first rounds to four decimal places
 * and then rounds to pence or whole pounds.
 */
namespace Belvovan.UK.BrightPay.Data
{
    using System;

    public static class Extensions
    {
        public static decimal RoundToNearestPenny(this decimal value)
        {
            return Math.Round(value.RoundToNearestHundredthPenny() * 100M) * 0.01M;
        }

        public static decimal RoundUpPenny(this decimal value)
        {
            // Pre-rounding stops tiny excess from forcing a rise: 2.00001 becomes 2.0000 first, so
            // the ceiling stays 2.00 rather than 2.01.
            return Math.Ceiling(value.RoundToNearestHundredthPenny() * 100M) * 0.01M;
        }

        public static decimal RoundDownPenny(this decimal value)
        {
            return Math.Floor(value.RoundToNearestHundredthPenny() * 100M) * 0.01M;
        }

        public static decimal RoundUpPound(this decimal value)
        {
            return Math.Ceiling(value.RoundToNearestHundredthPenny());
        }

        public static decimal RoundDownPound(this decimal value)
        {
            return Math.Floor(value.RoundToNearestHundredthPenny());
        }

        /// <summary>
        /// Math.Round without a mode rounds ties to even, so 1.23445 becomes 1.2344, not 1.2345.
        /// </summary>
        public static decimal RoundToNearestHundredthPenny(this decimal value)
        {
            return Math.Round(value * 10000M) * 0.0001M;
        }
    }
}
