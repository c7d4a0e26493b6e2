namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// PayslipReport.ShowResultsFor values beyond ReportShowResultsFor's (Items 1, Departments 2,
    /// Both 3): Totals shows neither employee nor department rows, only the totals.
    /// </summary>
    public static class PayslipReportShowResultsFor
    {
        public const int Totals = 4;
    }
}
