/*
 * Internal hook that receives the Entities context and the entity's ObjectStateEntry on adding.
 */
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
namespace Belvovan.IE.BrightPay.Data
{
    internal interface IOnAdding
    {
        void OnAdding(Entities entities, ObjectStateEntry entry);
    }
}
