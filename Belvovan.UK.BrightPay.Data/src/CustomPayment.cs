namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A payment of the employer's own kind. 007's importer names the type (a using alias) and reads no member of it.
    /// </summary>
    public partial class CustomPayment
    {
    }
}
