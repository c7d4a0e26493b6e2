/*
 * JSON body posted for every payment action. The client fills in Context, and PayDate is filled
 * only for SendPayments.
 */
namespace Belvovan.BrightPay.Cloud.Vendor.Client.Payments {
    public class PaymentServiceRequest {
        public PaymentServiceRequestTypeEnum RequestType { get; set; }
        public string Parameter { get; set; }
        public VendorConfigurationOption SelectedOption { get; set; }
        public string Context { get; set; }
        public string PayDate { get; set; }
        public PaymentServicePaymentBatch PaymentBatch { get; set; }
    }
}
