/*
 * Classifies an addition calculation method as percentage-based or fixed-amount by the text of its
 * name.
 */
namespace Belvovan.UK.BrightPay.Data
{
    public static class AdditionCalculationMethodExtensions
    {
        public static bool IsFixedAmount(this AdditionCalculationMethod calculationMethod)
        {
            return !calculationMethod.IsPercentage();
        }

        public static bool IsPercentage(this AdditionCalculationMethod calculationMethod)
        {
            // Ordinal prefix match: any value whose text begins with Percentage counts, and every
            // other value is treated as fixed.
            return calculationMethod.ToString().StartsWith("Percentage", System.StringComparison.Ordinal);
        }
    }
}
