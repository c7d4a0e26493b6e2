/*
 * Journal-specific vendor configuration that adds nothing to the shared base settings.
 */
namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
	public class JournalVendorServiceConfiguration : VendorServiceConfiguration
	{
        public JournalVendorServiceConfiguration()
        {
        }
    }
}
