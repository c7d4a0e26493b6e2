using System;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Someone the employer pays: an employee or a subcontractor. Items added to or removed from
    /// the payee are announced, so open views can follow them.
    /// </summary>
    public interface IPayee : IEntityWithDepartmentAssociations, IEntity
    {
        long Id { get; }
        string Name { get; }
        string Surname { get; }
        string WorksNumber { get; }

        event EventHandler<ItemEventArgs<IPayeeItem>> ItemAdded;
        event EventHandler<ItemEventArgs<IPayeeItem>> ItemRemoved;
    }
}
