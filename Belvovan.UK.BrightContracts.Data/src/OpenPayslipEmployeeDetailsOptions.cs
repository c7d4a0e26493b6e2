/*
 * Three choices for whether employee details are replaced when a payslip is opened: always, only
 * if not scheduled, or never.
 */
namespace Belvovan.UK.BrightContracts.Data
{
    public enum OpenPayslipEmployeeDetailsOptions
    {
        ReplaceAlways,
        ReplaceIfNotScheduled,
        DoNotReplace
    }
}
