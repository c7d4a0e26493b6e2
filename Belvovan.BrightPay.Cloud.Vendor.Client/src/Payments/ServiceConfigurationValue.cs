/*
 * Pairs an identifier with a string value.
 */
namespace Belvovan.BrightPay.Cloud.Vendor.Client.Payments {
    public class ServiceConfigurationValue {
        public string ID { get; set; }
        public string StringValue { get; set; }
    }
}
