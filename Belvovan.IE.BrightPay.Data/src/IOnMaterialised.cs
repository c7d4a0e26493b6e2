/*
 * Internal hook that receives the Entities context once an entity is materialised.
 */
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
namespace Belvovan.IE.BrightPay.Data
{
    internal interface IOnMaterialised
    {
        void OnMaterialised(Entities entities);
    }
}
