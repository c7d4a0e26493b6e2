/*
 * Internal report source that gives an Employee and answers a string query.
 */
namespace Belvovan.IE.BrightPay.Data
{
    internal interface IReportRecordSource
    {
        Employee Employee { get; }
        object Query(string query);
    }
}
