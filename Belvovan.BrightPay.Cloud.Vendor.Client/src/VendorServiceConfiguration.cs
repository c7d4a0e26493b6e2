namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
	/// <summary>
	/// What the client needs to know about one vendor: its addresses for tokens, authorisation and
	/// its API, and how it is shown to the user. Vendor lists from the service are read into it.
	/// </summary>
	public class VendorServiceConfiguration
	{
		public string? VendorName { get; set; }
		public string? VendorID { get; set; }
		public string? TokenUrl { get; set; }
		public string? RevokeUrl { get; set; }
		public string? AuthRedirectUrl { get; set; }
		public string? ClientRedirectUrl { get; set; }
		public string? ApiBaseUrl { get; set; }
		public string? LoginUrl { get; set; }
		public string? InfoUrl { get; set; }
		public string? Comments { get; set; }
		public int ExternalAuthBrowserWidth { get; set; }
		public int ExternalAuthBrowserHeight { get; set; }
		public string? VendorLogoSmallBase64 { get; set; }
		public string? VendorLogoLargeBase64 { get; set; }

		/// <summary>
		/// Set by the service when it picked this vendor from the context stored by the last payment.
		/// </summary>
		public bool AutoSelectedBasedOnPreviousContext { get; set; }
	}
}
