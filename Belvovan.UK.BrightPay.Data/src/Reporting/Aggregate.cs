/*
 * Names the summary functions a report can apply over a column's values.
 */
namespace Belvovan.UK.BrightPay.Data.Reporting
{
    public enum Aggregate
    {
        Count,
        Sum,
        Average,
        Minimum,
        Maximum
    }
}
