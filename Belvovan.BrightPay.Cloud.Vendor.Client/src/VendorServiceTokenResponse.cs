/*
 * A token reply, including whether and where external authentication is required.
 */
namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
    public class VendorServiceTokenResponse
    {

        public string Token { get; set; }
        public bool ExternalAuthRequired { get; set; }

        public string ExternalAuthUrl { get; set; }
    }
}
