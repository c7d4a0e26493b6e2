/*
 * Describes a payslip report record: its employee and a string query returning an untyped result.
 */
namespace Belvovan.UK.BrightPay.Data
{
    using Belvovan.UK.BrightPay.Data.Reporting;
    
    internal interface IPayslipReportRecordSource
    {
        Employee Employee
        {
            get;
        }

        object Query(string query);
    }
}
