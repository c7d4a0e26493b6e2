/*
 * Gives an object a settable reference to its Entities context.
 */
namespace Belvovan.UK.BrightPay.Data
{
	public interface IEntityWithContext
	{
		Entities Context { get; set; }
	}
}
