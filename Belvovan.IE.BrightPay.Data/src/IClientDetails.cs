/*
 * Exposes a client's label colour as a settable string.
 */
using System.Data.Entity;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IClientDetails
    {
        string ClientLabelColour { get; set; }
    }
}
