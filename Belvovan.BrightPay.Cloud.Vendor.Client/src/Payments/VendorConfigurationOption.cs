/*
 * One selectable choice. Its Value is matched against SelectedValue to pick the default.
 */
namespace Belvovan.BrightPay.Cloud.Vendor.Client.Payments {
    public class VendorConfigurationOption {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
        public string OptionTypeCode { get; set; }
    }
}
