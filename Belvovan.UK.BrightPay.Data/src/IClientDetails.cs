/*
 * Exposes a client's label colour as a settable string.
 */
namespace Belvovan.UK.BrightPay.Data
{
    public interface IClientDetails
    {
        string ClientLabelColour { get; set; }
    }
}
