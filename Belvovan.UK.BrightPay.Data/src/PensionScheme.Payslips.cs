using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class PensionScheme
    {
        /// <summary>
        /// Whether a closed payslip carries a deduction for the scheme: its settings then stand.
        /// </summary>
        public bool IsReferencedInClosedPayslips()
        {
            return GetDeductions().Any(e => e.Payslip != null && !e.Payslip.IsOpen);
        }

        /// <summary>
        /// The employees whose payslips carry a deduction for the scheme (its usage list).
        /// </summary>
        public List<Employee> Employees => GetDeductions().Where(e => e.Payslip != null).Select(e => e.Payslip.Employee).Distinct().ToList();

        private EntityCollection<PensionSchemeDeduction> GetDeductions()
        {
            EntityCollection<PensionSchemeDeduction> deductions = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PensionSchemeDeduction>("BrightPayModel.PensionSchemePensionSchemeDeduction", "PensionSchemeDeduction");
            if (!deductions.IsLoaded && EntityState != EntityState.Added && EntityState != EntityState.Detached)
            {
                deductions.Load();
            }

            return deductions;
        }
    }
}
