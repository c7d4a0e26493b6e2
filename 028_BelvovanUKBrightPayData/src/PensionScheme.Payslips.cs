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
            EntityCollection<PensionSchemeDeduction> deductions = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PensionSchemeDeduction>("BrightPayModel.PensionSchemePensionSchemeDeduction", "PensionSchemeDeduction");
            if (!deductions.IsLoaded && EntityState != EntityState.Added && EntityState != EntityState.Detached)
            {
                deductions.Load();
            }

            return deductions.Any(e => e.Payslip != null && !e.Payslip.IsOpen);
        }
    }
}
