namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Which kinds of payslip item Payslip.Zeroise sets to zero, and which of those it removes instead.
    /// </summary>
    public class ZeroisePayslipSettings
    {
        public bool IsPeriodPayZeroised { get; set; }
        public bool IsPeriodPayRemoved { get; set; }
        public bool IsRegularDailyPayZeroised { get; set; }
        public bool IsRegularDailyPayRemoved { get; set; }
        public bool IsOvertimeDailyPayZeroised { get; set; }
        public bool IsOvertimeDailyPayRemoved { get; set; }
        public bool IsRegularHourlyPayZeroised { get; set; }
        public bool IsRegularHourlyPayRemoved { get; set; }
        public bool IsOvertimeHourlyPayZeroised { get; set; }
        public bool IsOvertimeHourlyPayRemoved { get; set; }
        public bool IsPiecePayZeroised { get; set; }
        public bool IsPiecePayRemoved { get; set; }
        public bool IsAdditionsZeroised { get; set; }
        public bool IsAdditionsRemoved { get; set; }
        public bool IsDeductionsZeroised { get; set; }
        public bool IsDeductionsRemoved { get; set; }
        public bool IsPensionSchemeDeductionsZeroised { get; set; }
        public bool IsPensionSchemeDeductionsRemoved { get; set; }
        public bool IsSavingsSchemeTransactionsZeroised { get; set; }
        public bool IsSavingsSchemeTransactionsRemoved { get; set; }
    }
}
