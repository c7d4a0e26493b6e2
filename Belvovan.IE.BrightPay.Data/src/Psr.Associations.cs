namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using Belvovan.Utilities;
    using Belvovan.IE.BrightPay;
    using System.Collections.Generic;

    /// <summary>
    /// A P30 or P32 PSR.
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable]
    [EdmEntityType(NamespaceName="BrightPayModel", Name="Psr")]
    public partial class Psr : EntityObject, IRosSubmissionSource, IOnSaving
    {
        /// <summary>
        /// Gets a value indicating whether the associated period is an unused period, that is, a normal PAYE period, containing payslips, which has been moved to the unused period parent.
        /// </summary>
        public bool IsParentUnusedPeriod
        {
            get
            {
                // True when at least one period refers to this one through Periods2. Throws if
                // Period is null.
                return this.Period.Periods2.Count > 0;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the associated period is an unused period, that is, a normal PAYE period, containing payslips, which has been moved to the unused period parent.
        /// </summary>
        public bool IsChildUnusedPeriod
        {
            get
            {
                return this.Period.Period2 != null;
            }
        }

        /// <summary>
        /// Gets the length of<see cref="PayslipAssociations"/>.
        /// </summary>
        public int PayslipCount
        {
            get
            {
                // Counts every association, accepted or not.
                return this.PayslipAssociations.Count;
            }
        }

        /// <summary>
        /// Checks the primary associations between this PSR's period's employees and the payslips to see if any of the employees are part of another PSR (that is, any are secondary associations).
        /// </summary>
        /// <returns>True if there are secondary associations, otherwise false.</returns>
        public bool AreSecondaryAssociations()
        {
            // Only payslips whose latest accepted association is to a manual PSR are examined, not
            // every payslip in the period.
            foreach (Payslip payslip in EnumerablePayslips(this.Period))
            {
                // Any association to a different PSR counts, whether or not it was accepted. The
                // loop stops at the first match.
                if (payslip.PsrAssociations.Where(assoc => assoc.Psr != this).FirstOrDefault() != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets a collection of <see cref="Payslip"/> of the given period whose last accepted association belongs to a manual PSR.
        /// </summary>
        /// <param name="period">The period.</param>
        /// <returns>The collection</returns>
        public static IEnumerable<Payslip> EnumerablePayslips(Period period)
        {
            foreach (Payslip ps in period.Payslips.Where(p => p.HasValidAssociation))
            {
                // include payslips whose last accepted association belongs to a manual psr
                var association = ps.PsrAssociations.Where(a => a.DateAccepted != null).OrderByDescending(a => a.DateAccepted).FirstOrDefault();
                if (association != null)
                {
                    var date = association.DateAccepted;
                    if (date != null && association.Psr.IsManual)
                    {
                        yield return ps;
                    }
                }
            }
        }
    }
}
