using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class AdditionalStatutoryPaternityPayPayment
    {
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;
    }

    public partial class OrdinaryStatutoryPaternityPayPayment
    {
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;
    }

    public partial class AdditionalStatutoryPaternityPayPaymentDepartmentAssociation
    {
        public IEntityWithDepartmentAssociations Entity => AdditionalStatutoryPaternityPayPayment;

        public bool IsUpdating { get; set; }
    }
}

namespace Belvovan.UK.BrightPay.Data
{
    public partial class AdditionalStatutoryPaternityPayForAdoptionPayment : IEntityWithDepartmentAssociations
    {
        System.Collections.Generic.IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;
    }
}
