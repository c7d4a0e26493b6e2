/*
 * Holds the stored scalar columns of an employee record as an Entity Framework EntityObject. The
 * columns cover payroll identifiers, pension and lump-sum flags and amounts, job and personnel
 * text, cloud flags, and opening cumulative statutory pay totals. Every setter follows one
 * sequence: compare with the stored value and stop if equal, call the property's Changing hook
 * with the new value, report the change as starting, store the value through
 * StructuralObject.SetValidValue, report it as finished, then call the Changed hook. The report
 * pair lets the entity's change tracker and any PropertyChanging or PropertyChanged listeners see
 * the old and new values, so that order must be kept. One hook has a body: when FpsPayrollIdChange
 * changes to its enum default on an attached entity, OldFpsPayrollId is cleared through its own
 * setter.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.Data
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public partial class Employee : EntityObject, IEmployee
    {
    #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::Belvovan.UK.BrightPay.Data.HoursWorkedStatus HoursWorkedStatus
        {
            // Because the property carries DataMember, DataContractSerializer reads through this
            // getter and writes through the setter below. Deserializing therefore runs the same
            // comparison, notifications and hooks as a normal assignment.
            get
            {
                return _HoursWorkedStatus;
            }
            // Setting the value the property already holds returns at once, so the entity is not
            // marked modified and no change events fire.
            set
            {
                if (_HoursWorkedStatus != value)
                {
                    // The Changing hook gets the new value as its argument while the getter still
                    // returns the old one, so a body can compare the two. A partial method with no
                    // body anywhere does nothing, and its argument is not evaluated.
                    OnHoursWorkedStatusChanging(value);
                    // This must come before the field is assigned, because the change tracker
                    // takes the value it reads here as the original. The matching
                    // ReportPropertyChanged below expects this call to have been made first for
                    // the same property name.
                    ReportPropertyChanging("HoursWorkedStatus");
                    // The enum passes through SetValidValue as an int and is cast back. C# enum
                    // casts do not check membership, so an undefined value such as
                    // (HoursWorkedStatus)99 is stored as given.
                    _HoursWorkedStatus = (global::Belvovan.UK.BrightPay.Data.HoursWorkedStatus)StructuralObject.SetValidValue((int)value);
                    // This is raised only after the field holds the new value, so a
                    // PropertyChanged handler reading the getter sees the updated value.
                    ReportPropertyChanged("HoursWorkedStatus");
                    // This runs last, after tracking and events are done, so code in it can rely
                    // on the stored value and on the entity already being marked modified.
                    OnHoursWorkedStatusChanged();
                }
            }
        }
        /// <summary>
        /// Declaring a hook without a body is allowed for C# partial methods. Adding one body in
        /// another part of the class is how to react to this property without editing the setter.
        /// </summary>
        partial void OnHoursWorkedStatusChanging(global::Belvovan.UK.BrightPay.Data.HoursWorkedStatus value);
        partial void OnHoursWorkedStatusChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string WorkplacePostcode
        {
            get
            {
                return _WorkplacePostcode;
            }
            set
            {
                // String != compares contents ordinally and case-sensitively, so a postcode that
                // differs only in letter case counts as a change and is written.
                if (_WorkplacePostcode != value)
                {
                    OnWorkplacePostcodeChanging(value);
                    ReportPropertyChanging("WorkplacePostcode");
                    // The true argument marks the column nullable, so null is accepted and stored.
                    // Passing false would make SetValidValue throw on null instead of storing it.
                    _WorkplacePostcode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("WorkplacePostcode");
                    OnWorkplacePostcodeChanged();
                }
            }
        }
        partial void OnWorkplacePostcodeChanging(string value);
        partial void OnWorkplacePostcodeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsIrregularPaymentPattern
        {
            get
            {
                return _IsIrregularPaymentPattern;
            }
            set
            {
                // For a bool, only a flip between true and false gets past this check. Assigning
                // false to a new entity whose field is already false does nothing.
                if (_IsIrregularPaymentPattern != value)
                {
                    OnIsIrregularPaymentPatternChanging(value);
                    ReportPropertyChanging("IsIrregularPaymentPattern");
                    // For bool, SetValidValue returns the value unchanged; the call keeps every
                    // setter in the same shape.
                    _IsIrregularPaymentPattern = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsIrregularPaymentPattern");
                    OnIsIrregularPaymentPatternChanged();
                }
            }
        }
        partial void OnIsIrregularPaymentPatternChanging(bool value);
        partial void OnIsIrregularPaymentPatternChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsNonIndividual
        {
            get
            {
                return _IsNonIndividual;
            }
            set
            {
                if (_IsNonIndividual != value)
                {
                    OnIsNonIndividualChanging(value);
                    // The string given to ReportPropertyChanging and ReportPropertyChanged has to
                    // match the model's property name exactly. Renaming the property means
                    // changing both literals together, or the tracker rejects the name.
                    ReportPropertyChanging("IsNonIndividual");
                    _IsNonIndividual = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsNonIndividual");
                    OnIsNonIndividualChanged();
                }
            }
        }
        partial void OnIsNonIndividualChanging(bool value);
        partial void OnIsNonIndividualChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsFlexibleDrawdown
        {
            get
            {
                return _IsFlexibleDrawdown;
            }
            set
            {
                if (_IsFlexibleDrawdown != value)
                {
                    // An exception thrown from the Changing hook leaves the setter before any
                    // notification, so the old value and the entity state stay untouched.
                    OnIsFlexibleDrawdownChanging(value);
                    ReportPropertyChanging("IsFlexibleDrawdown");
                    _IsFlexibleDrawdown = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFlexibleDrawdown");
                    OnIsFlexibleDrawdownChanged();
                }
            }
        }
        partial void OnIsFlexibleDrawdownChanging(bool value);
        partial void OnIsFlexibleDrawdownChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsFlexiblyAccessingPensionRights
        {
            get
            {
                return _IsFlexiblyAccessingPensionRights;
            }
            set
            {
                if (_IsFlexiblyAccessingPensionRights != value)
                {
                    OnIsFlexiblyAccessingPensionRightsChanging(value);
                    ReportPropertyChanging("IsFlexiblyAccessingPensionRights");
                    _IsFlexiblyAccessingPensionRights = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFlexiblyAccessingPensionRights");
                    // An exception thrown from the Changed hook comes after the field and both
                    // notifications. The new value stays stored and tracked even though the caller
                    // sees the exception.
                    OnIsFlexiblyAccessingPensionRightsChanged();
                }
            }
        }
        partial void OnIsFlexiblyAccessingPensionRightsChanging(bool value);
        partial void OnIsFlexiblyAccessingPensionRightsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsPensionDeathBenefit
        {
            get
            {
                return _IsPensionDeathBenefit;
            }
            set
            {
                // Each flag in this group is its own column. Setting one here does not read or
                // change any other flag or amount.
                if (_IsPensionDeathBenefit != value)
                {
                    OnIsPensionDeathBenefitChanging(value);
                    ReportPropertyChanging("IsPensionDeathBenefit");
                    _IsPensionDeathBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPensionDeathBenefit");
                    OnIsPensionDeathBenefitChanged();
                }
            }
        }
        partial void OnIsPensionDeathBenefitChanging(bool value);
        partial void OnIsPensionDeathBenefitChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsSeriousIllHealthLumpSum
        {
            get
            {
                return _IsSeriousIllHealthLumpSum;
            }
            set
            {
                if (_IsSeriousIllHealthLumpSum != value)
                {
                    OnIsSeriousIllHealthLumpSumChanging(value);
                    ReportPropertyChanging("IsSeriousIllHealthLumpSum");
                    _IsSeriousIllHealthLumpSum = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSeriousIllHealthLumpSum");
                    // The Changed hook is called inside the if block, so assigning the same value
                    // again never triggers it.
                    OnIsSeriousIllHealthLumpSumChanged();
                }
            }
        }
        partial void OnIsSeriousIllHealthLumpSumChanging(bool value);
        partial void OnIsSeriousIllHealthLumpSumChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsPensionCommencementExcessLumpSum
        {
            get
            {
                return _IsPensionCommencementExcessLumpSum;
            }
            set
            {
                if (_IsPensionCommencementExcessLumpSum != value)
                {
                    OnIsPensionCommencementExcessLumpSumChanging(value);
                    ReportPropertyChanging("IsPensionCommencementExcessLumpSum");
                    // Like the other bool columns, this one is non-nullable in the model, so the
                    // field always holds true or false and never a third state.
                    _IsPensionCommencementExcessLumpSum = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPensionCommencementExcessLumpSum");
                    OnIsPensionCommencementExcessLumpSumChanged();
                }
            }
        }
        partial void OnIsPensionCommencementExcessLumpSumChanging(bool value);
        partial void OnIsPensionCommencementExcessLumpSumChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsStandAloneLumpSum
        {
            get
            {
                return _IsStandAloneLumpSum;
            }
            set
            {
                if (_IsStandAloneLumpSum != value)
                {
                    OnIsStandAloneLumpSumChanging(value);
                    ReportPropertyChanging("IsStandAloneLumpSum");
                    // The stored value and both notifications use this property's own name and
                    // field. Copying the block for a new column means changing all five
                    // name-bearing lines together.
                    _IsStandAloneLumpSum = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsStandAloneLumpSum");
                    OnIsStandAloneLumpSumChanged();
                }
            }
        }
        partial void OnIsStandAloneLumpSumChanging(bool value);
        partial void OnIsStandAloneLumpSumChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal FlexibleDrawdownTaxablePayment
        {
            get
            {
                return _FlexibleDrawdownTaxablePayment;
            }
            set
            {
                // Decimal != ignores scale, so replacing 10.5m with 10.50m counts as equal. The
                // stored value then keeps its earlier scale, which matters if the amount is later
                // formatted without rounding.
                if (_FlexibleDrawdownTaxablePayment != value)
                {
                    OnFlexibleDrawdownTaxablePaymentChanging(value);
                    ReportPropertyChanging("FlexibleDrawdownTaxablePayment");
                    // SetValidValue places no bound on a decimal, so zero and negative amounts are
                    // stored as given; any range rule would belong in the Changing hook.
                    _FlexibleDrawdownTaxablePayment = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FlexibleDrawdownTaxablePayment");
                    OnFlexibleDrawdownTaxablePaymentChanged();
                }
            }
        }
        partial void OnFlexibleDrawdownTaxablePaymentChanging(decimal value);
        partial void OnFlexibleDrawdownTaxablePaymentChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal FlexibleDrawdownNonTaxablePayment
        {
            get
            {
                return _FlexibleDrawdownNonTaxablePayment;
            }
            set
            {
                // This amount is independent of FlexibleDrawdownTaxablePayment and of
                // IsFlexibleDrawdown. Changing it neither recalculates nor clears either of them.
                if (_FlexibleDrawdownNonTaxablePayment != value)
                {
                    OnFlexibleDrawdownNonTaxablePaymentChanging(value);
                    ReportPropertyChanging("FlexibleDrawdownNonTaxablePayment");
                    _FlexibleDrawdownNonTaxablePayment = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FlexibleDrawdownNonTaxablePayment");
                    OnFlexibleDrawdownNonTaxablePaymentChanged();
                }
            }
        }
        partial void OnFlexibleDrawdownNonTaxablePaymentChanging(decimal value);
        partial void OnFlexibleDrawdownNonTaxablePaymentChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsTrivialCommutationPayment
        {
            get
            {
                return _IsTrivialCommutationPayment;
            }
            set
            {
                // This flag and the three amounts that follow are separate columns. Turning the
                // flag off leaves the A, B and C amounts as they were.
                if (_IsTrivialCommutationPayment != value)
                {
                    OnIsTrivialCommutationPaymentChanging(value);
                    ReportPropertyChanging("IsTrivialCommutationPayment");
                    _IsTrivialCommutationPayment = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsTrivialCommutationPayment");
                    OnIsTrivialCommutationPaymentChanged();
                }
            }
        }
        partial void OnIsTrivialCommutationPaymentChanging(bool value);
        partial void OnIsTrivialCommutationPaymentChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal TrivialCommutationPaymentA
        {
            get
            {
                return _TrivialCommutationPaymentA;
            }
            set
            {
                // For example, moving from 0m to 25m passes this check and marks the entity
                // modified. Moving from 25m to 25.00m does not pass it.
                if (_TrivialCommutationPaymentA != value)
                {
                    OnTrivialCommutationPaymentAChanging(value);
                    ReportPropertyChanging("TrivialCommutationPaymentA");
                    _TrivialCommutationPaymentA = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TrivialCommutationPaymentA");
                    OnTrivialCommutationPaymentAChanged();
                }
            }
        }
        partial void OnTrivialCommutationPaymentAChanging(decimal value);
        partial void OnTrivialCommutationPaymentAChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal TrivialCommutationPaymentB
        {
            get
            {
                return _TrivialCommutationPaymentB;
            }
            set
            {
                // This setter touches only its own field. TrivialCommutationPaymentA and
                // TrivialCommutationPaymentC are not read or adjusted when this one changes.
                if (_TrivialCommutationPaymentB != value)
                {
                    OnTrivialCommutationPaymentBChanging(value);
                    ReportPropertyChanging("TrivialCommutationPaymentB");
                    _TrivialCommutationPaymentB = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TrivialCommutationPaymentB");
                    OnTrivialCommutationPaymentBChanged();
                }
            }
        }
        partial void OnTrivialCommutationPaymentBChanging(decimal value);
        partial void OnTrivialCommutationPaymentBChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal TrivialCommutationPaymentC
        {
            get
            {
                return _TrivialCommutationPaymentC;
            }
            set
            {
                // Decimal comparison here follows the same rule as the other amounts, where value
                // counts and scale does not. Only a numerically different amount is written and
                // reported.
                if (_TrivialCommutationPaymentC != value)
                {
                    OnTrivialCommutationPaymentCChanging(value);
                    ReportPropertyChanging("TrivialCommutationPaymentC");
                    _TrivialCommutationPaymentC = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TrivialCommutationPaymentC");
                    OnTrivialCommutationPaymentCChanged();
                }
            }
        }
        partial void OnTrivialCommutationPaymentCChanging(decimal value);
        partial void OnTrivialCommutationPaymentCChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string FpsPayrollId
        {
            get
            {
                return _FpsPayrollId;
            }
            set
            {
                // A new identifier is simply stored. OldFpsPayrollId and LastUsedFpsPayrollId are
                // not updated by this setter, so any copy between them has to happen elsewhere or
                // in a hook.
                if (_FpsPayrollId != value)
                {
                    OnFpsPayrollIdChanging(value);
                    ReportPropertyChanging("FpsPayrollId");
                    // Null is accepted because the column is nullable. Null and an empty string
                    // are distinct values, so switching between them counts as a change.
                    _FpsPayrollId = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("FpsPayrollId");
                    OnFpsPayrollIdChanged();
                }
            }
        }
        partial void OnFpsPayrollIdChanging(string value);
        partial void OnFpsPayrollIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string LastUsedFpsPayrollId
        {
            get
            {
                return _LastUsedFpsPayrollId;
            }
            set
            {
                // This is kept separately from FpsPayrollId. Nothing in this setter compares the
                // two or requires them to differ.
                if (_LastUsedFpsPayrollId != value)
                {
                    OnLastUsedFpsPayrollIdChanging(value);
                    ReportPropertyChanging("LastUsedFpsPayrollId");
                    _LastUsedFpsPayrollId = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("LastUsedFpsPayrollId");
                    OnLastUsedFpsPayrollIdChanged();
                }
            }
        }
        partial void OnLastUsedFpsPayrollIdChanging(string value);
        partial void OnLastUsedFpsPayrollIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::Belvovan.UK.BrightPay.Data.FpsPayrollIdChange FpsPayrollIdChange
        {
            get
            {
                return _FpsPayrollIdChange;
            }
            set
            {
                if (_FpsPayrollIdChange != value)
                {
                    OnFpsPayrollIdChangeChanging(value);
                    ReportPropertyChanging("FpsPayrollIdChange");
                    // This is the same int round trip as HoursWorkedStatus, so an undefined
                    // numeric value of the enum is stored without complaint and then tested
                    // against the default by the hook below.
                    _FpsPayrollIdChange = (global::Belvovan.UK.BrightPay.Data.FpsPayrollIdChange)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("FpsPayrollIdChange");
                    // This call reaches the one hook that has a body in this file, so setting
                    // FpsPayrollIdChange can also change OldFpsPayrollId during the same
                    // assignment.
                    OnFpsPayrollIdChangeChanged();
                }
            }
        }
        partial void OnFpsPayrollIdChangeChanging(global::Belvovan.UK.BrightPay.Data.FpsPayrollIdChange value);
        /// <summary>
        /// This declaration is paired with the body that follows. A partial method may have at most
        /// one body across all parts of the class.
        /// </summary>
        partial void OnFpsPayrollIdChangeChanged();

        /// <summary>
        /// This runs only after FpsPayrollIdChange has actually changed, because the setter calls
        /// it inside its equality check and after the new value is stored.
        /// </summary>
        partial void OnFpsPayrollIdChangeChanged()
        {
            // A Detached entity returns early, such as one created but not yet added to a context,
            // or one removed from it. Setting FpsPayrollIdChange on such an object leaves
            // OldFpsPayrollId as it was.
            if (EntityState == global::System.Data.Entity.EntityState.Detached)
            {
                return;
            }
            // The enum's default is the value 0. For example, an attached entity whose
            // FpsPayrollIdChange goes from a non-zero value to 0 has OldFpsPayrollId set to null,
            // while a move to another non-zero value keeps it.
            if (FpsPayrollIdChange == default(global::Belvovan.UK.BrightPay.Data.FpsPayrollIdChange))
            {
                // This assigns through the property rather than the field, so the clear is tracked
                // and raises notifications like any other edit. If OldFpsPayrollId is already
                // null, its equality check makes this a no-op.
                OldFpsPayrollId = null;
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string OldFpsPayrollId
        {
            get
            {
                return _OldFpsPayrollId;
            }
            set
            {
                // This setter does not look at FpsPayrollIdChange. A non-null value can be stored
                // while that enum is at its default, and it is cleared only when
                // FpsPayrollIdChange itself next changes to the default.
                if (_OldFpsPayrollId != value)
                {
                    OnOldFpsPayrollIdChanging(value);
                    ReportPropertyChanging("OldFpsPayrollId");
                    _OldFpsPayrollId = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OldFpsPayrollId");
                    OnOldFpsPayrollIdChanged();
                }
            }
        }
        partial void OnOldFpsPayrollIdChanging(string value);
        partial void OnOldFpsPayrollIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string FpsPaymentFrequency
        {
            get
            {
                return _FpsPaymentFrequency;
            }
            set
            {
                // The frequency is held as free text. No check against a fixed set of values
                // happens here, so any string or null is stored.
                if (_FpsPaymentFrequency != value)
                {
                    OnFpsPaymentFrequencyChanging(value);
                    ReportPropertyChanging("FpsPaymentFrequency");
                    _FpsPaymentFrequency = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("FpsPaymentFrequency");
                    OnFpsPaymentFrequencyChanged();
                }
            }
        }
        partial void OnFpsPaymentFrequencyChanging(string value);
        partial void OnFpsPaymentFrequencyChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string JobTitle
        {
            get
            {
                return _JobTitle;
            }
            set
            {
                // The comparison is ordinal, so trailing spaces or different casing make the new
                // title count as a change and mark the entity modified.
                if (_JobTitle != value)
                {
                    OnJobTitleChanging(value);
                    ReportPropertyChanging("JobTitle");
                    _JobTitle = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("JobTitle");
                    OnJobTitleChanged();
                }
            }
        }
        partial void OnJobTitleChanging(string value);
        partial void OnJobTitleChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string StartingSalary
        {
            get
            {
                return _StartingSalary;
            }
            set
            {
                // This salary is a string column, not a number, so values such as "25000" and
                // "25,000" are different and no numeric parsing or range check takes place.
                if (_StartingSalary != value)
                {
                    OnStartingSalaryChanging(value);
                    ReportPropertyChanging("StartingSalary");
                    _StartingSalary = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("StartingSalary");
                    OnStartingSalaryChanged();
                }
            }
        }
        partial void OnStartingSalaryChanging(string value);
        partial void OnStartingSalaryChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string EmploymentArrangements
        {
            get
            {
                return _EmploymentArrangements;
            }
            set
            {
                if (_EmploymentArrangements != value)
                {
                    OnEmploymentArrangementsChanging(value);
                    ReportPropertyChanging("EmploymentArrangements");
                    // Null is accepted because the column is nullable. Any length of text is
                    // passed on, and length limits, if any, come from the model or the database
                    // rather than this code.
                    _EmploymentArrangements = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EmploymentArrangements");
                    OnEmploymentArrangementsChanged();
                }
            }
        }
        partial void OnEmploymentArrangementsChanging(string value);
        partial void OnEmploymentArrangementsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> NextReviewDate
        {
            get
            {
                return _NextReviewDate;
            }
            set
            {
                // Lifted != on Nullable<DateTime> treats null and any date as different, and two
                // nulls as equal. Dates that differ only in DateTimeKind compare equal by ticks
                // and so are not written.
                if (_NextReviewDate != value)
                {
                    OnNextReviewDateChanging(value);
                    ReportPropertyChanging("NextReviewDate");
                    // Time of day is kept as given. A date with a non-midnight time and the same
                    // date at midnight are different values and both pass the check above.
                    _NextReviewDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NextReviewDate");
                    OnNextReviewDateChanged();
                }
            }
        }
        partial void OnNextReviewDateChanging(Nullable<global::System.DateTime> value);
        partial void OnNextReviewDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string DocumentPassword
        {
            get
            {
                return _DocumentPassword;
            }
            set
            {
                if (_DocumentPassword != value)
                {
                    OnDocumentPasswordChanging(value);
                    ReportPropertyChanging("DocumentPassword");
                    // The text is stored exactly as assigned, with no transformation in this
                    // setter. The true argument permits null.
                    _DocumentPassword = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DocumentPassword");
                    OnDocumentPasswordChanged();
                }
            }
        }
        partial void OnDocumentPasswordChanging(string value);
        partial void OnDocumentPasswordChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string MedicalInformation
        {
            get
            {
                return _MedicalInformation;
            }
            set
            {
                if (_MedicalInformation != value)
                {
                    OnMedicalInformationChanging(value);
                    ReportPropertyChanging("MedicalInformation");
                    // This setter follows the same nullable-string path. Listeners on
                    // PropertyChanged receive only the property name, and they read the new text
                    // through the getter.
                    _MedicalInformation = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("MedicalInformation");
                    OnMedicalInformationChanged();
                }
            }
        }
        partial void OnMedicalInformationChanging(string value);
        partial void OnMedicalInformationChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Notes
        {
            get
            {
                return _Notes;
            }
            set
            {
                if (_Notes != value)
                {
                    OnNotesChanging(value);
                    ReportPropertyChanging("Notes");
                    // Null and empty text are distinct here, so clearing notes by assigning an
                    // empty string to a null column is recorded as a modification.
                    _Notes = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Notes");
                    OnNotesChanged();
                }
            }
        }
        partial void OnNotesChanging(string value);
        partial void OnNotesChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool CloudIsSelfServiceEnabled
        {
            get
            {
                return _CloudIsSelfServiceEnabled;
            }
            set
            {
                // This cloud flag is independent of CloudIsConfidential. Neither setter reads or
                // changes the other.
                if (_CloudIsSelfServiceEnabled != value)
                {
                    OnCloudIsSelfServiceEnabledChanging(value);
                    ReportPropertyChanging("CloudIsSelfServiceEnabled");
                    _CloudIsSelfServiceEnabled = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudIsSelfServiceEnabled");
                    OnCloudIsSelfServiceEnabledChanged();
                }
            }
        }
        partial void OnCloudIsSelfServiceEnabledChanging(bool value);
        partial void OnCloudIsSelfServiceEnabledChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool CloudIsConfidential
        {
            get
            {
                return _CloudIsConfidential;
            }
            set
            {
                if (_CloudIsConfidential != value)
                {
                    OnCloudIsConfidentialChanging(value);
                    ReportPropertyChanging("CloudIsConfidential");
                    // The only side effects of this setter are change tracking and the two
                    // notifications; no hook body acts on this flag here.
                    _CloudIsConfidential = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudIsConfidential");
                    OnCloudIsConfidentialChanged();
                }
            }
        }
        partial void OnCloudIsConfidentialChanging(bool value);
        partial void OnCloudIsConfidentialChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal StartingCumulativeBenefitsCashEquivalent
        {
            get
            {
                return _StartingCumulativeBenefitsCashEquivalent;
            }
            set
            {
                if (_StartingCumulativeBenefitsCashEquivalent != value)
                {
                    OnStartingCumulativeBenefitsCashEquivalentChanging(value);
                    ReportPropertyChanging("StartingCumulativeBenefitsCashEquivalent");
                    // This is an opening cumulative amount, stored as given. SetValidValue does
                    // not bound it, and it is not summed with any other column in this class.
                    _StartingCumulativeBenefitsCashEquivalent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeBenefitsCashEquivalent");
                    OnStartingCumulativeBenefitsCashEquivalentChanged();
                }
            }
        }
        partial void OnStartingCumulativeBenefitsCashEquivalentChanging(decimal value);
        partial void OnStartingCumulativeBenefitsCashEquivalentChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal StartingCumulativeStatutorySickPay
        {
            get
            {
                return _StartingCumulativeStatutorySickPay;
            }
            set
            {
                if (_StartingCumulativeStatutorySickPay != value)
                {
                    OnStartingCumulativeStatutorySickPayChanging(value);
                    ReportPropertyChanging("StartingCumulativeStatutorySickPay");
                    // As with every decimal in this class, only a numerically different value
                    // passes the check. For example, 0m to 0.00m does nothing.
                    _StartingCumulativeStatutorySickPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeStatutorySickPay");
                    OnStartingCumulativeStatutorySickPayChanged();
                }
            }
        }
        partial void OnStartingCumulativeStatutorySickPayChanging(decimal value);
        partial void OnStartingCumulativeStatutorySickPayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal StartingCumulativeStatutoryMaternityPay
        {
            get
            {
                return _StartingCumulativeStatutoryMaternityPay;
            }
            set
            {
                if (_StartingCumulativeStatutoryMaternityPay != value)
                {
                    OnStartingCumulativeStatutoryMaternityPayChanging(value);
                    ReportPropertyChanging("StartingCumulativeStatutoryMaternityPay");
                    // Each starting cumulative total is a separate non-nullable column. Setting
                    // one never resets or adjusts the others.
                    _StartingCumulativeStatutoryMaternityPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeStatutoryMaternityPay");
                    OnStartingCumulativeStatutoryMaternityPayChanged();
                }
            }
        }
        partial void OnStartingCumulativeStatutoryMaternityPayChanging(decimal value);
        partial void OnStartingCumulativeStatutoryMaternityPayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal StartingCumulativeStatutoryPaternityPay
        {
            get
            {
                return _StartingCumulativeStatutoryPaternityPay;
            }
            set
            {
                if (_StartingCumulativeStatutoryPaternityPay != value)
                {
                    OnStartingCumulativeStatutoryPaternityPayChanging(value);
                    ReportPropertyChanging("StartingCumulativeStatutoryPaternityPay");
                    // Zero is a real value here, not an absent one. Because the column is
                    // non-nullable, "no opening amount" can only be written as 0m.
                    _StartingCumulativeStatutoryPaternityPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeStatutoryPaternityPay");
                    OnStartingCumulativeStatutoryPaternityPayChanged();
                }
            }
        }
        partial void OnStartingCumulativeStatutoryPaternityPayChanging(decimal value);
        partial void OnStartingCumulativeStatutoryPaternityPayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal StartingCumulativeStatutoryAdoptionPay
        {
            get
            {
                return _StartingCumulativeStatutoryAdoptionPay;
            }
            set
            {
                if (_StartingCumulativeStatutoryAdoptionPay != value)
                {
                    OnStartingCumulativeStatutoryAdoptionPayChanging(value);
                    ReportPropertyChanging("StartingCumulativeStatutoryAdoptionPay");
                    // This stores the amount and notifies through the same Changing, store,
                    // Changed sequence as the other cumulative totals, with no hook body acting on
                    // it.
                    _StartingCumulativeStatutoryAdoptionPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeStatutoryAdoptionPay");
                    OnStartingCumulativeStatutoryAdoptionPayChanged();
                }
            }
        }
        partial void OnStartingCumulativeStatutoryAdoptionPayChanging(decimal value);
        partial void OnStartingCumulativeStatutoryAdoptionPayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal StartingCumulativeStatutorySharedParentalPay
        {
            get
            {
                return _StartingCumulativeStatutorySharedParentalPay;
            }
            set
            {
                if (_StartingCumulativeStatutorySharedParentalPay != value)
                {
                    OnStartingCumulativeStatutorySharedParentalPayChanging(value);
                    ReportPropertyChanging("StartingCumulativeStatutorySharedParentalPay");
                    // This is the last of the starting cumulative totals. Like the others, it can
                    // be given a Changing or Changed body in another part of the class without
                    // editing this setter.
                    _StartingCumulativeStatutorySharedParentalPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingCumulativeStatutorySharedParentalPay");
                    OnStartingCumulativeStatutorySharedParentalPayChanged();
                }
            }
        }
        partial void OnStartingCumulativeStatutorySharedParentalPayChanging(decimal value);
        partial void OnStartingCumulativeStatutorySharedParentalPayChanged();

    #endregion
    }

    #endregion

}
