/*
 * Lets an entity hold, or be given, an Entities context.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public interface IEntityWithContext
    {
        Entities Context { get; set; }
    }
}
