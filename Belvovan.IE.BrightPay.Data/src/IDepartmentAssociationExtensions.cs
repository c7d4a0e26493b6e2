using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;

namespace Belvovan.IE.BrightPay.Data
{
    public static class IDepartmentAssociationExtensions
    {
        /// <summary>
        /// Keeps an owner's department weightings summing to one after one of them changes: the other
        /// associations share what the changed one leaves, in proportion to their current weightings
        /// (equally when those are all zero). When the association has left its owner (deleted or
        /// detached), the owner is passed in and the remaining associations share the whole. Weightings
        /// are rounded to four places, the last taking any rounding difference.
        /// </summary>
        public static void UpdateOtherWeightings(this IDepartmentAssociation association, IEntityWithDepartmentAssociations entity = null)
        {
            var owner = entity ?? association.Entity;
            if (owner == null)
            {
                return;
            }

            var others = owner.DepartmentAssociations.Where(e => !ReferenceEquals(e, association) && !IsGone(e)).ToList();
            if (!others.Any())
            {
                return;
            }

            var remaining = IsGone(association) || !owner.DepartmentAssociations.Contains(association)
                ? 1m
                : Math.Max(0m, 1m - association.Weighting);
            var total = others.Sum(e => e.Weighting);
            var shared = 0m;

            for (var i = 0; i < others.Count; i++)
            {
                var other = others[i];
                var weighting = i == others.Count - 1
                    ? remaining - shared
                    : Math.Round(total > 0m ? other.Weighting / total * remaining : remaining / others.Count, 4);
                shared += weighting;

                var wasUpdating = other.IsUpdating;
                other.IsUpdating = true;
                other.Weighting = weighting;
                other.IsUpdating = wasUpdating;
            }
        }

        private static bool IsGone(IDepartmentAssociation association)
        {
            return association is EntityObject entityObject
                && (entityObject.EntityState == EntityState.Deleted || entityObject.EntityState == EntityState.Detached);
        }
    }
}
