/*
 * A department association that is also an entity and primaryable, with a settable sibling-update
 * switch.
 */
namespace Belvovan.UK.BrightPay.Data
{
	public interface IEditableDepartmentAssociation : IDepartmentAssociation, IEntity, IPrimaryableItem
	{
		bool IsUpdateSiblingsAfterDeleteEnabled { get; set; }
	}
}
