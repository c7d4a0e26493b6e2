/*
 * Internal contract for types that set up their collection tracking on request.
 */
namespace Belvovan.UK.BrightPay.Data
{
	internal interface IHasCollectionTracking
	{
		void InitializeCollectionTracking();
	}
}
