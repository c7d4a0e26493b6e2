/*
 * Base contract that exposes an entity's Entity Framework tracking state as a read-only value.
 */
using System.Data.Entity;

namespace Belvovan.UK.BrightContracts.Data
{
    public interface IEntity
    {
        EntityState EntityState { get; }
    }
}
