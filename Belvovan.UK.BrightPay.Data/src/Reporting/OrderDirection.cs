/*
 * Names the two sort directions for ordering values.
 */
namespace Belvovan.UK.BrightPay.Data.Reporting
{
    public enum OrderDirection
    {
        Ascending,
        Descending
    }
}
