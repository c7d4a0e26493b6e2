/*
 * A party's name and address, and its payment details: method, bank, sort code, account, IBAN and
 * BIC.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public interface IBankPayee
    {
        string Name { get; }
        string AddressLine1 { get; }
        string AddressLine2 { get; }
        string AddressLine3 { get; }
        string AddressLine4 { get; }
        string Eircode { get; }
        /// <summary>
        /// Only the payment fields are settable. Name and address are read-only through this
        /// interface.
        /// </summary>
        PaymentMethod PaymentMethod { get; set; }
        string PaymentBankName { get; set; }
        string PaymentBankBranch { get; set; }
        string PaymentBankSortCode { get; set; }
        string PaymentBankAccountName { get; set; }
        string PaymentBankAccountNumber { get; set; }
        string PaymentBankReference { get; set; }
        string PaymentIban { get; set; }
        string PaymentBic { get; set; }
    }
}
