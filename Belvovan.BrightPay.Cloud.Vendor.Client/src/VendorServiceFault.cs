namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
	/// <summary>
	/// A fault reported by the vendor service, in the problem details form (type, title, status, detail, instance).
	/// </summary>
	public class VendorServiceFault
	{
		public string? Type { get; set; }
		public string? Title { get; set; }
		public int? Status { get; set; }
		public string? Detail { get; set; }
		public string? Instance { get; set; }
	}
}
