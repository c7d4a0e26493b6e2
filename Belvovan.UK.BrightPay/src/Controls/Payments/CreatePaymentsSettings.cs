using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.Controls.Payments
{
    /// <summary>
    /// What the create payments dialog asks for (its data context): the payer and account at the
    /// payment provider, chosen from the options it lists, the payment date and the batch approval
    /// ("batch" to have the batch approved at the provider); the provider's reference once sent.
    /// </summary>
    public class CreatePaymentsSettings : INotifyPropertyChanged
    {
        private DateTime _paymentDate;
        private string _payerId;
        private Dictionary<string, string> _payerOptions;
        private string _accountId;
        private Dictionary<string, string> _accountOptions;
        private string _vendorSubmittedPaymentReference;
        private string _approvalType;

        public event PropertyChangedEventHandler PropertyChanged;

        public PaymentServiceProvider Provider { get; set; }

        public DateTime PaymentDate { get => _paymentDate; set => Set(ref _paymentDate, value); }

        public string PayerId { get => _payerId; set => Set(ref _payerId, value); }

        public Dictionary<string, string> PayerOptions { get => _payerOptions; set => Set(ref _payerOptions, value); }

        public string AccountId { get => _accountId; set => Set(ref _accountId, value); }

        public Dictionary<string, string> AccountOptions { get => _accountOptions; set => Set(ref _accountOptions, value); }

        public string VendorSubmittedPaymentReference { get => _vendorSubmittedPaymentReference; set => Set(ref _vendorSubmittedPaymentReference, value); }

        public string ApprovalType { get => _approvalType; set => Set(ref _approvalType, value); }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
