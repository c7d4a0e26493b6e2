/*
 * One labelled value in a configuration summary, tagged with its option type.
 */
namespace Belvovan.BrightPay.Cloud.Vendor.Client.Payments {
    public class VendorConfigurationSummaryItem {
        public string OptionTypeCode { get; set; }
        public string Label { get; set; }
        public string Value { get; set; }
    }
}
