/*
 * Defines the contract for entities that carry payment details: a payment method plus bank fields
 * in both sort-code/account-number and BIC/IBAN forms.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public interface IEntityWithPaymentDetails : IEntity
    {
        PaymentMethod PaymentMethod { get; set; }

        string PaymentBankName { get; set; }

        string PaymentBankBranch { get; set; }

        string PaymentBankSortCode { get; set; }

        string PaymentBankAccountName { get; set; }

        string PaymentBankAccountNumber { get; set; }

        string PaymentBankReference { get; set; }

        string PaymentBankBacsHash { get; set; }

        string PaymentBic { get; set; }

        string PaymentIban { get; set; }
    }
}
