namespace Belvovan.IE.BrightPay.Data
{
	/// <summary>
	/// Fixed category ids of payslip report columns, as ReportColumnCategory numbers them; a column
	/// for one rate's, type's or scheme's payslip items holds period amounts.
	/// </summary>
	public static class PayslipReportColumnCategory
	{
		public const long Employment = 1;
		public const long PeriodAmount = 2;
		public const long YearToDate = 3;
		public const long EmployerItem = 4;
		public const long PayslipItems = PeriodAmount;
	}
}
