/*
 * Holds an employee record's scalar values as Entity Framework mapped properties on an
 * EntityObject, so that each assignment is seen both by the object context's change tracker and by
 * property-change listeners. Every setter follows one path: it compares the incoming value with
 * its backing field and, only when they differ, reports the change as starting, stores the value
 * through StructuralObject.SetValidValue, and reports it as finished. Six setters then call a
 * private hook, and each hook returns at once while the entity is in the Added state. The
 * PayeStatus hook can assign UscStatus through its public setter, so one assignment can yield two
 * tracked changes and several notifications.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using Belvovan.Utilities.Importing;

    #region Entities

    public partial class Employee : EntityObject, INotifyAfterAdded, INotifyAfterDeleted, global::Belvovan.BrightPay.Cloud.Data.IEmployee, INotifyPropertyChanging, INotifyPropertyChanged, IPayslipOrEmployee, global::Belvovan.IE.Workings.IPayslipOrEmployee, IEntityWithContext, IEntityWithDepartmentAssociations, IEntity, IEntityWithHourlyRate, IEntityWithDailyRate, IEntityWithHourlyRates, IEntityWithDailyRates, IOnAdding, IOnSaving, IOnReverting, IHasCollectionTracking, IUpdateableImportable, IImportable, IBankPayee
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Nationality
        {
            // The getter only returns the backing field, with no conversion or loading, so reading
            // a property never notifies the change tracker or any listener.
            get
            {
                return _Nationality;
            }
            set
            {
                // Strings compare by ordinal value here, so assigning the same text is a no-op
                // that neither marks the entity modified nor raises events, while a change of case
                // alone, such as "irish" to "Irish", counts as a change and goes through the full
                // path.
                if (_Nationality != value)
                {
                    // ReportPropertyChanging and ReportPropertyChanged must bracket the field
                    // write and use the same property name. The first lets the change tracker
                    // record the old value before it is overwritten, and the second marks the
                    // property modified and raises PropertyChanged. Writing the field outside this
                    // pair would leave the context unaware of the change, so it would not be
                    // saved.
                    ReportPropertyChanging("Nationality");
                    // The second argument true lets SetValidValue accept null, which matches
                    // IsNullable=true on the attribute. Passing false would make a null assignment
                    // throw instead of storing it.
                    _Nationality = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Nationality");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EncryptedPassportNumber
        {
            get
            {
                return _EncryptedPassportNumber;
            }
            set
            {
                // The setter stores whatever text the caller passes. It does no encryption or
                // decryption itself, so callers must supply the value already in the form the
                // column holds.
                if (_EncryptedPassportNumber != value)
                {
                    ReportPropertyChanging("EncryptedPassportNumber");
                    // Nulls are accepted here as well, so clearing the value stores null rather
                    // than an empty string.
                    _EncryptedPassportNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EncryptedPassportNumber");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                // For Nullable<DateTime> the lifted != treats two nulls as equal and null against
                // any date as different. Setting a first start date or clearing an existing one
                // therefore both count as changes and reach the hook, while assigning null to an
                // already-null date does nothing.
                if (_StartDate != value)
                {
                    ReportPropertyChanging("StartDate");
                    // For a nullable value type SetValidValue just hands the value back; no range
                    // or ordering check against LeaveDate happens here.
                    _StartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartDate");
                    // The hook runs only after ReportPropertyChanged, so anything it triggers
                    // already sees the new StartDate and the tracker already holds the old one.
                    OnStartDateChanged();
                }
            }
        }
        /// <summary>
        /// Runs UpdateIsStarter after a real start-date change, but only when the entity is not in
        /// the Added state. For an employee just added to the context, setting its start date
        /// records the change and stops here without recomputing anything.
        /// </summary>
        private void OnStartDateChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Added) return;
        
            UpdateIsStarter();
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> LeaveDate
        {
            get
            {
                return _LeaveDate;
            }
            set
            {
                if (_LeaveDate != value)
                {
                    ReportPropertyChanging("LeaveDate");
                    // Same nullable handling as StartDate: clearing a leave date stores null and
                    // is tracked like any other change.
                    _LeaveDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LeaveDate");
                    // As with StartDate, the leaver update follows the tracked change rather than
                    // preceding it.
                    OnLeaveDateChanged();
                }
            }
        }
        /// <summary>
        /// Runs UpdateIsLeaver under the same Added-state guard as the start-date hook, so the two
        /// dates are handled symmetrically for added and attached entities alike.
        /// </summary>
        private void OnLeaveDateChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Added) return;
        
            UpdateIsLeaver();
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDeceased
        {
            get
            {
                return _IsDeceased;
            }
            set
            {
                // Bools compare by value, so setting a flag to its current value reports nothing
                // and leaves the entity's state untouched.
                if (_IsDeceased != value)
                {
                    ReportPropertyChanging("IsDeceased");
                    _IsDeceased = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeceased");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public global::Belvovan.IE.BrightPay.Data.Directorship Directorship
        {
            get
            {
                return _Directorship;
            }
            set
            {
                // Enum values compare by their underlying integer, so two differently named
                // members that share one value would count as equal.
                if (_Directorship != value)
                {
                    ReportPropertyChanging("Directorship");
                    // The enum passes through SetValidValue as an int and is cast back. The round
                    // trip keeps any integer, including one that matches no defined Directorship
                    // member, because no range check is made here.
                    _Directorship = (global::Belvovan.IE.BrightPay.Data.Directorship)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("Directorship");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsEarlyStatePension
        {
            get
            {
                return _IsEarlyStatePension;
            }
            set
            {
                if (_IsEarlyStatePension != value)
                {
                    ReportPropertyChanging("IsEarlyStatePension");
                    _IsEarlyStatePension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEarlyStatePension");
                    // The hook is called only when the flag actually flips, so subscribers are
                    // never told about a redundant assignment.
                    OnIsEarlyStatePensionChanged();
                }
            }
        }
        /// <summary>
        /// Raises StatePensionStatusChanged with EventArgs.Empty, but only outside the Added state.
        /// The event carries no old or new value, so handlers must read IsEarlyStatePension from
        /// the sender.
        /// </summary>
        private void OnIsEarlyStatePensionChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Added) return;
        
            // The null test skips raising the event when no handler is attached, which avoids a
            // NullReferenceException on an empty invocation list.
            if (StatePensionStatusChanged != null)
                StatePensionStatusChanged(this, EventArgs.Empty);
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsShadowPayroll
        {
            get
            {
                return _IsShadowPayroll;
            }
            set
            {
                if (_IsShadowPayroll != value)
                {
                    ReportPropertyChanging("IsShadowPayroll");
                    // Same tracked bool pattern. No hook runs here, so nothing else in this class
                    // reacts to IsShadowPayroll.
                    _IsShadowPayroll = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsShadowPayroll");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public global::Belvovan.IE.BrightPay.Data.CalculationBasis CalculationBasis
        {
            get
            {
                return _CalculationBasis;
            }
            set
            {
                if (_CalculationBasis != value)
                {
                    ReportPropertyChanging("CalculationBasis");
                    // Same int round trip as the other enum columns; CalculationBasis has no hook,
                    // so a change is only tracked and reported.
                    _CalculationBasis = (global::Belvovan.IE.BrightPay.Data.CalculationBasis)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("CalculationBasis");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public global::Belvovan.IE.BrightPay.Data.PayeStatus PayeStatus
        {
            get
            {
                return _PayeStatus;
            }
            set
            {
                if (_PayeStatus != value)
                {
                    ReportPropertyChanging("PayeStatus");
                    _PayeStatus = (global::Belvovan.IE.BrightPay.Data.PayeStatus)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("PayeStatus");
                    // The hook runs after PayeStatus is fully reported, so when it assigns
                    // UscStatus that second change is tracked separately and comes after the
                    // first.
                    OnPayeStatusChanged();
                }
            }
        }
        /// <summary>
        /// Beyond tracking the PayeStatus change, this hook refreshes two dependent property names
        /// and may change UscStatus. None of it runs while the entity is in the Added state.
        /// </summary>
        private void OnPayeStatusChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Added) return;
        
            // OnPropertyChanged only raises PropertyChanged for the given name and makes no
            // change-tracker entry. Listeners bound to HasPayeExclusionOrder and HasA1Certificate
            // are told to re-read them, while the context records nothing for those names.
            OnPropertyChanged("HasPayeExclusionOrder");
            OnPropertyChanged("HasA1Certificate");
        
            // Any status other than Ordinary forces UscStatus to Exempt. For example, an attached
            // employee moved from Ordinary to another status while UscStatus is not Exempt gets a
            // second tracked change to UscStatus, plus the IsExemptFromUsc notification from that
            // property's hook. Moving back to Ordinary leaves UscStatus at Exempt; nothing here
            // restores the earlier value.
            if (PayeStatus != PayeStatus.Ordinary) {
                // The assignment goes through the public setter, so its equality check makes this
                // a no-op when UscStatus is already Exempt, and otherwise its own reporting and
                // hook run.
                UscStatus = UscStatus.Exempt;
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasPayeMarginalRateRelief
        {
            get
            {
                return _HasPayeMarginalRateRelief;
            }
            set
            {
                if (_HasPayeMarginalRateRelief != value)
                {
                    ReportPropertyChanging("HasPayeMarginalRateRelief");
                    _HasPayeMarginalRateRelief = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HasPayeMarginalRateRelief");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PeriodPayeCredit
        {
            get
            {
                return _PeriodPayeCredit;
            }
            set
            {
                if (_PeriodPayeCredit != value)
                {
                    ReportPropertyChanging("PeriodPayeCredit");
                    // Decimal equality ignores scale, so changing 100.0m to 100.00m is not
                    // reported, and the field keeps its old representation because the assignment
                    // is skipped.
                    _PeriodPayeCredit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodPayeCredit");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal AnnualPayeCredit
        {
            get
            {
                return _AnnualPayeCredit;
            }
            set
            {
                if (_AnnualPayeCredit != value)
                {
                    ReportPropertyChanging("AnnualPayeCredit");
                    // Annual and period credits are independent columns; setting one here neither
                    // derives nor checks the other.
                    _AnnualPayeCredit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualPayeCredit");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PeriodPayeCutOffPoint
        {
            get
            {
                return _PeriodPayeCutOffPoint;
            }
            set
            {
                if (_PeriodPayeCutOffPoint != value)
                {
                    ReportPropertyChanging("PeriodPayeCutOffPoint");
                    _PeriodPayeCutOffPoint = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodPayeCutOffPoint");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal AnnualPayeCutOffPoint
        {
            get
            {
                return _AnnualPayeCutOffPoint;
            }
            set
            {
                if (_AnnualPayeCutOffPoint != value)
                {
                    ReportPropertyChanging("AnnualPayeCutOffPoint");
                    // As with the credits, the annual and period cut-off points are stored
                    // separately, with no rule here linking them.
                    _AnnualPayeCutOffPoint = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualPayeCutOffPoint");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public global::Belvovan.IE.BrightPay.Data.UscStatus UscStatus
        {
            get
            {
                return _UscStatus;
            }
            set
            {
                if (_UscStatus != value)
                {
                    ReportPropertyChanging("UscStatus");
                    _UscStatus = (global::Belvovan.IE.BrightPay.Data.UscStatus)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("UscStatus");
                    // The hook follows the tracked change, whether UscStatus was assigned directly
                    // or forced to Exempt by the PayeStatus hook.
                    OnUscStatusChanged();
                }
            }
        }
        /// <summary>
        /// Outside the Added state, only IsExemptFromUsc is re-announced to listeners. The USC
        /// cut-off points are left as they are.
        /// </summary>
        private void OnUscStatusChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Added) return;
        
            OnPropertyChanged("IsExemptFromUsc");
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal PeriodUscCutOffPoint1
        {
            get
            {
                return _PeriodUscCutOffPoint1;
            }
            set
            {
                if (_PeriodUscCutOffPoint1 != value)
                {
                    ReportPropertyChanging("PeriodUscCutOffPoint1");
                    // Point 1 is a non-nullable decimal, so it always holds a value, possibly
                    // zero, even when the employee is exempt.
                    _PeriodUscCutOffPoint1 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodUscCutOffPoint1");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<decimal> PeriodUscCutOffPoint2
        {
            get
            {
                return _PeriodUscCutOffPoint2;
            }
            set
            {
                // Points 2 and 3 are nullable while point 1 is not, so only they can be absent.
                // Null against null compares equal and is skipped, but null against 0 compares
                // different and is tracked as a change.
                if (_PeriodUscCutOffPoint2 != value)
                {
                    ReportPropertyChanging("PeriodUscCutOffPoint2");
                    _PeriodUscCutOffPoint2 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodUscCutOffPoint2");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<decimal> PeriodUscCutOffPoint3
        {
            get
            {
                return _PeriodUscCutOffPoint3;
            }
            set
            {
                if (_PeriodUscCutOffPoint3 != value)
                {
                    ReportPropertyChanging("PeriodUscCutOffPoint3");
                    _PeriodUscCutOffPoint3 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodUscCutOffPoint3");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal AnnualUscCutOffPoint1
        {
            get
            {
                return _AnnualUscCutOffPoint1;
            }
            set
            {
                if (_AnnualUscCutOffPoint1 != value)
                {
                    ReportPropertyChanging("AnnualUscCutOffPoint1");
                    // The annual point 1 mirrors the period one: it is non-nullable and has no
                    // hook.
                    _AnnualUscCutOffPoint1 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualUscCutOffPoint1");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<decimal> AnnualUscCutOffPoint2
        {
            get
            {
                return _AnnualUscCutOffPoint2;
            }
            set
            {
                if (_AnnualUscCutOffPoint2 != value)
                {
                    ReportPropertyChanging("AnnualUscCutOffPoint2");
                    // Nullable like the period points 2 and 3. Clearing it stores null and is
                    // tracked.
                    _AnnualUscCutOffPoint2 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualUscCutOffPoint2");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<decimal> AnnualUscCutOffPoint3
        {
            get
            {
                return _AnnualUscCutOffPoint3;
            }
            set
            {
                if (_AnnualUscCutOffPoint3 != value)
                {
                    ReportPropertyChanging("AnnualUscCutOffPoint3");
                    _AnnualUscCutOffPoint3 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualUscCutOffPoint3");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsExcludedFromUscConcessionInWeek53
        {
            get
            {
                return _IsExcludedFromUscConcessionInWeek53;
            }
            set
            {
                if (_IsExcludedFromUscConcessionInWeek53 != value)
                {
                    // The flag is stored as given, with no link to UscStatus in this class.
                    ReportPropertyChanging("IsExcludedFromUscConcessionInWeek53");
                    _IsExcludedFromUscConcessionInWeek53 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsExcludedFromUscConcessionInWeek53");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public global::Belvovan.IE.BrightPay.Data.PrsiStatus PrsiStatus
        {
            get
            {
                return _PrsiStatus;
            }
            set
            {
                if (_PrsiStatus != value)
                {
                    ReportPropertyChanging("PrsiStatus");
                    _PrsiStatus = (global::Belvovan.IE.BrightPay.Data.PrsiStatus)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("PrsiStatus");
                    // The hook runs after the PrsiStatus change is reported, just as the USC hook
                    // does.
                    OnPrsiStatusChanged();
                }
            }
        }
        /// <summary>
        /// Outside the Added state, only IsExemptFromPrsi is re-announced. Unlike the PayeStatus
        /// hook, it does not change PrsiType or any other property.
        /// </summary>
        private void OnPrsiStatusChanged()
        {
            if (EntityState == System.Data.Entity.EntityState.Added) return;
        
            OnPropertyChanged("IsExemptFromPrsi");
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public global::Belvovan.IE.BrightPay.Data.PrsiType PrsiType
        {
            get
            {
                return _PrsiType;
            }
            set
            {
                if (_PrsiType != value)
                {
                    ReportPropertyChanging("PrsiType");
                    // PrsiType has no hook, so changing it alone raises no notification for
                    // IsExemptFromPrsi.
                    _PrsiType = (global::Belvovan.IE.BrightPay.Data.PrsiType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("PrsiType");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal AnnualLpt
        {
            get
            {
                return _AnnualLpt;
            }
            set
            {
                if (_AnnualLpt != value)
                {
                    ReportPropertyChanging("AnnualLpt");
                    // Same scale-insensitive decimal comparison as the credits, so a value that
                    // differs only in trailing zeros is not recorded.
                    _AnnualLpt = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualLpt");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public global::Belvovan.IE.BrightPay.Data.AscCalculationMethod AscCalculationMethod
        {
            get
            {
                return _AscCalculationMethod;
            }
            set
            {
                if (_AscCalculationMethod != value)
                {
                    ReportPropertyChanging("AscCalculationMethod");
                    // Same int round trip as the other enums; AscCalculationMethod has no hook.
                    _AscCalculationMethod = (global::Belvovan.IE.BrightPay.Data.AscCalculationMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("AscCalculationMethod");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Reference
        {
            get
            {
                return _Reference;
            }
            set
            {
                if (_Reference != value)
                {
                    ReportPropertyChanging("Reference");
                    // Reference accepts null like the other strings. Nothing here checks length or
                    // uniqueness across employees, so duplicate references are stored as given.
                    _Reference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Reference");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsMondayWorked
        {
            get
            {
                return _IsMondayWorked;
            }
            set
            {
                if (_IsMondayWorked != value)
                {
                    // Each weekday flag is an independent non-nullable bool. Setting one does not
                    // adjust the others, and nothing here requires at least one day to be true.
                    ReportPropertyChanging("IsMondayWorked");
                    _IsMondayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsMondayWorked");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTuesdayWorked
        {
            get
            {
                return _IsTuesdayWorked;
            }
            set
            {
                if (_IsTuesdayWorked != value)
                {
                    ReportPropertyChanging("IsTuesdayWorked");
                    _IsTuesdayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsTuesdayWorked");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsWednesdayWorked
        {
            get
            {
                return _IsWednesdayWorked;
            }
            set
            {
                if (_IsWednesdayWorked != value)
                {
                    ReportPropertyChanging("IsWednesdayWorked");
                    _IsWednesdayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsWednesdayWorked");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsThursdayWorked
        {
            get
            {
                return _IsThursdayWorked;
            }
            set
            {
                if (_IsThursdayWorked != value)
                {
                    ReportPropertyChanging("IsThursdayWorked");
                    _IsThursdayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsThursdayWorked");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsFridayWorked
        {
            get
            {
                return _IsFridayWorked;
            }
            set
            {
                if (_IsFridayWorked != value)
                {
                    ReportPropertyChanging("IsFridayWorked");
                    _IsFridayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFridayWorked");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSaturdayWorked
        {
            get
            {
                return _IsSaturdayWorked;
            }
            set
            {
                if (_IsSaturdayWorked != value)
                {
                    ReportPropertyChanging("IsSaturdayWorked");
                    // Weekend flags follow the same tracked path as weekdays, with no special
                    // handling.
                    _IsSaturdayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSaturdayWorked");
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSundayWorked
        {
            get
            {
                return _IsSundayWorked;
            }
            set
            {
                if (_IsSundayWorked != value)
                {
                    ReportPropertyChanging("IsSundayWorked");
                    // As for the other six days, the change tracker records Sunday only when the
                    // flag actually changes.
                    _IsSundayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSundayWorked");
                }
            }
        }

        #endregion
    }

    #endregion

}
