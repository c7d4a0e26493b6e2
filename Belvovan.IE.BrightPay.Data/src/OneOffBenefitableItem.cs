/*
 * An Entity Framework entity for a one-off benefit or allowance given to an employee, holding its
 * value, date, employee contribution, type and submission dates. Each scalar setter does nothing
 * when the value is unchanged; otherwise it reports the change to the entity framework and stores
 * the value through StructuralObject.SetValidValue. The Benefits and Employee relationships are
 * read and written through the entity's RelationshipManager. OnChanged keeps one OneOffBenefit per
 * relevant open payslip, adding missing ones and deleting stale ones, and then recalculates the
 * earliest affected payslip. Delete removes those child benefits before deleting the item itself.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Belvovan.Utilities;

    /// <summary>
    /// A single benefit or allowance provided by the employer for a specified valuation figure. One-off benefitable items are benefitable items that only occur once.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "OneOffBenefitableItem")]
    public class OneOffBenefitableItem : EntityObject, ISubmittableBenefitableItem, IOneOffBenefitableItem, IBenefitableItem, IEmployeeItem, IEntity, INotifyAfterAdded, INotifyAfterDeleted
    {

        /// <summary>
        /// Entity key of the item; like every scalar property here, the setter raises changing and
        /// changed notifications only when the value actually differs.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Skipping equal assignments keeps the entity from being marked modified and
                // avoids change events for no-op sets.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long EmployeeId
        {
            get
            {
                return _EmployeeId;
            }
            set
            {
                if (_EmployeeId != value)
                {
                    ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeId");
                }
            }
        }
        private long _EmployeeId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    ReportPropertyChanging("Description");
                    // The second argument allows null, which matches IsNullable = true on the
                    // mapping; the non-nullable scalars use the single-argument overload.
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private string _Description;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal Value
        {
            get
            {
                return _Value;
            }
            set
            {
                if (_Value != value)
                {
                    ReportPropertyChanging("Value");
                    _Value = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Value");
                }
            }
        }
        private decimal _Value;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public System.DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                if (_Date != value)
                {
                    ReportPropertyChanging("Date");
                    // Date is set to today's UTC date by the constructor, so a new item has a date
                    // before any caller assigns one.
                    _Date = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Date");
                }
            }
        }
        private System.DateTime _Date;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool HasSmallBenefitExemption
        {
            get
            {
                return _HasSmallBenefitExemption;
            }
            set
            {
                if (_HasSmallBenefitExemption != value)
                {
                    ReportPropertyChanging("HasSmallBenefitExemption");
                    _HasSmallBenefitExemption = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HasSmallBenefitExemption");
                    // Raised after the framework notification so that listeners see the new
                    // exemption value when the dependent properties are re-read.
                    OnHasSmallBenefitExemptionChanged();
                }
            }
        }
        private bool _HasSmallBenefitExemption;
        /// <summary>
        /// IsSubmittable and IsFlagged are computed from HasSmallBenefitExemption and have no
        /// setters, so their change events must be raised here for bound views to refresh.
        /// </summary>
        private void OnHasSmallBenefitExemptionChanged()
        {
            OnPropertyChanged("IsSubmittable");
            OnPropertyChanged("IsFlagged");
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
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
                }
            }
        }
        private decimal _EmployeeContribution;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public OneOffBenefitableItemType OneOffBenefitableItemType
        {
            get
            {
                return _OneOffBenefitableItemType;
            }
            set
            {
                if (_OneOffBenefitableItemType != value)
                {
                    ReportPropertyChanging("OneOffBenefitableItemType");
                    // The enum is stored as its integer value; it is cast to int for validation
                    // and cast back to the enum type for the field.
                    _OneOffBenefitableItemType = (OneOffBenefitableItemType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("OneOffBenefitableItemType");
                }
            }
        }
        private OneOffBenefitableItemType _OneOffBenefitableItemType;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<System.DateTime> OriginalDateSubmitted
        {
            get
            {
                return _OriginalDateSubmitted;
            }
            set
            {
                if (_OriginalDateSubmitted != value)
                {
                    ReportPropertyChanging("OriginalDateSubmitted");
                    // OriginalDateSubmitted being null is what IsFlagged treats as never
                    // submitted.
                    _OriginalDateSubmitted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OriginalDateSubmitted");
                }
            }
        }
        private Nullable<System.DateTime> _OriginalDateSubmitted;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<System.DateTime> MostRecentDateSubmitted
        {
            get
            {
                return _MostRecentDateSubmitted;
            }
            set
            {
                if (_MostRecentDateSubmitted != value)
                {
                    ReportPropertyChanging("MostRecentDateSubmitted");
                    _MostRecentDateSubmitted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MostRecentDateSubmitted");
                }
            }
        }
        private Nullable<System.DateTime> _MostRecentDateSubmitted;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<BenefitableItemSubmissionMethod> MostRecentSubmissionMethod
        {
            get
            {
                return _MostRecentSubmissionMethod;
            }
            set
            {
                if (_MostRecentSubmissionMethod != value)
                {
                    ReportPropertyChanging("MostRecentSubmissionMethod");
                    // The nullable enum goes through Nullable<int>, so a null submission method
                    // stays null and any other value round-trips through its integer.
                    _MostRecentSubmissionMethod = (Nullable<BenefitableItemSubmissionMethod>)StructuralObject.SetValidValue((Nullable<int>)value);
                    ReportPropertyChanged("MostRecentSubmissionMethod");
                }
            }
        }
        private Nullable<BenefitableItemSubmissionMethod> _MostRecentSubmissionMethod;

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "OneOffBenefitableItemOneOffBenefit", "OneOffBenefit")]
        public EntityCollection<OneOffBenefit> Benefits
        {
            get
            {
                // The collection is bound to the OneOffBenefitableItemOneOffBenefit relationship;
                // OnChanged and Delete read and change it through this property.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OneOffBenefit>("BrightPayModel.OneOffBenefitableItemOneOffBenefit", "OneOffBenefit");
            }
            set
            {
                // A null assignment is ignored, leaving the existing related collection in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OneOffBenefit>("BrightPayModel.OneOffBenefitableItemOneOffBenefit", "OneOffBenefit", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeOneOffBenefitableItem", "Employee")]
        public Employee Employee
        {
            get
            {
                // Returns the Value of the related reference, so it is null when no employee is
                // set or loaded; OnChanged checks for that case.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeOneOffBenefitableItem", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeOneOffBenefitableItem", "Employee").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeOneOffBenefitableItem", "Employee");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeOneOffBenefitableItem", "Employee", value);
                }
            }
        }

        /// <summary>
        /// The small benefit exemption takes precedence over the item type: an exempt item always
        /// reports "Small benefit", whatever OneOffBenefitableItemType holds.
        /// </summary>
        string IBenefitableItem.TypeName
        {
            get
            {
                if (HasSmallBenefitExemption)
                    return "Small benefit";
                else
                    return EnumUtilities.GetDescription(OneOffBenefitableItemType);
            }
        }

        /// <summary>
        /// Only items with the small benefit exemption count as submittable.
        /// </summary>
        bool ISubmittableBenefitableItem.IsSubmittable => HasSmallBenefitExemption;
        /// <summary>
        /// The submittable value is zero unless the item is exempt; for example, Value 450 with no
        /// exemption gives 0, and with the exemption gives 450.
        /// </summary>
        decimal ISubmittableBenefitableItem.Value => HasSmallBenefitExemption 
            ? Value 
            : 0;
        /// <summary>
        /// An item is flagged when it is not deleted, is submittable and has no original submission
        /// date through the interface, that is, an exempt item not yet submitted.
        /// </summary>
        public bool IsFlagged => this.EntityState != EntityState.Deleted && ((ISubmittableBenefitableItem)this).IsSubmittable && !((ISubmittableBenefitableItem)this).OriginalDateSubmitted.HasValue;

        public OneOffBenefitableItem()
        {
            this.Date = DateTimeUtilities.UtcToday;
        }

        /// <summary>
        /// True if any linked benefit sits on a payslip that is no longer open; each benefit's
        /// Payslip must be available for this to be evaluated.
        /// </summary>
        public bool HasBenefitsInClosedPayslips()
        {
            return Benefits.Any(e => !e.Payslip.IsOpen);
        }
        
        public void OnChanged()
        {
            // The parameterless overload always recalculates after syncing the benefits.
            OnChanged(false);
        }

        public void OnChanged(bool disablePayslipCalculation)
        {
            // Without an employee there are no payslips to sync against, so the method returns
            // without changes.
            if (Employee == null)
                return;

            // Selects open payslips that already carry a benefit for this item, so stale benefits
            // can be removed, or that the item is relevant to, so missing ones can be added.
            // Ordering by period end makes First the earliest payslip.
            var payslips = Employee.Payslips
                .Where(e => e.IsOpen && (IsAppliedTo(e) || this.IsRelevantTo(e)))
                .OrderBy(e => e.Period.EndDate)
                .ToList();

            if (!payslips.Any()) 
                return;

            foreach (var payslip in payslips)
            {
                // Relevance is evaluated per payslip and decides whether a benefit should exist on
                // that payslip.
                var isRelevant = this.IsRelevantTo(payslip);
                var matchingBenefit = Benefits.FirstOrDefault(e => e.PayslipId == payslip.Id);
                
                // Holds the payslip's prior IsCalculationDisabled value; when it was false,
                // calculation is switched off around the add or delete and switched back on
                // afterwards, and a payslip already disabled stays disabled.
                var calculationEnabled = payslip.IsCalculationDisabled;
                if (!calculationEnabled)
                    payslip.IsCalculationDisabled = true;

                // Only the two mismatched cases act: relevant without a benefit creates one,
                // irrelevant with a benefit deletes it. The other cases need no change.
                if (isRelevant && matchingBenefit == null)
                {
                    // The new benefit is linked to this item and the payslip through its
                    // navigation properties, and copies the current employee contribution; no
                    // reference to it is kept here.
                    new OneOffBenefit
                    {
                        BenefitableItem = this,
                        EmployeeContribution = this.EmployeeContribution,
                        Payslip = payslip,
                    };
                }
                else if (!isRelevant && matchingBenefit != null)
                {
                    // The stale benefit is deleted through the employee's context rather than only
                    // being detached from the collection.
                    Employee.Context.DeleteObject(matchingBenefit);
                }
                
                if (!calculationEnabled)
                    payslip.IsCalculationDisabled = false;
            }

            // Lets a caller sync several items and run the calculation once afterwards.
            if (disablePayslipCalculation) 
                return;

            // The earlier Any check guarantees payslips is not empty, so First cannot throw;
            // calculation starts from the payslip whose period ends earliest.
            payslips.First().Calculate(false, false, false);
        }

        public bool IsAppliedTo(Payslip payslip)
        {
            // Matches by the foreign key value against this item's Id rather than by object
            // reference.
            return payslip.OneOffBenefits.Any(e => e.OneOffBenefitableItemId == this.Id);
        }

        public void Delete()
        {
            /* Note: This explicit deletion of benefits is needed to enable optimistic concurrency.
             */
            foreach (var benefit in Benefits.ToList())
            {
                // ToList takes a copy first, because deleting a benefit can change the Benefits
                // collection while it is being enumerated.
                Employee.Context.DeleteObject(benefit);
            }

            // The item itself is deleted only after all its child benefits have been deleted.
            Employee.Context.DeleteObject(this);
        }

        /// <summary>
        /// Explicit implementation that forwards to the EntityObject's own EntityState.
        /// </summary>
        EntityState IEntity.EntityState => base.EntityState;
    }
}
