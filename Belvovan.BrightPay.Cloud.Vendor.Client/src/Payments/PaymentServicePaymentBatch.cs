/*
 * Groups payment items under an application reference, attempt number and payment source, with an
 * error flag and text. The item subclass adds a Selected flag to the fields it inherits from
 * PaymentServicePaymentItem.
 */
using System.Collections.Generic;

namespace Belvovan.BrightPay.Cloud.Vendor.Client.Payments
{
    public class PaymentServicePaymentBatch
    {
        #region Public Properties

        public string ApplicationReference { get; set; }

        public int AttemptNumber { get; set; }

        public string PaymentSourceIdentifier { get; set; }

        public List<ClientPaymentServicePaymentItem> Payments { get; set; }
        public bool HasError { get; set; }

        public string ErrorText { get; set; }
        #endregion
    }

    public class ClientPaymentServicePaymentItem : PaymentServicePaymentItem
    {
        #region Public Properties

        public bool Selected { get; set; }

        #endregion
    }
}
