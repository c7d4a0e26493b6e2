/*
 * Internal hook through which a type sets up tracking of its collections.
 */
namespace Belvovan.IE.BrightPay.Data
{
    internal interface IHasCollectionTracking
    {
        void InitializeCollectionTracking();
    }
}
