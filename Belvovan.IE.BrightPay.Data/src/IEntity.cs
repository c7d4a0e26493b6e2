/*
 * Gives an entity's numeric Id and its Entity Framework tracking state.
 */
using System.Data.Entity;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IEntity
    {
        long Id { get; }
        EntityState EntityState { get; }
    }
}
