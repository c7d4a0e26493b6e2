/*
 * Holds one accommodation's benefit figures for a single payslip: the employee contribution, the
 * notional pay and their totals from earlier payslips. Most descriptive values, such as Value,
 * AssetsValue, the dates and the basis, are read live from the parent Accommodation, so they need
 * that link to be set. A change to EmployeeContribution or PreCumulativeEmployeeContribution
 * calculates the linked payslip and raises a change notice for CumulativeEmployeeContribution.
 * CalculatePreCumulatives rebuilds the earlier-period totals from the accommodation's other
 * benefits unless the payslip has frozen them. The department association members return nothing
 * and do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="AccommodationBenefit")]
    [global::System.Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class AccommodationBenefit : EntityObject, IAccommodationBenefit, IPayslipItemWithDepartmentAssociations
    {
        #region IBenefit Members

        /// <summary>
        /// Matches the name that Accommodation reports as an IBenefitableItem.
        /// </summary>
        string IBenefit.TypeName => "Accommodation";

        /// <summary>
        /// The description is held on the parent accommodation, so every benefit of that
        /// accommodation shows the same text.
        /// </summary>
        string IBenefit.Description => Accommodation.Description;

        /// <summary>
        /// Always zero for this benefit type.
        /// </summary>
        decimal IBenefit.NonTaxableNotionalPay
        {
            get { return decimal.Zero; }
            // Assignments are discarded, so the getter keeps returning zero.
            set { }
        }

        #endregion

        /// <summary>
        /// IsBasedOnMonthlyRent
        /// </summary>
        public bool IsBasedOnMonthlyRent { get { return Accommodation.AccommodationBenefitBasis == AccommodationBenefitBasis.MonthlyRent; } }

        /// <summary>
        /// Value
        /// </summary>
        public decimal Value { get { return Accommodation.Value; } }

        /// <summary>
        /// AssetsValue
        /// </summary>
        public decimal AssetsValue { get { return Accommodation.AdditionalValue; } }

        /// <summary>
        /// CumulativeEmployeeContribution
        /// </summary>
        public decimal CumulativeEmployeeContribution { get { return PreCumulativeEmployeeContribution + EmployeeContribution; } }

        /// <summary>
        /// StartDate
        /// </summary>
        public DateTime? StartDate { get { return Accommodation.StartDate; } }

        /// <summary>
        /// EndDate
        /// </summary>
        public DateTime? EndDate { get { return Accommodation.EndDate; } }

        /// <summary>
        /// IsChanged
        /// </summary>
        public bool IsChanged()
        {
            // Any state other than Unchanged counts as changed, including Added, Modified, Deleted
            // and Detached.
            return !(EntityState == EntityState.Unchanged);
        }

        /// <summary>
        /// OnChanged
        /// </summary>
        public void OnChanged()
        {
            // PayslipId is nullable, so a benefit may have no payslip, and then there is nothing
            // to calculate.
            if (Payslip != null)
            {
                // Calculates the whole linked payslip, not just this benefit's figures.
                Payslip.Calculate(false, false, false);
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can refresh the totals.
        /// </summary>
        internal void CalculatePreCumulatives()
        {
            // A frozen payslip keeps its stored pre-cumulative totals.
            if (Payslip.IsPreCumulativesFrozen)
            {
                return;
            }

            // Takes the accommodation's benefits whose payslip period ends strictly before this
            // one, so this benefit and any other with the same end date are left out. For example,
            // contributions of 100, 100 and 120 on the first three periods give 200 on the third
            // benefit. CumulativeEmployeeContribution then adds its own 120, for 320.
            var benefits = Accommodation.Benefits.Where(e => e.Payslip.Period.EndDate < Payslip.Period.EndDate).Select(e => new { e.NotionalPay, e.EmployeeContribution }).ToList();

            // Both sums are zero on an empty list. Setting NotionalPay totals triggers no custom
            // hook in this class.
            PreCumulativeNotionalPay = benefits.Sum(e => e.NotionalPay);
            // If the total differs, the setter's hook calls OnChanged and calculates the payslip;
            // an equal value does nothing.
            PreCumulativeEmployeeContribution = benefits.Sum(e => e.EmployeeContribution);
        }

        #region IPayslipItemWithDepartmentAssociations Members

        public event EventHandler DepartmentsChanged;

        public IEnumerable<IDepartmentAssociation> DepartmentAssociations
        {
            // Returns a fresh empty array on each read, so callers get an empty sequence rather
            // than null.
            get { return new IDepartmentAssociation[0]; }
        }

        /// <summary>
        /// Empty body: there are no department associations to copy.
        /// </summary>
        public void CopyPayslipDepartmentAssociations()
        {

        }

        /// <summary>
        /// Empty body: there is nothing to delete from the context.
        /// </summary>
        public void DeleteDepartmentAssociations(Data.Entities context)
        {

        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    // Same change-reporting pattern as the other scalar properties: store, then
                    // report, then call the hook.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 AccommodationId
        {
            get
            {
                return _AccommodationId;
            }
            set
            {
                if (_AccommodationId != value)
                {
                    OnAccommodationIdChanging(value);
                    ReportPropertyChanging("AccommodationId");
                    _AccommodationId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AccommodationId");
                    OnAccommodationIdChanged();
                }
            }
        }
        private global::System.Int64 _AccommodationId;
        partial void OnAccommodationIdChanging(global::System.Int64 value);
        partial void OnAccommodationIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> PayslipId
        {
            get
            {
                // Null is allowed here, which is why OnChanged checks Payslip before calculating.
                return _PayslipId;
            }
            set
            {
                if (_PayslipId != value)
                {
                    OnPayslipIdChanging(value);
                    ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                    OnPayslipIdChanged();
                }
            }
        }
        private Nullable<global::System.Int64> _PayslipId;
        partial void OnPayslipIdChanging(Nullable<global::System.Int64> value);
        partial void OnPayslipIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployeeContribution
        {
            get
            {
                return _EmployeeContribution;
            }
            set
            {
                if (_EmployeeContribution != value)
                {
                    OnEmployeeContributionChanging(value);
                    ReportPropertyChanging("EmployeeContribution");
                    _EmployeeContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeContribution");
                    OnEmployeeContributionChanged();
                }
            }
        }
        private global::System.Decimal _EmployeeContribution;
        partial void OnEmployeeContributionChanging(global::System.Decimal value);

        /// <summary>
        /// Implements the changed hook directly rather than as a partial declaration, so every real
        /// change to EmployeeContribution runs it.
        /// </summary>
        private void OnEmployeeContributionChanged()
        {
            // A detached benefit, such as one just constructed and not yet in a context, gets no
            // calculation and no notification.
            if (EntityState == EntityState.Detached)
            {
                return;
            }

            // Calculates the linked payslip, if there is one.
            OnChanged();
            // CumulativeEmployeeContribution is computed from this field, so bindings are told
            // that it changed too.
            OnPropertyChanged("CumulativeEmployeeContribution");
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal NotionalPay
        {
            get
            {
                return _NotionalPay;
            }
            set
            {
                if (_NotionalPay != value)
                {
                    OnNotionalPayChanging(value);
                    ReportPropertyChanging("NotionalPay");
                    _NotionalPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NotionalPay");
                    OnNotionalPayChanged();
                }
            }
        }
        private global::System.Decimal _NotionalPay;
        partial void OnNotionalPayChanging(global::System.Decimal value);
        /// <summary>
        /// NotionalPay has no custom changed hook, so changing it does not on its own calculate the
        /// payslip.
        /// </summary>
        partial void OnNotionalPayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal PreCumulativeEmployeeContribution
        {
            get
            {
                return _PreCumulativeEmployeeContribution;
            }
            set
            {
                if (_PreCumulativeEmployeeContribution != value)
                {
                    OnPreCumulativeEmployeeContributionChanging(value);
                    ReportPropertyChanging("PreCumulativeEmployeeContribution");
                    _PreCumulativeEmployeeContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreCumulativeEmployeeContribution");
                    OnPreCumulativeEmployeeContributionChanged();
                }
            }
        }
        private global::System.Decimal _PreCumulativeEmployeeContribution;
        partial void OnPreCumulativeEmployeeContributionChanging(global::System.Decimal value);

        /// <summary>
        /// Unlike the EmployeeContribution hook, this one runs even when the benefit is detached.
        /// </summary>
        private void OnPreCumulativeEmployeeContributionChanged()
        {
            OnChanged();
            // Same notice, because the cumulative total also includes the pre-cumulative amount.
            OnPropertyChanged("CumulativeEmployeeContribution");
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal PreCumulativeNotionalPay
        {
            get
            {
                return _PreCumulativeNotionalPay;
            }
            set
            {
                if (_PreCumulativeNotionalPay != value)
                {
                    OnPreCumulativeNotionalPayChanging(value);
                    ReportPropertyChanging("PreCumulativeNotionalPay");
                    _PreCumulativeNotionalPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreCumulativeNotionalPay");
                    OnPreCumulativeNotionalPayChanged();
                }
            }
        }
        private global::System.Decimal _PreCumulativeNotionalPay;
        partial void OnPreCumulativeNotionalPayChanging(global::System.Decimal value);
        /// <summary>
        /// PreCumulativeNotionalPay has no custom hook either, so changing it triggers no
        /// calculation.
        /// </summary>
        partial void OnPreCumulativeNotionalPayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Order
        {
            get
            {
                return _Order;
            }
            set
            {
                if (_Order != value)
                {
                    OnOrderChanging(value);
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                    OnOrderChanged();
                }
            }
        }
        private global::System.Int32 _Order;
        partial void OnOrderChanging(global::System.Int32 value);
        partial void OnOrderChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AccommodationAccommodationBenefit", "Accommodation")]
        public Accommodation Accommodation
        {
            get
            {
                // Every pass-through property above reads from this reference; it is null when no
                // accommodation is linked.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Accommodation>("BrightPayModel.AccommodationAccommodationBenefit", "Accommodation").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Accommodation>("BrightPayModel.AccommodationAccommodationBenefit", "Accommodation").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Accommodation> AccommodationReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Accommodation>("BrightPayModel.AccommodationAccommodationBenefit", "Accommodation");
            }
            set
            {
                // A null assignment is ignored.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Accommodation>("BrightPayModel.AccommodationAccommodationBenefit", "Accommodation", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAccommodationBenefit", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                // Resolved through the PayslipAccommodationBenefit relationship, and null when no
                // payslip is linked.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAccommodationBenefit", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAccommodationBenefit", "Payslip").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                // Gives the reference object itself, for example to check or load it, rather than
                // its value.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAccommodationBenefit", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipAccommodationBenefit", "Payslip", value);
                }
            }
        }
        #region IEntity Members

        EntityState IEntity.EntityState
        {
            // Exposes the EntityObject state through IEntity by explicit implementation.
            get { return this.EntityState; }
        }

        #endregion

        #endregion
        /// <summary>
        /// Entity Framework materialises entities through this parameterless constructor. It sets
        /// nothing, so a new benefit starts with zero amounts and no links.
        /// </summary>
        public AccommodationBenefit()
        {
        }
    }
}
