/*
 * Describes one payment service response: its type, vendor configuration, display text, help link
 * and errors. Each PaymentServiceActionInfo pairs text and a parameter with a request type, so a
 * response can name its next, previous and cancel requests. Three enums list the request kinds,
 * the response kinds and the payment flow steps.
 */
using System.Collections.Generic;

namespace Belvovan.BrightPay.Cloud.Vendor.Client.Payments
{
    public class PaymentServiceResponse
    {
        #region Public Properties

        public PaymentServiceResponseTypeEnum ResponseType { get; set; }

        public VendorConfigurationOptions ConfigurationOptions { get; set; }

        public VendorConfigurationSummary ConfigurationSummary { get; set; }

        public string Context { get; set; }
        public string HeaderText { get; set; }

        public List<string> GuidanceLines { get; set; }

        public List<string> FooterLines { get; set; }

        public string HelpLinkText { get; set; }

        public string HelpLinkUrl { get; set; }

        public PaymentServiceActionInfo NextAction { get; set; }

        public PaymentServiceActionInfo PreviousAction { get; set; }

        public PaymentServiceActionInfo CancelAction { get; set; }

        public List<PaymentServiceErrorItem> Errors { get; set; }

        #endregion
    }

    public class PaymentServiceActionInfo
    {
        #region Public Properties

        public string Parameter { get; set; }

        public string Text { get; set; }

        public PaymentServiceRequestTypeEnum RequestType { get; set; }

        #endregion
    }

    #region Enums

    /// <summary>
    /// Members take implicit values from 0 in declared order, so reordering them changes any
    /// numbers already stored or sent.
    /// </summary>
    public enum PaymentServiceRequestTypeEnum
    {
        Authenticate,
        Initiate,
        Configure,
        SendPayments,
        ConfirmPayments,
        Previous,
        Cancel,
        PaymentsComplete,
        ReAuthenticate,
        ClearError
    }

    public enum PaymentServiceResponseTypeEnum
    {
        Initiate,
        Configure,
        ConfirmSummary,
        SendPayments,
        Review,
        ConfirmPayments,
        PaymentsSubmitted,
        Cancelled,
        Errors
    }

    /// <summary>
    /// The numbering differs from PaymentServiceResponseTypeEnum, because SelectVendor comes first
    /// and Errors sits before ConfirmPayments. For example, Errors is 4 here but 8 there, so
    /// converting between the two enums by number would pick the wrong member.
    /// </summary>
    public enum PaymentVendorPaymentStepEnum
    {
        SelectVendor,
        Initiate,
        Configure,
        SendPayments,
        Errors,
        ConfirmPayments,
        PaymentsSubmitted,
        Cancelled
    }

    #endregion
}
