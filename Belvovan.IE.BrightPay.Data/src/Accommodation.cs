/*
 * Models one employee accommodation as an Entity Framework entity and keeps its per-payslip
 * AccommodationBenefit rows in line with the employee's open payslips. OnChanged walks those
 * payslips in order of period end date. It creates a benefit where
 * IAnnualBenefitableItemExtensions.IsRelevantTo asks for one and none exists, and deletes a
 * benefit that is no longer relevant. It then calculates the earliest of those payslips unless the
 * caller asks it not to. A new benefit's employee contribution is carried over from the previous
 * payslip's benefit, converted between period types, or else taken from
 * StartingPeriodEmployeeContribution.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using Belvovan.IE.Workings;
using System.Linq;
using System.Xml.Serialization;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="Accommodation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Accommodation : EntityObject, IAnnualBenefitableItem
    {
        /// <summary>
        /// Explicit implementation, so this fixed name can be reached only through an
        /// IBenefitableItem reference and not as a member of Accommodation.
        /// </summary>
        string IBenefitableItem.TypeName
        {
            get
            {
                return "Accommodation";
            }
        }

        /// <summary>
        /// CumulativeEmployeeContribution
        /// </summary>
        public decimal CumulativeEmployeeContribution
        {
            get
            {
                // Sums EmployeeContribution over the benefits whose payslip is not scheduled. For
                // example, contributions of 50, 50 and 50 where one payslip is scheduled give 100.
                // An empty Benefits collection gives zero.
                return Benefits.Where(e => !e.Payslip.IsScheduled).Sum(e => e.EmployeeContribution);
            }
        }

        #region Constructors
    
        /// <summary>
        /// Create a new Accommodation object.
        /// </summary>
        public Accommodation() { }

        /// <summary>
        /// Create a new Accommodation object.
        /// </summary>
        public Accommodation(Employee employee)
        {
            // Only this constructor sets the basis to ValueOfProperty; the parameterless one
            // leaves the enum at its default value.
            this.AccommodationBenefitBasis = AccommodationBenefitBasis.ValueOfProperty;
            // Links the accommodation to its employee through the EmployeeAccommodation
            // relationship. OnChanged returns early without this link, and Delete reaches the
            // context through it.
            this.Employee = employee;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Returns true as soon as any benefit belongs to a payslip that is not open, and false
        /// when there are no benefits.
        /// </summary>
        public bool HasBenefitsInClosedPayslips()
        {
            return Benefits.Any(e => !e.Payslip.IsOpen);
        }

        public void OnChanged()
        {
            // Synchronises the benefit rows and then calculates the earliest affected payslip.
            OnChanged(false);
        }

        public void OnChanged(bool disablePayslipCalculation)
        {
            // Without an employee there are no payslips to walk and no context to delete benefits
            // through, so nothing changes.
            if (this.Employee == null)
            {
                return;
            }

            // Keeps open payslips that already carry a benefit for this accommodation, so stale
            // rows can be removed. It also keeps open payslips the accommodation is relevant to,
            // so missing rows can be added. Closed payslips are never touched. Sorting by period
            // end date makes the first entry the earliest payslip, which is the one calculated at
            // the end.
            List<Payslip> payslips =
                this.Employee.Payslips.Where(e => e.IsOpen && (IsAppliedTo(e) || IAnnualBenefitableItemExtensions.IsRelevantTo(this, e))).OrderBy(e => e.Period.EndDate).ToList();

            // With no payslips there is nothing to synchronise, and returning here also keeps
            // First below from running on an empty list.
            if (!payslips.Any())
            {
                return;
            }

            foreach (Payslip payslip in payslips)
            {
                // Relevance decides the branch. Relevant with no row creates one, and not relevant
                // with a row deletes it. The other two combinations leave the row as it is.
                bool isRelevantToPayslip = IAnnualBenefitableItemExtensions.IsRelevantTo(this, payslip);

                // Matched by PayslipId; null when this payslip has no benefit for this
                // accommodation yet.
                AccommodationBenefit accommodationBenefit = Benefits.FirstOrDefault(e => e.PayslipId == payslip.Id);

                // The original flag is kept so it can be restored exactly: a payslip whose
                // calculation was already disabled stays disabled after the loop.
                bool isCalculationDisabled = payslip.IsCalculationDisabled;

                if (!isCalculationDisabled)
                {
                    // Calculation stays disabled on this payslip while its benefit rows are added
                    // or removed; the one calculation happens after the loop.
                    payslip.IsCalculationDisabled = true;
                }

                if (isRelevantToPayslip && accommodationBenefit == null)
                {
                    // The new benefit is tied to this accommodation first, its contribution is set
                    // next, and the payslip link comes last.
                    accommodationBenefit = new AccommodationBenefit { Accommodation = this };

                    Payslip previousPayslip = payslip.PreviousPayslip;

                    // Finds this accommodation's benefit on the payslip before this one so its
                    // contribution can be carried forward. The result is null when there is no
                    // previous payslip or no benefit on it.
                    AccommodationBenefit previousBenefit =
                        previousPayslip != null ? Benefits.FirstOrDefault(e => e.PayslipId == previousPayslip.Id) : null;

                    if (previousBenefit != null)
                    {
                        // Carries the previous contribution forward, restated from the previous
                        // payslip's period type to this payslip's, for instance when a weekly
                        // payslip is followed by a monthly one.
                        accommodationBenefit.EmployeeContribution = Calculator.ConvertPeriodAmount(previousBenefit.EmployeeContribution,
                                                                                                   previousPayslip.Period.PayrollPeriodType, payslip.Period.PayrollPeriodType, false);
                    }
                    else
                    {
                        // With no earlier benefit to carry from, the accommodation's starting
                        // contribution seeds the new row.
                        accommodationBenefit.EmployeeContribution = StartingPeriodEmployeeContribution;
                    }

                    // Assigning Payslip links the new benefit to this payslip through the
                    // PayslipAccommodationBenefit relationship.
                    accommodationBenefit.Payslip = payslip;
                }
                else if (!isRelevantToPayslip && accommodationBenefit != null)
                {
                    // A row on a payslip that the accommodation is no longer relevant to is
                    // deleted through the employee's context.
                    Employee.Context.DeleteObject(accommodationBenefit);
                }

                // Re-enabled only when this method was the one that disabled it.
                if (!isCalculationDisabled)
                {
                    payslip.IsCalculationDisabled = false;
                }
            }

            // Passing true leaves every payslip uncalculated after the rows change; the
            // parameterless overload always passes false.
            if (!disablePayslipCalculation)
            {
                // Only the earliest affected payslip is calculated here; this method does not call
                // Calculate on any later payslip.
                payslips.First().Calculate(false, false, false);
            }
        }

        /// <summary>
        /// Checks the payslip's own AccommodationBenefits by AccommodationId rather than this
        /// accommodation's Benefits collection.
        /// </summary>
        public bool IsAppliedTo( Payslip payslip )
        {
            return payslip.AccommodationBenefits.Any(e => e.AccommodationId == this.Id);
        }

        public void Delete()
        {
            // Iterates a copied list because deleting a benefit removes it from the Benefits
            // collection, which must not change while it is being enumerated.
            foreach (AccommodationBenefit accommodationBenefit in Benefits.ToList())
            {
                this.Employee.Context.DeleteObject(accommodationBenefit);
            }

            // The accommodation itself is deleted only after its benefit rows, and no payslip is
            // calculated here.
            this.Employee.Context.DeleteObject(this);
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
                // The setter does nothing for an equal value, so change tracking and the hooks
                // fire only on real changes.
                if (_Id != value)
                {
                    // The changing hook, ReportPropertyChanging, the store, ReportPropertyChanged
                    // and the changed hook run in this order. That way change tracking records the
                    // old value before the new one is stored. Every scalar property below follows
                    // the same pattern.
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        /// <summary>
        /// Partial hooks. When no other part of the class implements them, the calls to them are
        /// removed and cost nothing.
        /// </summary>
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 EmployeeId
        {
            get
            {
                return _EmployeeId;
            }
            set
            {
                if (_EmployeeId != value)
                {
                    OnEmployeeIdChanging(value);
                    ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeId");
                    OnEmployeeIdChanged();
                }
            }
        }
        private global::System.Int64 _EmployeeId;
        partial void OnEmployeeIdChanging(global::System.Int64 value);
        partial void OnEmployeeIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    OnDescriptionChanging(value);
                    ReportPropertyChanging("Description");
                    // The true argument lets SetValidValue accept null, matching IsNullable=true
                    // on Description.
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                    OnDescriptionChanged();
                }
            }
        }
        private global::System.String _Description;
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public AccommodationBenefitBasis AccommodationBenefitBasis
        {
            get
            {
                return _AccommodationBenefitBasis;
            }
            set
            {
                if (_AccommodationBenefitBasis != value)
                {
                    OnAccommodationBenefitBasisChanging(value);
                    ReportPropertyChanging("AccommodationBenefitBasis");
                    // The enum is passed to SetValidValue as its int value and then cast back to
                    // AccommodationBenefitBasis.
                    _AccommodationBenefitBasis = (AccommodationBenefitBasis)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("AccommodationBenefitBasis");
                    OnAccommodationBenefitBasisChanged();
                }
            }
        }
        private AccommodationBenefitBasis _AccommodationBenefitBasis;
        partial void OnAccommodationBenefitBasisChanging(AccommodationBenefitBasis value);
        partial void OnAccommodationBenefitBasisChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal Value
        {
            // Each AccommodationBenefit reads this as its own Value, and reads AdditionalValue
            // below as AssetsValue.
            get
            {
                return _Value;
            }
            set
            {
                if (_Value != value)
                {
                    OnValueChanging(value);
                    ReportPropertyChanging("Value");
                    _Value = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Value");
                    OnValueChanged();
                }
            }
        }
        private global::System.Decimal _Value;
        partial void OnValueChanging(global::System.Decimal value);
        partial void OnValueChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal AdditionalValue
        {
            get
            {
                return _AdditionalValue;
            }
            set
            {
                if (_AdditionalValue != value)
                {
                    OnAdditionalValueChanging(value);
                    ReportPropertyChanging("AdditionalValue");
                    _AdditionalValue = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdditionalValue");
                    OnAdditionalValueChanged();
                }
            }
        }
        private global::System.Decimal _AdditionalValue;
        partial void OnAdditionalValueChanging(global::System.Decimal value);
        partial void OnAdditionalValueChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal StartingPeriodEmployeeContribution
        {
            get
            {
                // Read by OnChanged only when a new benefit has no benefit on a previous payslip
                // to carry from.
                return _StartingPeriodEmployeeContribution;
            }
            set
            {
                if (_StartingPeriodEmployeeContribution != value)
                {
                    OnStartingPeriodEmployeeContributionChanging(value);
                    ReportPropertyChanging("StartingPeriodEmployeeContribution");
                    _StartingPeriodEmployeeContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingPeriodEmployeeContribution");
                    OnStartingPeriodEmployeeContributionChanged();
                }
            }
        }
        private global::System.Decimal _StartingPeriodEmployeeContribution;
        partial void OnStartingPeriodEmployeeContributionChanging(global::System.Decimal value);
        partial void OnStartingPeriodEmployeeContributionChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                // Two nulls compare equal, so clearing a StartDate that is already empty reports
                // nothing.
                if (_StartDate != value)
                {
                    OnStartDateChanging(value);
                    ReportPropertyChanging("StartDate");
                    _StartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartDate");
                    OnStartDateChanged();
                }
            }
        }
        private Nullable<global::System.DateTime> _StartDate;
        partial void OnStartDateChanging(Nullable<global::System.DateTime> value);
        partial void OnStartDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> EndDate
        {
            get
            {
                // StartDate and EndDate are exposed unchanged on each AccommodationBenefit.
                return _EndDate;
            }
            set
            {
                if (_EndDate != value)
                {
                    OnEndDateChanging(value);
                    ReportPropertyChanging("EndDate");
                    _EndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EndDate");
                    OnEndDateChanged();
                }
            }
        }
        private Nullable<global::System.DateTime> _EndDate;
        partial void OnEndDateChanging(Nullable<global::System.DateTime> value);
        partial void OnEndDateChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AccommodationAccommodationBenefit", "AccommodationBenefit")]
        public EntityCollection<AccommodationBenefit> Benefits
        {
            get
            {
                // The association and role names must match the BrightPayModel model. The
                // collection returned is the one that OnChanged, Delete and
                // CumulativeEmployeeContribution walk.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AccommodationBenefit>("BrightPayModel.AccommodationAccommodationBenefit", "AccommodationBenefit");
            }
            set
            {
                // A null assignment is ignored, so the collection is never replaced with null.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AccommodationBenefit>("BrightPayModel.AccommodationAccommodationBenefit", "AccommodationBenefit", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeAccommodation", "Employee")]
        public Employee Employee
        {
            get
            {
                // Returns the reference's Value, which is null when no employee is linked or
                // loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAccommodation", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAccommodation", "Employee").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAccommodation", "Employee");
            }
            set
            {
                // A null assignment is ignored here as well.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeAccommodation", "Employee", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Exposes the EntityObject state through IEntity by explicit implementation.
        /// </summary>
        EntityState IEntity.EntityState { get { return this.EntityState; } }
    }
}
