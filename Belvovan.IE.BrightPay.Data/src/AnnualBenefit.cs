/*
 * Entity Framework entity for one payslip's share of an annual benefit item: the notional pay and
 * employee contribution for that period, running totals from earlier periods, and an order value.
 * It feeds the payroll workings through IAnnualBenefit and IBenefit, taking the description,
 * value, dates and type from the linked AnnualBenefitableItem. When EmployeeContribution or
 * PreCumulativeEmployeeContribution changes, it asks the linked payslip to recalculate and raises
 * a notification for the derived CumulativeEmployeeContribution. CalculatePreCumulatives fills the
 * running totals by summing the benefits of the same item on payslips whose period ends earlier.
 * The department association members return nothing and do nothing.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="AnnualBenefit")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class AnnualBenefit : EntityObject, Belvovan.IE.Workings.IAnnualBenefit, Belvovan.IE.Workings.IBenefit, IPayslipItemWithDepartmentAssociations, IPayslipItem, IEntity, IEntityWithDepartmentAssociations
    {
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for BrightPayModel.AnnualBenefit.Id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Assigning the stored value again is a no-op, so no change is reported and
                // nothing is marked modified.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        /// <summary>
        /// There are no comments for BrightPayModel.AnnualBenefit.AnnualBenefitableItemId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long AnnualBenefitableItemId
        {
            get
            {
                return _AnnualBenefitableItemId;
            }
            set
            {
                if (_AnnualBenefitableItemId != value)
                {
                    ReportPropertyChanging("AnnualBenefitableItemId");
                    _AnnualBenefitableItemId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualBenefitableItemId");
                }
            }
        }
        /// <summary>
        /// Id of the annual benefitable item this benefit belongs to; the BenefitableItem property
        /// resolves the object itself through the relationship manager.
        /// </summary>
        private long _AnnualBenefitableItemId;
    
        /// <summary>
        /// There are no comments for BrightPayModel.AnnualBenefit.PayslipId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> PayslipId
        {
            get
            {
                return _PayslipId;
            }
            set
            {
                if (_PayslipId != value)
                {
                    ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                }
            }
        }
        /// <summary>
        /// Nullable, so a benefit may have no payslip id; OnChanged tolerates a missing Payslip,
        /// but CalculatePreCumulatives does not.
        /// </summary>
        private Nullable<long> _PayslipId;
    
        /// <summary>
        /// There are no comments for BrightPayModel.AnnualBenefit.EmployeeContribution in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal EmployeeContribution
        {
            get
            {
                return _EmployeeContribution;
            }
            set
            {
                if (_EmployeeContribution != value)
                {
                    ReportPropertyChanging("EmployeeContribution");
                    _EmployeeContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeContribution");
                    // Runs after ReportPropertyChanged, so the new contribution is already stored
                    // when the payslip recalculates.
                    OnEmployeeContributionChanged();
                }
            }
        }
        private decimal _EmployeeContribution;

        private void OnEmployeeContributionChanged()
        {
            // A detached benefit, for example one created but not yet added to a context, neither
            // triggers a payslip recalculation nor raises the cumulative notification.
            if (EntityState == System.Data.Entity.EntityState.Detached) return;
            OnChanged();
            // CumulativeEmployeeContribution has no backing field, so its change is raised by hand
            // to refresh anything bound to it; OnPropertyChanged raises PropertyChanged without
            // marking the entity modified.
            OnPropertyChanged("CumulativeEmployeeContribution");
        }
    
        /// <summary>
        /// There are no comments for BrightPayModel.AnnualBenefit.NotionalPay in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal NotionalPay
        {
            get
            {
                return _NotionalPay;
            }
            set
            {
                if (_NotionalPay != value)
                {
                    ReportPropertyChanging("NotionalPay");
                    _NotionalPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NotionalPay");
                }
            }
        }
        /// <summary>
        /// No change handler, so assigning notional pay does not by itself recalculate the payslip.
        /// </summary>
        private decimal _NotionalPay;

        /// <summary>
        /// There are no comments for BrightPayModel.AnnualBenefit.PreCumulativeEmployeeContribution in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal PreCumulativeEmployeeContribution
        {
            get
            {
                return _PreCumulativeEmployeeContribution;
            }
            set
            {
                if (_PreCumulativeEmployeeContribution != value)
                {
                    ReportPropertyChanging("PreCumulativeEmployeeContribution");
                    _PreCumulativeEmployeeContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreCumulativeEmployeeContribution");
                    OnPreCumulativeEmployeeContributionChanged();
                }
            }
        }
        private decimal _PreCumulativeEmployeeContribution;

        private void OnPreCumulativeEmployeeContributionChanged()
        {
            // Unlike OnEmployeeContributionChanged, there is no Detached check here, so this runs
            // in any entity state and recalculates the linked payslip whenever one is present.
            OnChanged();
            OnPropertyChanged("CumulativeEmployeeContribution");
        }
    
        /// <summary>
        /// There are no comments for BrightPayModel.AnnualBenefit.PreCumulativeNotionalPay in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal PreCumulativeNotionalPay
        {
            get
            {
                return _PreCumulativeNotionalPay;
            }
            set
            {
                if (_PreCumulativeNotionalPay != value)
                {
                    ReportPropertyChanging("PreCumulativeNotionalPay");
                    _PreCumulativeNotionalPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreCumulativeNotionalPay");
                }
            }
        }
        /// <summary>
        /// Also has no handler; CalculatePreCumulatives writes it just before the contribution
        /// total, whose handler does the recalculation.
        /// </summary>
        private decimal _PreCumulativeNotionalPay;

        /// <summary>
        /// There are no comments for BrightPayModel.AnnualBenefit.Order in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int Order
        {
            get
            {
                return _Order;
            }
            set
            {
                if (_Order != value)
                {
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
        private int _Order;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AnnualBenefitableItemAnnualBenefit", "AnnualBenefitableItem")]
        public Belvovan.IE.BrightPay.Data.AnnualBenefitableItem BenefitableItem
        {
            get
            {
                // Several members below read BenefitableItem without a null check, so the item
                // must be attached or loaded before Value, Description, StartDate, EndDate,
                // IsMedicalInsurance or TypeName are used, or a NullReferenceException follows.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.AnnualBenefitableItem>("BrightPayModel.AnnualBenefitableItemAnnualBenefit", "AnnualBenefitableItem").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.AnnualBenefitableItem>("BrightPayModel.AnnualBenefitableItemAnnualBenefit", "AnnualBenefitableItem").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Belvovan.IE.BrightPay.Data.AnnualBenefitableItem> BenefitableItemReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.AnnualBenefitableItem>("BrightPayModel.AnnualBenefitableItemAnnualBenefit", "AnnualBenefitableItem");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Belvovan.IE.BrightPay.Data.AnnualBenefitableItem>("BrightPayModel.AnnualBenefitableItemAnnualBenefit", "AnnualBenefitableItem", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAnnualBenefit", "Payslip")]
        public Belvovan.IE.BrightPay.Data.Payslip Payslip
        {
            get
            {
                // Null when no payslip is attached or loaded; OnChanged uses a null-conditional
                // call for that case.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.PayslipAnnualBenefit", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.PayslipAnnualBenefit", "Payslip").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Belvovan.IE.BrightPay.Data.Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.PayslipAnnualBenefit", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.PayslipAnnualBenefit", "Payslip", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// The label depends only on the item type: an item of type MedicalInsurance gives "Medical
        /// Insurance", and any other type gives "Benefit".
        /// </summary>
        string Belvovan.IE.Workings.IBenefit.TypeName => IsMedicalInsurance ? "Medical Insurance" : "Benefit";

        string Belvovan.IE.Workings.IBenefit.Description => BenefitableItem.Description;

        /// <summary>
        /// Explicit implementation: reading through IBenefit always gives 0, and any assignment is
        /// discarded.
        /// </summary>
        decimal Belvovan.IE.Workings.IBenefit.NonTaxableNotionalPay { get => 0; set { } }

        /// <summary>
        /// Read from the item, so every benefit of the same item reports the same Value.
        /// </summary>
        public decimal Value => BenefitableItem.Value;

        /// <summary>
        /// Computed on each read, not stored; for example, 300 contributed in earlier periods plus
        /// 50 on this payslip gives 350.
        /// </summary>
        public decimal CumulativeEmployeeContribution => PreCumulativeEmployeeContribution + EmployeeContribution;

        public DateTime? StartDate => BenefitableItem.StartDate;

        public DateTime? EndDate => BenefitableItem.EndDate;

        public bool IsMedicalInsurance => BenefitableItem.AnnualBenefitableItemType == AnnualBenefitableItemType.MedicalInsurance;

        /// <summary>
        /// True for Added, Modified and Deleted, and also for Detached, since only Unchanged counts
        /// as unchanged.
        /// </summary>
        public bool IsChanged() => EntityState != System.Data.Entity.EntityState.Unchanged;

        /// <summary>
        /// Passes false for all three arguments of Payslip.Calculate, and does nothing when no
        /// payslip is linked.
        /// </summary>
        public void OnChanged() => Payslip?.Calculate(false, false, false);

        internal void CalculatePreCumulatives()
        {
            // On a payslip with frozen pre-cumulatives, the stored totals are kept unchanged.
            if (Payslip.IsPreCumulativesFrozen) return;
            // Takes every benefit of the same item, as held in BenefitableItem.Benefits, whose
            // payslip period ends strictly before this payslip's. A benefit on a period with the
            // same end date, including this one, is left out, and each benefit in the collection
            // needs a Payslip and Period or the filter throws. The projection is materialised
            // once, so both sums read the same snapshot.
            var priors = BenefitableItem.Benefits.Where(e => e.Payslip.Period.EndDate < Payslip.Period.EndDate).Select(e => new { e.NotionalPay, e.EmployeeContribution }).ToList();
            // The sum over an empty list is 0, so a first-period benefit gets zero totals; with
            // two earlier benefits of notional pay 100 and 120 and contributions 20 and 25, the
            // totals become 220 and 45.
            PreCumulativeNotionalPay = priors.Sum(e => e.NotionalPay);
            // Set last, so when its change handler recalculates the payslip, the notional total is
            // already up to date; if the sum equals the stored value, no recalculation is
            // triggered.
            PreCumulativeEmployeeContribution = priors.Sum(e => e.EmployeeContribution);
        }

        public event EventHandler DepartmentsChanged;

        /// <summary>
        /// Returns a new empty array on each read, because this entity carries no department
        /// associations.
        /// </summary>
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => new IDepartmentAssociation[0];

        /// <summary>
        /// There is nothing to copy, since the benefit has no department associations of its own.
        /// </summary>
        public void CopyPayslipDepartmentAssociations()
        {

        }

        /// <summary>
        /// Leaves the context untouched, for the same reason.
        /// </summary>
        public void DeleteDepartmentAssociations(Entities context)
        {

        }
    }
}
