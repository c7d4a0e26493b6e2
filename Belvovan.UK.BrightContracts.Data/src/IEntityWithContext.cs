/*
 * Lets an entity hold a settable reference to the Entities context it works with.
 */
namespace Belvovan.UK.BrightContracts.Data
{
    public interface IEntityWithContext
    {
        Entities Context { get; set; }
    }
}
