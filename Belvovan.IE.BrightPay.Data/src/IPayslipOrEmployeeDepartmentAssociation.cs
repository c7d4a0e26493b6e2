/*
 * A department association with its own Id, a primary flag and a switch for updating sibling
 * associations after a delete.
 */
using System.Data.Entity;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IPayslipOrEmployeeDepartmentAssociation : IDepartmentAssociation
    {
        long Id { get; }
        bool IsPrimary { get; set; }
        bool IsUpdateSiblingsAfterDeleteEnabled { get; set; }
    }
}
