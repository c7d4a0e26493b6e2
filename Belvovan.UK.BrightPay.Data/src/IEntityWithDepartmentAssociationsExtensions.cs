/*
 * Resets an entity's department weightings to an even split when they have drifted away from
 * adding up to one.
 */
using System;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    public static class IEntityWithDepartmentAssociationsExtensions
    {
        public static void RepairDepartmentAssociationsWeightings(this IEntityWithDepartmentAssociations entity) 
        {
            var count = entity.DepartmentAssociations.Count();
            // Returning when there are no associations also keeps the even split below from
            // dividing by zero.
            if (count == 0) return;
            // new decimal(1, 0, 0, false, 2) is 0.01, so sums from 0.99 to 1.01 are kept; three
            // weights of 0.33 sum to 0.99 and pass, while 0.5 and 0.3 sum to 0.8 and become 0.5
            // each.
            if (Math.Abs(decimal.One - entity.DepartmentAssociations.Sum(e => e.Weighting)) > new decimal(1, 0, 0, false, 2))
            {
                foreach (var association in entity.DepartmentAssociations)
                {
                    association.IsUpdating = true;
                    association.Weighting = decimal.One / count;
                    association.IsUpdating = false;
                }
            }
        }
    }
}
