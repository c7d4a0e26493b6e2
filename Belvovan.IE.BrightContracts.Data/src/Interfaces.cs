/*
 * Declares the contracts that entity classes share: a tracked EntityState, an integer Id, a link
 * to an Employee with an optional primary flag, a reference to the Entities context, and a hook to
 * set up collection tracking.
 */
using System.Data;

namespace Belvovan.IE.BrightContracts.Data
{

    #region Entity Interfaces

    public interface IEntity
    {
        EntityState EntityState { get; }
    }

    public interface IEntityWithId : IEntity
    {
        int Id { get; set; }
    }

    public interface IEmployeeItem : IEntityWithId
    {
        int EmployeeId { get; set; }
        Employee Employee { get; set; }
    }

    public interface IPrimaryableEmployeeItem : IEmployeeItem
    {

        bool IsPrimary { get; set; }

    }

    public interface IEntityWithContext
    {

        Entities Context { get; set; }

    }

    #endregion

    #region Misc Interfaces

    /// <summary>
    /// Internal, unlike the other interfaces, so only this assembly can see it.
    /// </summary>
    interface IHasCollectionTracking
    {
        void InitializeCollectionTracking();
    }

    #endregion

}
