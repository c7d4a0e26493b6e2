namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
	/// <summary>
	/// One line of the journal posted to a vendor (PostJournalsRequest.Content): an amount debited
	/// or credited to an account of the company, with its description, its reference (the employee)
	/// and the tracking category and option (department) it is tracked under.
	/// </summary>
	public class JournalLine
	{
		public string? AccountId { get; set; }
		public string? Description { get; set; }
		public string? Reference { get; set; }
		public decimal Amount { get; set; }
		public bool IsCredit { get; set; }
		public string? TrackingCategoryName { get; set; }
		public string? TrackingOptionName { get; set; }
	}
}
