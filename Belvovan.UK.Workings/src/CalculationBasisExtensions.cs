/*
 * Turns a CalculationBasis into display text, optionally lower-cased.
 */
using System;

namespace Belvovan.UK.Workings
{
    public static class CalculationBasisExtensions
    {
        #region Methods

        public static String AsString(this CalculationBasis value, Boolean toLower = false)
        {
            String text;

            switch(value)
            {
                case CalculationBasis.Cumulative:
                    text = "Cumulative";
                    break;

                // Every value other than Cumulative, including any undefined one, reads as
                // Week/Month 1.
                default:
                    text = "Week/Month 1";
                    break;
            }

            return toLower ? text.ToLower() : text;
        }

        #endregion
    }
}
