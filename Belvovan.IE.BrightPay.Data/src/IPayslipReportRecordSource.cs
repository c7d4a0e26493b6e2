namespace Belvovan.IE.BrightPay.Data
{
	// Given a query (string), returns a structure holding the result.
	internal interface IPayslipReportRecordSource
	{
		Employee Employee { get; }

		object Query(string query);
	}
}
