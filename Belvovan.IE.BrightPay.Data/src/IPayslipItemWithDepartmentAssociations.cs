/*
 * A payslip item whose department links can be copied from its payslip, deleted through a context,
 * and watched for changes.
 */
using System;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IPayslipItemWithDepartmentAssociations : IPayslipItem, IEntity, IEntityWithDepartmentAssociations
    {
        event EventHandler DepartmentsChanged;
        void CopyPayslipDepartmentAssociations();
        void DeleteDepartmentAssociations(Entities context);
    }
}
