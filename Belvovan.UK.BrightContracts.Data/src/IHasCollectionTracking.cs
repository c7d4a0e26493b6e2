/*
 * Internal hook that tells an entity to set up tracking of its collections.
 */
namespace Belvovan.UK.BrightContracts.Data
{
    internal interface IHasCollectionTracking
    {
        void InitializeCollectionTracking();
    }
}
