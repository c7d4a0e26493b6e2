/*
 * Lists the kinds of payslip item a report column can be defined from.
 */
namespace Belvovan.UK.BrightPay.Data.Reporting
{
    public enum PayslipItemReportColumnDefinitionType
    {
        HourlyRate,
        DailyRate,
        AdditionType,
        DeductionType,
        PensionScheme,
        SavingsScheme
    }
}
