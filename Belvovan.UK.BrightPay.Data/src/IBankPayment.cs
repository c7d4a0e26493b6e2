using System;

namespace Belvovan.UK.BrightPay.Data
{
    public interface IBankPayment : IEntity
    {
        long Id { get; }
        DateTime? PayDate { get; }
        IBankPayee Payee { get; }
        decimal PaymentAmount { get; }
        /// <summary>
        /// Only this member is settable: the amount actually paid when it differs from the
        /// calculated payment.
        /// </summary>
        decimal OverridingPaymentAmount { get; set; }
    }
}
