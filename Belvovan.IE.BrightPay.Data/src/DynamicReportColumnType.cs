/*
 * Kinds of value a dynamic report column can show, numbered 0 to 6.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public enum DynamicReportColumnType
    {
        HourlyRate,
        DailyRate,
        PieceRate,
        AdditionType,
        DeductionType,
        PensionScheme,
        SavingsScheme
    }
}
