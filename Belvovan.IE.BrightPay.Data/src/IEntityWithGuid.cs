/*
 * An object carrying its Guid as a settable string, not System.Guid.
 */
using System.Data.Entity;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IEntityWithGuid
    {
        string Guid { get; set; }
    }
}
