
/*
 * Six payslip item kinds: hourly and daily rates, additions, deductions, pension and savings
 * schemes.
 */
namespace Belvovan.IE.BrightPay.Data.Reporting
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
