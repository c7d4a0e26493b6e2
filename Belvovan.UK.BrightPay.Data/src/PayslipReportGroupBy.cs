/*
 * Lists payslip report grouping choices; department is the only member.
 */
namespace Belvovan.UK.BrightPay.Data
{
    public enum PayslipReportGroupBy
    {
        Department
    }
}
