/*
 * Carries one error from the payment service: the affected subject's ID and name, and the message.
 */
namespace Belvovan.BrightPay.Cloud.Vendor.Client.Payments
{
    public class PaymentServiceErrorItem
    {
        #region Public Properties

        public string SubjectID { get; set; }

        public string SubjectName { get; set; }

        public string Message { get; set; }

        #endregion
    }
}
