using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class EmployeeDepartmentAssociation : IEditableDepartmentAssociation, IPayeeItem, IEntity
    {
        public IEntityWithDepartmentAssociations Entity => Employee;

        public bool IsUpdating { get; set; }

        public bool IsUpdateSiblingsAfterDeleteEnabled { get; set; } = true;

        /// <summary>
        /// Once a tracked association becomes primary, the employee's other associations stop being
        /// primary, so at most one is left primary.
        /// </summary>
        partial void OnIsPrimaryChanged()
        {
            if (!IsPrimary || Employee == null || EntityState == System.Data.Entity.EntityState.Detached)
            {
                return;
            }

            foreach (EmployeeDepartmentAssociation other in Employee.DepartmentAssociations.Where(e => !ReferenceEquals(e, this) && e.IsPrimary).ToList())
            {
                other.IsPrimary = false;
            }
        }
    }
}
