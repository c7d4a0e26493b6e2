/*
 * Contract for objects whose selected state can be read and set.
 */
namespace Belvovan.Utilities
{
	public interface ISelectable
	{
		bool IsSelected { get; set; }
	}
}
