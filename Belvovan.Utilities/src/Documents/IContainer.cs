/*
 * Contract for document containers whose content can be cleared.
 */
namespace Belvovan.Utilities.Documents
{
	internal interface IContainer
	{
		void Clear();
	}
}
