/*
 * Holds one employee's travel and subsistence expense as an Entity Framework entity and keeps its
 * payslip benefit rows in step with it. Each scalar setter reports the change to the change
 * tracker. Once the entity is attached, setting any of the seven component amounts recomputes
 * Value as their sum passed through RoundToNearestPenny. The entity links to one Employee and to
 * TravelAndSubsistenceExpenseBenefit rows, which OnChanged keeps at no more than one per payslip.
 * After an edit, callers invoke OnChanged to add or delete those rows on open payslips and
 * recalculate the earliest one; Delete removes the rows before the expense, through the employee's
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.IE.Workings;
using Belvovan.Utilities;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Data.Entity.Core.Objects.DataClasses;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// There are no comments for TravelAndSubsistenceExpense in the schema.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightPayModel", Name = "TravelAndSubsistenceExpense")]
    [DataContract(IsReference = true)]
    public class TravelAndSubsistenceExpense : EntityObject, ISubmittableBenefitableItem, IOneOffBenefitableItem, IBenefitableItem, IEmployeeItem, IEntity, INotifyAfterAdded, INotifyAfterDeleted
    {
        #region Primitive Properties
    
        /// <summary>
        /// Entity key. Every scalar setter below follows the same pattern: it does nothing when the
        /// value is unchanged, and otherwise wraps the assignment in ReportPropertyChanging and
        /// ReportPropertyChanged so the change tracker records the new value.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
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
        /// Foreign key of the owning employee, backing the Employee navigation property below.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long EmployeeId
        {
            get { return _EmployeeId; }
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
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsReimbursement
        {
            get { return _IsReimbursement; }
            set
            {
                if (_IsReimbursement != value)
                {
                    ReportPropertyChanging("IsReimbursement");
                    _IsReimbursement = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsReimbursement");
                }
            }
        }
        private bool _IsReimbursement;
    
        /// <summary>
        /// Only Description and the nullable date and method properties accept null; the other
        /// scalars are non-nullable value types.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Description
        {
            get { return _Description; }
            set
            {
                if (_Description != value)
                {
                    ReportPropertyChanging("Description");
                    // The second argument to SetValidValue marks the string as nullable, so null
                    // is stored instead of being rejected.
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private string _Description;
    
        /// <summary>
        /// Total of the seven component amounts. CalculateValue keeps it in step, but it can also
        /// be set directly, and direct values are overwritten the next time an attached entity has
        /// a component changed.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Value
        {
            get { return _Value; }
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
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public System.DateTime Date
        {
            get { return _Date; }
            set
            {
                if (_Date != value)
                {
                    ReportPropertyChanging("Date");
                    _Date = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Date");
                }
            }
        }
        private System.DateTime _Date;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal TravelVouched
        {
            get { return _TravelVouched; }
            set
            {
                if (_TravelVouched != value)
                {
                    ReportPropertyChanging("TravelVouched");
                    _TravelVouched = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TravelVouched");
                    // Runs only after the change has been reported, so CalculateValue reads the
                    // new amount when it sums the components.
                    OnTravelVouchedChanged();
                }
            }
        }
        private decimal _TravelVouched;
        /// <summary>
        /// Recalculation is skipped while the entity is Detached. A new instance has not yet been
        /// added to a context, so setting TravelVouched to 10 on it leaves Value at 0 until a
        /// component is set again after attaching.
        /// </summary>
        private void OnTravelVouchedChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
                return;
            CalculateValue();
        }
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal TravelUnvouched
        {
            get { return _TravelUnvouched; }
            set
            {
                if (_TravelUnvouched != value)
                {
                    ReportPropertyChanging("TravelUnvouched");
                    _TravelUnvouched = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TravelUnvouched");
                    // Same trigger as TravelVouched; every component setter ends by calling its
                    // own hook, which recalculates Value unless the entity is Detached.
                    OnTravelUnvouchedChanged();
                }
            }
        }
        private decimal _TravelUnvouched;
        /// <summary>
        /// Same Detached guard as for TravelVouched.
        /// </summary>
        private void OnTravelUnvouchedChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
                return;
            CalculateValue();
        }
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal SubsistenceVouched
        {
            get { return _SubsistenceVouched; }
            set
            {
                if (_SubsistenceVouched != value)
                {
                    ReportPropertyChanging("SubsistenceVouched");
                    _SubsistenceVouched = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SubsistenceVouched");
                    OnSubsistenceVouchedChanged();
                }
            }
        }
        private decimal _SubsistenceVouched;
        /// <summary>
        /// Same Detached guard as for TravelVouched.
        /// </summary>
        private void OnSubsistenceVouchedChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
                return;
            CalculateValue();
        }
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal SubsistenceUnvouched
        {
            get { return _SubsistenceUnvouched; }
            set
            {
                if (_SubsistenceUnvouched != value)
                {
                    ReportPropertyChanging("SubsistenceUnvouched");
                    _SubsistenceUnvouched = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SubsistenceUnvouched");
                    OnSubsistenceUnvouchedChanged();
                }
            }
        }
        private decimal _SubsistenceUnvouched;
        /// <summary>
        /// Same Detached guard as for TravelVouched.
        /// </summary>
        private void OnSubsistenceUnvouchedChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
                return;
            CalculateValue();
        }
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal SiteBasedEmployeeCosts
        {
            get { return _SiteBasedEmployeeCosts; }
            set
            {
                if (_SiteBasedEmployeeCosts != value)
                {
                    ReportPropertyChanging("SiteBasedEmployeeCosts");
                    _SiteBasedEmployeeCosts = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SiteBasedEmployeeCosts");
                    OnSiteBasedEmployeeCostsChanged();
                }
            }
        }
        private decimal _SiteBasedEmployeeCosts;
        /// <summary>
        /// Same Detached guard as for TravelVouched.
        /// </summary>
        private void OnSiteBasedEmployeeCostsChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
                return;
            CalculateValue();
        }
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal EmergencyTravel
        {
            get { return _EmergencyTravel; }
            set
            {
                if (_EmergencyTravel != value)
                {
                    ReportPropertyChanging("EmergencyTravel");
                    _EmergencyTravel = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmergencyTravel");
                    OnEmergencyTravelChanged();
                }
            }
        }
        private decimal _EmergencyTravel;
        /// <summary>
        /// Same Detached guard as for TravelVouched.
        /// </summary>
        private void OnEmergencyTravelChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
                return;
            CalculateValue();
        }
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal EatingOnSite
        {
            get { return _EatingOnSite; }
            set
            {
                if (_EatingOnSite != value)
                {
                    ReportPropertyChanging("EatingOnSite");
                    _EatingOnSite = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EatingOnSite");
                    OnEatingOnSiteChanged();
                }
            }
        }
        private decimal _EatingOnSite;
        /// <summary>
        /// Same Detached guard as for TravelVouched.
        /// </summary>
        private void OnEatingOnSiteChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Detached)
                return;
            CalculateValue();
        }
    
        /// <summary>
        /// Stays null until the expense is first submitted; IsFlagged treats null here as "never
        /// submitted".
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<System.DateTime> OriginalDateSubmitted
        {
            get { return _OriginalDateSubmitted; }
            set
            {
                if (_OriginalDateSubmitted != value)
                {
                    ReportPropertyChanging("OriginalDateSubmitted");
                    _OriginalDateSubmitted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OriginalDateSubmitted");
                }
            }
        }
        private Nullable<System.DateTime> _OriginalDateSubmitted;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<System.DateTime> MostRecentDateSubmitted
        {
            get { return _MostRecentDateSubmitted; }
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
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<BenefitableItemSubmissionMethod> MostRecentSubmissionMethod
        {
            get { return _MostRecentSubmissionMethod; }
            set
            {
                if (_MostRecentSubmissionMethod != value)
                {
                    ReportPropertyChanging("MostRecentSubmissionMethod");
                    // SetValidValue is called on the enum's integer form, null kept as null, and
                    // the result is cast back to the nullable enum.
                    _MostRecentSubmissionMethod = (Nullable<BenefitableItemSubmissionMethod>) StructuralObject.SetValidValue(value == null ? (Nullable<int>) null : (int) value.GetValueOrDefault());
                    ReportPropertyChanged("MostRecentSubmissionMethod");
                }
            }
        }
        private Nullable<BenefitableItemSubmissionMethod> _MostRecentSubmissionMethod;

        #endregion

        #region Navigation Properties
    
        [XmlIgnore]
        [System.Xml.Serialization.SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeeTravelAndSubsistenceExpense", "Employee")]
        public Employee Employee
        {
            // Reads and writes the related Employee through the relationship manager instead of a
            // backing field, so the relationship is shared with EmployeeReference.
            get { return ((System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeTravelAndSubsistenceExpense", "Employee").Value; }
            set { ((System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeTravelAndSubsistenceExpense", "Employee").Value = value; }
        }
    
        [System.ComponentModel.Browsable(false)]
        [DataMember]
        public System.Data.Entity.Core.Objects.DataClasses.EntityReference<Employee> EmployeeReference
        {
            get { return ((System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeTravelAndSubsistenceExpense", "Employee"); }
            set
            {
                // Assigning null is ignored; the existing reference is left in place.
                if (value != null)
                {
                    ((System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeTravelAndSubsistenceExpense", "Employee", value);
                }
            }
        }
    
        [XmlIgnore]
        [System.Xml.Serialization.SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "TravelAndSubsistenceExpenseTravelAndSubsistenceExpenseBenefit", "TravelAndSubsistenceExpenseBenefit")]
        public System.Data.Entity.Core.Objects.DataClasses.EntityCollection<TravelAndSubsistenceExpenseBenefit> Benefits
        {
            // Benefit rows linking this expense to payslips. OnChanged looks them up by PayslipId,
            // and Delete removes them.
            get { return ((System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<TravelAndSubsistenceExpenseBenefit>("BrightPayModel.TravelAndSubsistenceExpenseTravelAndSubsistenceExpenseBenefit", "TravelAndSubsistenceExpenseBenefit"); }
            set
            {
                if ((value != null))
                {
                    ((System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<TravelAndSubsistenceExpenseBenefit>("BrightPayModel.TravelAndSubsistenceExpenseTravelAndSubsistenceExpenseBenefit", "TravelAndSubsistenceExpenseBenefit", value);
                }
            }
        }
    
        string IBenefitableItem.TypeName
        {
            // Fixed label this item reports through IBenefitableItem.
            get { return "Travel/Subsistence"; }
        }
        bool ISubmittableBenefitableItem.IsSubmittable
        {
            // Always true, so the IsSubmittable term in IsFlagged never excludes this type.
            get { return true; }
        }
        decimal ISubmittableBenefitableItem.Value
        {
            // Exposes the computed total to the submission interface unchanged.
            get { return this.Value; }
        }

        /// <summary>
        /// Is this expense flagged?
        /// </summary>
        /// <value>
        /// A value indicating whether it is flagged or not.
        /// </value>
        public bool IsFlagged
        {
            // True only for an entity that is not in the Added state and has no
            // OriginalDateSubmitted. For example, a saved expense that was never submitted is
            // flagged, but a brand-new expense waiting to be saved is not.
            get { return this.EntityState != System.Data.Entity.EntityState.Added && ((ISubmittableBenefitableItem)this).IsSubmittable && ((ISubmittableBenefitableItem)this).OriginalDateSubmitted == null; }
        }
        #endregion
        #region InitializeDefaploads()

        /// <summary>
        /// Initializes default values.
        /// </summary>
        public TravelAndSubsistenceExpense()
        {
            // Date starts as today in UTC. Setting it never triggers CalculateValue, so Value
            // stays 0 here.
            this.Date = DateTimeUtilities.UtcToday;
        }

        /// <summary>
        /// Initializes this new instance for the specified employee.
        /// </summary>
        /// <param name="employee">The employee.</param>
        public TravelAndSubsistenceExpense(Employee employee) : this()
        {
            // Chains to the default constructor first, so Date is set before the employee link is
            // made.
            this.Employee = employee;
        }
        #endregion
        #region Methods

        /// <summary>
        /// Sums all seven components, where empty fields count as 0. For example, TravelVouched
        /// 12.50 plus SubsistenceUnvouched 3.25 with the rest at 0 gives Value 15.75. Writing Value
        /// goes through its own setter, so the change is tracked.
        /// </summary>
        private void CalculateValue()
        {
            //update the value depending on whats ent in
            //all 7 fields may not be filled in
            this.Value = (this.TravelVouched + this.TravelUnvouched + this.SubsistenceVouched + this.SubsistenceUnvouched +
                this.SiteBasedEmployeeCosts + this.EmergencyTravel + this.EatingOnSite).RoundToNearestPenny();

        }

        /// <summary>
        /// Does this travel and subsistence expense have any benefits in closed payslips?
        /// </summary>
        /// <returns>A value indicating whether it has any benefits in closed payslips.</returns>
        public bool HasBenefitsInClosedPayslips()
        {
            // Reads each benefit's Payslip and returns false when there are no benefits at all.
            return this.Benefits.Any(e => !e.Payslip.IsOpen);
        }

        /// <summary>
        /// Called when the travel and subsistence expense has changed.
        /// </summary>
        public void OnChanged()
        {
            // Default path: updates the benefits and also recalculates the earliest affected
            // payslip.
            this.OnChanged(false);
        }

        /// <summary>
        /// Called when the travel and subsistence expense has changed.
        /// </summary>
        /// <param name="disablePayslipCalculation">Specifies whether or not payslip calculation should be disabled.</param>
        public void OnChanged(bool disablePayslipCalculation)
        {
            // Without an employee there are no payslips to reach, so nothing changes.
            if (this.Employee == null)
                return;

            // Picks open payslips that either already carry this expense or that IsRelevantTo
            // accepts. This covers payslips needing a row added and payslips needing one removed.
            // Closed payslips are never touched. Ordering by period end date makes First below the
            // earliest period.
            List<Payslip> payslips = this.Employee.Payslips.Where(e => e.IsOpen && (this.IsAppliedTo(e) || this.IsRelevantTo(e))).OrderBy(e => e.Period.EndDate).ToList();

            // No affected open payslip means nothing to add, delete or recalculate.
            if (payslips.Any() == false)
                return;

            foreach (Payslip payslip in payslips)
            {
                // Evaluated for each payslip; this decides whether the payslip should carry a
                // benefit row now.
                bool isRelevantTo = this.IsRelevantTo(payslip);
                // Finds this expense's existing row for the payslip, if any; at most one is
                // expected per payslip.
                TravelAndSubsistenceExpenseBenefit tae =
                    this.Benefits.FirstOrDefault(e => e.PayslipId == payslip.Id);

                // Calculation is suppressed while rows are added or deleted. The earlier flag is
                // kept so that a payslip already disabled by the caller stays disabled afterwards.
                bool wasCalculationDisabled = payslip.IsCalculationDisabled;

                if (!wasCalculationDisabled)
                    payslip.IsCalculationDisabled = true;

                // The new benefit is not kept in a variable. Setting its
                // TravelAndSubsistenceExpense and Payslip links attaches it through the
                // relationships, so it joins Benefits. A relevant payslip that already has a row,
                // or an irrelevant one with none, is left as is.
                if ((isRelevantTo == true) && (tae == null))
                    new TravelAndSubsistenceExpenseBenefit { TravelAndSubsistenceExpense = this, Payslip = payslip };
                else if ((isRelevantTo == false) && (tae != null))
                    this.Employee.Context.DeleteObject(tae);

                // Re-enables calculation only if this method was the one that disabled it.
                if (!wasCalculationDisabled)
                    payslip.IsCalculationDisabled = false;
            }

            // Only the earliest affected payslip is calculated. For example, with an earlier
            // payslip losing its row and a later one gaining a row, both rows change first and
            // then the earlier payslip is calculated.
            if (disablePayslipCalculation == false)
                payslips.First().Calculate(false, false, false);
        }

        /// <summary>
        /// Determines whether this travel and subsistence expense is applied to the specified payslip.
        /// </summary>
        /// <param name="payslip">The payslip.</param>
        /// <returns>
        /// A value indicating whether it is applied to payslip.
        /// </returns>
        public bool IsAppliedTo(Payslip payslip)
        {
            // Matches by TravelAndSubsistenceExpenseId against this entity's Id, not by object
            // reference.
            return payslip.TravelAndSubsistenceExpenseBenefits.Any(e => e.TravelAndSubsistenceExpenseId == this.Id);
        }

        /// <summary>
        /// Deletes this travel and subsistence expense.
        /// </summary>
        public void Delete()
        {
            // ToList takes a snapshot first, because DeleteObject detaches each benefit from
            // Benefits and would otherwise change the collection while it is being enumerated.
            foreach (TravelAndSubsistenceExpenseBenefit benefit in this.Benefits.ToList())
                this.Employee.Context.DeleteObject(benefit);

            // Deleted after its benefit rows. Both calls reach the context through Employee, so
            // the expense must have an employee.
            this.Employee.Context.DeleteObject(this);
        }

        #endregion
        #region IEntity

        /// <summary>
        /// Exposes the Entity Framework state through the IEntity interface.
        /// </summary>
        System.Data.Entity.EntityState IEntity.EntityState
        {
            // Returns the state from EntityObject directly.
            get { return this.EntityState; }
        }
        #endregion
    }
}
