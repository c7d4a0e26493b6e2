/*
 * Selects how a set of values is combined into one result.
 */
namespace Belvovan.UK.BrightPay.Data
{
    public enum Aggregate
    {
        Sum = 0,
        Average = 1,
        Minimum = 2,
        Maximum = 3,
        Last = 4
    }
}
