/*
 * Two sort directions, ascending and descending, for ordering report results.
 */
namespace Belvovan.IE.BrightPay.Data.Reporting
{
    public enum OrderDirection { Ascending, Descending }
}
