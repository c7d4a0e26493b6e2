/*
 * Adds a readable and writable integer Id to any IEntity.
 */
namespace Belvovan.UK.BrightPay.Data
{
	public interface IEntityWithId : IEntity
	{
		int Id { get; set; }
	}
}
