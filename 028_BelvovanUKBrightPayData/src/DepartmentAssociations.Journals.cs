using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    public static class DepartmentAssociationsJournalExtensions
    {
        /// <summary>
        /// The department marked primary, else the one with the largest share; null with no departments.
        /// </summary>
        public static Department GetPrimaryDepartment(this IEntityWithDepartmentAssociations entity)
        {
            return (entity.DepartmentAssociations.FirstOrDefault(e => (e as IPrimaryableItem)?.IsPrimary == true)
                ?? entity.DepartmentAssociations.OrderByDescending(e => e.Weighting).FirstOrDefault())?.Department;
        }
    }
}
