using System.Data.Entity.Core.Objects;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Entities
    {
        public ObjectSet<SubcontractorPayslipDepartmentAssociation> SubcontractorPayslipDepartmentAssociations => _subcontractorPayslipDepartmentAssociations ?? (_subcontractorPayslipDepartmentAssociations = CreateObjectSet<SubcontractorPayslipDepartmentAssociation>("SubcontractorPayslipDepartmentAssociations"));
        private ObjectSet<SubcontractorPayslipDepartmentAssociation> _subcontractorPayslipDepartmentAssociations;
    }
}
