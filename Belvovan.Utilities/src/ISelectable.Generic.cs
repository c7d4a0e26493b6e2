/*
 * Selectable wrapper that also carries the item it refers to.
 */
namespace Belvovan.Utilities
{
	public interface ISelectable<T> : ISelectable
	{
		T Item { get; set; }
	}
}
