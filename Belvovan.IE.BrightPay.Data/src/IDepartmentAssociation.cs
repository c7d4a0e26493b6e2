/*
 * Links an entity to a Department by id, with a decimal weighting and an updating flag.
 */
using System.Data.Entity;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IDepartmentAssociation
    {
        long DepartmentId { get; set; }
        decimal Weighting { get; set; }
        bool IsUpdating { get; set; }
        IEntityWithDepartmentAssociations Entity { get; }
        Department Department { get; set; }
    }
}
