/*
 * Carries a settable error flag and message, with no check that they agree.
 */
namespace Belvovan.BrightPay.Cloud.Client.Vendor.Payments
{
    public class BasePaymentOutput
    {
        public bool HasError { get; set; }

        public string ErrorMessage { get; set; }
    }
}
