using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class SubcontractorDepartmentAssociation : IEditableDepartmentAssociation, IPayeeItem, IEntity
    {
        public IEntityWithDepartmentAssociations Entity => Subcontractor;

        public bool IsUpdating { get; set; }

        public bool IsUpdateSiblingsAfterDeleteEnabled { get; set; } = true;

        /// <summary>
        /// Once a tracked association becomes primary, the subcontractor's other associations stop being
        /// primary, so at most one is left primary.
        /// </summary>
        partial void OnIsPrimaryChanged()
        {
            if (!IsPrimary || Subcontractor == null || EntityState == System.Data.Entity.EntityState.Detached)
            {
                return;
            }

            foreach (SubcontractorDepartmentAssociation other in Subcontractor.DepartmentAssociations.Where(e => !ReferenceEquals(e, this) && e.IsPrimary).ToList())
            {
                other.IsPrimary = false;
            }
        }
    }
}
