/*
 * Carries the vendor token value sent in the VendorToken request header.
 */
namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
    public class VendorServiceToken
    {
        public string ClientValue { get; set; }
    }
}
