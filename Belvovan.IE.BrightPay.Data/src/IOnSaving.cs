/*
 * Internal hook that receives the context and the entity's ObjectStateEntry on saving.
 */
using System.Data.Entity.Core.Objects;
namespace Belvovan.IE.BrightPay.Data
{
    internal interface IOnSaving
    {
        void OnSaving(Entities entities, ObjectStateEntry entry);
    }
}
