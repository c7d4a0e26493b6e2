namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The name and address a bank payment is made out to; the payment method and bank details
    /// can be set through it.
    /// </summary>
    public interface IBankPayee : IEntityWithPaymentDetails
    {
        string Name { get; }
        string AddressLine1 { get; }
        string AddressLine2 { get; }
        string AddressLine3 { get; }
        string AddressLine4 { get; }
        string PostCode { get; }
    }
}
