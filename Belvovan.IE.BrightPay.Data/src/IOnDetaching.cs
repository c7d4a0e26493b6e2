/*
 * Internal hook that receives the Entities context for an entity being detached.
 */
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
namespace Belvovan.IE.BrightPay.Data
{
    internal interface IOnDetaching
    {
        void OnDetaching(Entities entities);
    }
}
