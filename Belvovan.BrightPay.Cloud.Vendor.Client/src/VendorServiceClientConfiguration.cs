namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
	/// <summary>
	/// Where the vendor service is and how the client signs in to it.
	/// </summary>
	public class VendorServiceClientConfiguration
	{
		public string? BaseUrl { get; set; }
		public string? IdentityProvider { get; set; }
		public string? IdpClientId { get; set; }
		public string? IdpClientSecret { get; set; }
		public string? IdpScope { get; set; }
		public AuthenticationTypeEnum AuthenticationType { get; set; }
	}
}
