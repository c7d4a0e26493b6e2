namespace Belvovan.UK.BrightPay.Data
{
    public partial class PayslipDepartmentAssociation
    {
        public IEntityWithDepartmentAssociations Entity => Payslip;

        public bool IsUpdating { get; set; }
    }

    public partial class AdditionDepartmentAssociation
    {
        public IEntityWithDepartmentAssociations Entity => Addition;

        public bool IsUpdating { get; set; }
    }

    public partial class DeductionDepartmentAssociation
    {
        public IEntityWithDepartmentAssociations Entity => Deduction;

        public bool IsUpdating { get; set; }
    }
}

namespace Belvovan.UK.BrightPay.Data
{
    public partial class PensionSchemeDeduction : IEntityWithDepartmentAssociations
    {
        System.Collections.Generic.IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;
    }
}
