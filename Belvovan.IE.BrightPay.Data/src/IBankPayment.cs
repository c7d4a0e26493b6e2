/*
 * One payment to an IBankPayee, with amount, nullable date and a settable overriding amount.
 */
using System;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IBankPayment : IEntity
    {
        DateTime? PayDate { get; }
        IBankPayee Payee { get; }
        string PayeeReference { get; }
        decimal PaymentAmount { get; }
        decimal OverridingPayIncludingPrePay { get; set; }
    }
}
