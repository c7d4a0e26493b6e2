using System;
using System.Collections.Generic;
using System.Data.Entity;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// A one-off benefit in kind on a payslip. Its notional value is the item's value, or, for an item
    /// with the small-benefit exemption, a non-taxable notional value instead; the calculator sets the
    /// notional pay from these less the employee contribution.
    /// </summary>
    public partial class OneOffBenefit
    {
        string IBenefit.TypeName => ((IBenefitableItem)BenefitableItem).TypeName;

        string IBenefit.Description => BenefitableItem.Description;

        decimal IOneOffBenefit.NotionalValue => BenefitableItem.HasSmallBenefitExemption ? 0m : BenefitableItem.Value;

        decimal IOneOffBenefit.NonTaxableNotionalValue => BenefitableItem.HasSmallBenefitExemption ? BenefitableItem.Value : 0m;

        /// <summary>
        /// A benefit in kind pays no cash, so it has no taxable or non-taxable cash value.
        /// </summary>
        decimal IOneOffBenefit.TaxableValue => 0m;

        decimal IOneOffBenefit.NonTaxableValue => 0m;

        bool IOneOffBenefit.IsMedicalInsurance => BenefitableItem.OneOffBenefitableItemType == OneOffBenefitableItemType.MedicalInsurance;

        bool IOneOffBenefit.IsShareBasedRemuneration => BenefitableItem.OneOffBenefitableItemType == OneOffBenefitableItemType.ShareBasedRemuneration;

        /// <summary>
        /// Recalculates the payslip the benefit is on; does nothing when there is none.
        /// </summary>
        public void OnChanged()
        {
            Payslip?.Calculate(false, false, false);
        }

        public event EventHandler DepartmentsChanged;

        /// <summary>
        /// A benefit in kind has no department split, as AnnualBenefit.
        /// </summary>
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => new IDepartmentAssociation[0];

        public void CopyPayslipDepartmentAssociations()
        {
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
        }

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }
    }
}
