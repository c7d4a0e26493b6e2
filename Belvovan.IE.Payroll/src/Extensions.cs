/*
 * Rounds decimal amounts to the penny, the pound or four decimal places, and converts amounts to
 * whole pence. The penny and pound ceiling and floor helpers first snap the value to four decimal
 * places, so that tiny trailing noise does not push the value across a boundary. For example,
 * RoundUpPenny(2.00001) snaps to 2.0000 and gives 2.00, not 2.01.
 */
using System;

namespace Belvovan.IE.Payroll
{
    public static class Extensions
    {
        public static decimal RoundToNearestPenny(this decimal value)
        {
            // Math.Round without a MidpointRounding argument rounds halves to even. So 0.125
            // becomes 12.5 pence, then 12, giving 0.12, while RoundToNearestPound rounds halves
            // away from zero.
            return Math.Round(value.RoundToNearestHundredthPenny() * 100M) * 0.01M;
        }

        public static decimal RoundUpPenny(this decimal value)
        {
            return Math.Ceiling(value.RoundToNearestHundredthPenny() * 100M) * 0.01M;
        }

        public static decimal RoundDownPenny(this decimal value)
        {
            return Math.Floor(value.RoundToNearestHundredthPenny() * 100M) * 0.01M;
        }

        public static decimal RoundToNearestPound(this decimal value)
        {
            return Math.Round(value, MidpointRounding.AwayFromZero);
        }

        public static decimal RoundUpPound(this decimal value)
        {
            return Math.Ceiling(value.RoundToNearestHundredthPenny());
        }

        public static decimal RoundDownPound(this decimal value)
        {
            return Math.Floor(value.RoundToNearestHundredthPenny());
        }

        public static decimal RoundToNearestHundredthPenny(this decimal value)
        {
            return Math.Round(value * 10000M) * 0.0001M;
        }

        public static int AsPence(this decimal value)
        {
            // Halves round away from zero, so 1.005 gives 101. The explicit decimal-to-int cast
            // throws OverflowException for amounts outside the int range.
            return (int)Math.Round(value * 100M, MidpointRounding.AwayFromZero);
        }
    }
}
