using System;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A pay statement: an employee's payslip or a subcontractor's payslip. Its items (additions,
    /// deductions, payments) take their order and percentage bases from it, and department
    /// association changes are announced so open views can follow them. It is paid as a bank payment
    /// (credit transfer), by cheque or in cash.
    /// </summary>
    public interface IStatement : IEntityWithContext, IEntityWithDepartmentAssociations, IEntity, IBankPayment
    {
        decimal BasicPay { get; }
        decimal GrossPay { get; }
        decimal GrossPayForPercentageAdditions { get; }
        decimal NetPay { get; }
        bool IsOpen { get; }
        int GetItemsMaxOrder(Type type);
        void Calculate();

        /// <summary>
        /// The notes and coins a cash payment of the statement takes; invalidated it is worked out
        /// again, zeroised it counts nothing.
        /// </summary>
        CashRequirement CashRequirement { get; }
        void InvalidateCashRequirement();
        void ZeroiseCashRequirement();

        event EventHandler<ItemEventArgs<IDepartmentAssociation>> DepartmentAssociationAdded;
        event EventHandler<ItemEventArgs<IDepartmentAssociation>> DepartmentAssociationRemoved;
    }
}
