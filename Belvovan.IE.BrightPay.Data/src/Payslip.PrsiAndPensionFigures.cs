/*
 * Holds the payslip's PRSI, ASC, pension, CWPS, NECI, LPT, pay, cost and pre-cumulative benefit
 * figures as non-nullable Entity Framework scalar properties that are also data-contract members.
 * Every setter below follows one path: it returns early when the new value equals the stored one,
 * calls a partial Changing hook with the proposed value, reports the coming change to Entity
 * Framework, stores the value through StructuralObject.SetValidValue, reports the completed
 * change, and finally calls a partial Changed hook. None of the figures is computed from another
 * here, so callers must assign each one. The InsurableWeeks and Pay Changed hooks have bodies that
 * raise extra notifications for dependent properties while the entity is attached.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    public partial class Payslip : EntityObject, Belvovan.IE.Workings.IPayslip, Belvovan.IE.Workings.IPayslipOrEmployee, IPayslipOrEmployee, IEntityWithContext, IEntityWithDepartmentAssociations, IEntity, IEntityWithHourlyRate, IEntityWithDailyRate, IReportRecordSource, IOnSaving, IHasCollectionTracking, Belvovan.BrightPay.Cloud.Data.ICloudPayslip, INotifyPropertyChanging, INotifyPropertyChanged, IBankPayment
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal SumOfBeforeEmployeePrsiDeductions
        {
            // The getter returns the backing field with no calculation or side effect, so reading
            // it is cheap, and this sum changes only when something assigns it.
            get
            {
                return _SumOfBeforeEmployeePrsiDeductions;
            }
            set
            {
                // An assignment equal to the stored value ends here, so no notification fires and
                // Entity Framework does not mark the property modified. Decimal equality ignores
                // scale: with 10.50 stored, assigning 10.5 compares equal, nothing happens, and
                // the stored value keeps its two decimal places.
                if (_SumOfBeforeEmployeePrsiDeductions != value)
                {
                    // The partial hook receives the proposed value before anything is reported or
                    // stored, while the getter still returns the old one. Without a body the call
                    // does nothing, and a body that throws leaves the property unchanged and
                    // unreported.
                    OnSumOfBeforeEmployeePrsiDeductionsChanging(value);
                    // This must come before the store so Entity Framework can capture the original
                    // value. The string must match the mapped property name, because the change
                    // tracker looks the member up by it, and a ReportPropertyChanged call with no
                    // matching earlier call is rejected.
                    ReportPropertyChanging("SumOfBeforeEmployeePrsiDeductions");
                    // SetValidValue guards against null for reference types, but the decimal
                    // overload hands the value back as given, so no rounding, sign or range check
                    // happens here.
                    _SumOfBeforeEmployeePrsiDeductions = StructuralObject.SetValidValue(value);
                    // Completes the pair begun above: the change tracker records the property as
                    // modified and PropertyChanged is raised, so bindings and the next save see
                    // the new value.
                    ReportPropertyChanged("SumOfBeforeEmployeePrsiDeductions");
                    // Runs last, after the value is stored and both notifications are out, so a
                    // body that throws here cannot undo the change already made.
                    OnSumOfBeforeEmployeePrsiDeductionsChanged();
                }
            }
        }
        /// <summary>
        /// When a partial method has no implementing body, its calls are dropped entirely,
        /// including evaluation of the argument, so the call in the setter costs nothing.
        /// </summary>
        partial void OnSumOfBeforeEmployeePrsiDeductionsChanging(global::System.Decimal value);
        partial void OnSumOfBeforeEmployeePrsiDeductionsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployeePrsiablePay
        {
            // Holds whatever was last assigned. Nothing here derives it from
            // SumOfBeforeEmployeePrsiDeductions or any other figure, so keeping the PRSI figures
            // consistent is the job of the code that assigns them.
            get
            {
                return _EmployeePrsiablePay;
            }
            set
            {
                // Same guard as above: assigning 300.00 when 300 is stored compares equal and
                // raises nothing.
                if (_EmployeePrsiablePay != value)
                {
                    OnEmployeePrsiablePayChanging(value);
                    ReportPropertyChanging("EmployeePrsiablePay");
                    // From this line on the getter returns the new value, while listeners reached
                    // through ReportPropertyChanging just before still read the old one.
                    _EmployeePrsiablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeePrsiablePay");
                    OnEmployeePrsiablePayChanged();
                }
            }
        }
        /// <summary>
        /// Because the hook runs before the store, a body could compare the getter's current value
        /// with this parameter; for example, 250 stored against 275 proposed gives a rise of 25.
        /// </summary>
        partial void OnEmployeePrsiablePayChanging(global::System.Decimal value);
        partial void OnEmployeePrsiablePayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployeePrsi
        {
            // Data-contract serialization also reads this value through the getter, because of the
            // DataMember attribute on the property.
            get
            {
                return _EmployeePrsi;
            }
            set
            {
                // Traced for a change from 0 to 12.40: the guard passes,
                // OnEmployeePrsiChanging(12.40) runs, the change is reported, the field becomes
                // 12.40, the completion is reported, and OnEmployeePrsiChanged runs, in that
                // order.
                if (_EmployeePrsi != value)
                {
                    OnEmployeePrsiChanging(value);
                    ReportPropertyChanging("EmployeePrsi");
                    _EmployeePrsi = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeePrsi");
                    // A change to EmployeePrsi raises notifications only for itself; no related
                    // employer or pay figure is notified by this setter.
                    OnEmployeePrsiChanged();
                }
            }
        }
        partial void OnEmployeePrsiChanging(global::System.Decimal value);
        partial void OnEmployeePrsiChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal SumOfEmployerPrsiableAdditions
        {
            // No figure is cached or recomputed on read, so two reads with no assignment between
            // them return the same value.
            get
            {
                return _SumOfEmployerPrsiableAdditions;
            }
            set
            {
                // Negative and zero values pass the guard like any other, because the setter
                // checks only for equality with the stored value.
                if (_SumOfEmployerPrsiableAdditions != value)
                {
                    OnSumOfEmployerPrsiableAdditionsChanging(value);
                    // The name is a literal string, so renaming the property without also renaming
                    // this string and its ReportPropertyChanged partner breaks the pairing with
                    // the mapped member.
                    ReportPropertyChanging("SumOfEmployerPrsiableAdditions");
                    _SumOfEmployerPrsiableAdditions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfEmployerPrsiableAdditions");
                    OnSumOfEmployerPrsiableAdditionsChanged();
                }
            }
        }
        partial void OnSumOfEmployerPrsiableAdditionsChanging(global::System.Decimal value);
        partial void OnSumOfEmployerPrsiableAdditionsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal SumOfBeforeEmployerPrsiDeductions
        {
            // Stored independently of SumOfBeforeEmployeePrsiDeductions, so assigning one never
            // changes the other.
            get
            {
                return _SumOfBeforeEmployerPrsiDeductions;
            }
            set
            {
                // A difference as small as 0.01 counts as a change, because the comparison uses
                // the exact decimal value, not a rounded one.
                if (_SumOfBeforeEmployerPrsiDeductions != value)
                {
                    OnSumOfBeforeEmployerPrsiDeductionsChanging(value);
                    ReportPropertyChanging("SumOfBeforeEmployerPrsiDeductions");
                    _SumOfBeforeEmployerPrsiDeductions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfBeforeEmployerPrsiDeductions");
                    OnSumOfBeforeEmployerPrsiDeductionsChanged();
                }
            }
        }
        /// <summary>
        /// Called with the proposed value. A body that wants to reject the value must throw,
        /// because the setter offers no other way to cancel.
        /// </summary>
        partial void OnSumOfBeforeEmployerPrsiDeductionsChanging(global::System.Decimal value);
        partial void OnSumOfBeforeEmployerPrsiDeductionsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployerPrsiablePay
        {
            // Kept separate from EmployeePrsiablePay, so employee and employer PRSI-able pay can
            // hold different amounts on the same payslip.
            get
            {
                return _EmployerPrsiablePay;
            }
            set
            {
                // When data-contract deserialization assigns through this setter, the guard
                // compares against the value the new object already holds, and only a differing
                // value produces notifications.
                if (_EmployerPrsiablePay != value)
                {
                    OnEmployerPrsiablePayChanging(value);
                    ReportPropertyChanging("EmployerPrsiablePay");
                    _EmployerPrsiablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerPrsiablePay");
                    // Reached only after the value has actually changed, never for an equal
                    // assignment.
                    OnEmployerPrsiablePayChanged();
                }
            }
        }
        partial void OnEmployerPrsiablePayChanging(global::System.Decimal value);
        partial void OnEmployerPrsiablePayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployerPrsi
        {
            get
            {
                return _EmployerPrsi;
            }
            set
            {
                // Assigning an unchanged EmployerPrsi again, such as 40.00 over a stored 40, never
                // reaches ReportPropertyChanging, so the property stays unmodified in the change
                // tracker.
                if (_EmployerPrsi != value)
                {
                    OnEmployerPrsiChanging(value);
                    ReportPropertyChanging("EmployerPrsi");
                    _EmployerPrsi = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerPrsi");
                    OnEmployerPrsiChanged();
                }
            }
        }
        /// <summary>
        /// Like the other Changing hooks, its parameter is the same decimal the setter received,
        /// and it is passed before SetValidValue.
        /// </summary>
        partial void OnEmployerPrsiChanging(global::System.Decimal value);
        partial void OnEmployerPrsiChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 InsurableWeeks
        {
            // An Int32 rather than a decimal, so the equality guard is a plain integer comparison
            // with no scale to consider.
            get
            {
                return _InsurableWeeks;
            }
            set
            {
                // Traced from 4 to 5: the guard passes, both change reports fire for
                // InsurableWeeks, and then OnInsurableWeeksChanged adds the notification for
                // EmployeePrsiSubclassDisplayName.
                if (_InsurableWeeks != value)
                {
                    OnInsurableWeeksChanging(value);
                    ReportPropertyChanging("InsurableWeeks");
                    // The Int32 overload of SetValidValue returns its argument, so a negative
                    // count would be stored as given.
                    _InsurableWeeks = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("InsurableWeeks");
                    // Reaches the implemented hook below only after PropertyChanged has been
                    // raised for InsurableWeeks itself, so listeners see the week count change
                    // before the dependent one.
                    OnInsurableWeeksChanged();
                }
            }
        }
        partial void OnInsurableWeeksChanging(global::System.Int32 value);
        /// <summary>
        /// This is the defining declaration; the implementing declaration with the body follows
        /// directly.
        /// </summary>
        partial void OnInsurableWeeksChanged();
        /// <summary>
        /// Makes anything bound to EmployeePrsiSubclassDisplayName read it again whenever the
        /// insurable week count changes.
        /// </summary>
        partial void OnInsurableWeeksChanged()
        {
            // On a detached entity the extra notification is skipped. The setter's own
            // notifications for InsurableWeeks were already raised and do not depend on this
            // check.
            if (this.EntityState == System.Data.Entity.EntityState.Detached)
            {
                return;
            }
            // OnPropertyChanged raises PropertyChanged without reporting a tracked change, so it
            // needs no matching Changing call and marks nothing as modified.
            OnPropertyChanged("EmployeePrsiSubclassDisplayName");
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 AdditionalInsurableWeeks
        {
            // Separate from InsurableWeeks; here neither count is derived from the other or
            // limited by it.
            get
            {
                return _AdditionalInsurableWeeks;
            }
            set
            {
                // Same integer guard: assigning 0 when 0 is stored does nothing.
                if (_AdditionalInsurableWeeks != value)
                {
                    OnAdditionalInsurableWeeksChanging(value);
                    ReportPropertyChanging("AdditionalInsurableWeeks");
                    _AdditionalInsurableWeeks = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdditionalInsurableWeeks");
                    // This calls its own hook, not OnInsurableWeeksChanged, so a change here does
                    // not raise the EmployeePrsiSubclassDisplayName notification through that
                    // method.
                    OnAdditionalInsurableWeeksChanged();
                }
            }
        }
        partial void OnAdditionalInsurableWeeksChanging(global::System.Int32 value);
        partial void OnAdditionalInsurableWeeksChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal SumOfAscableAdditions
        {
            // The ASC figures follow the same layout as the PRSI ones: additions,
            // before-deductions, the resulting pay and the charge. Nothing here links them
            // arithmetically.
            get
            {
                return _SumOfAscableAdditions;
            }
            set
            {
                // Equal values are ignored. Any other decimal, including one that only shifts the
                // scale's last digit such as 5.10 to 5.11, is reported as a change.
                if (_SumOfAscableAdditions != value)
                {
                    OnSumOfAscableAdditionsChanging(value);
                    ReportPropertyChanging("SumOfAscableAdditions");
                    _SumOfAscableAdditions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfAscableAdditions");
                    OnSumOfAscableAdditionsChanged();
                }
            }
        }
        /// <summary>
        /// Runs before ReportPropertyChanging, so this hook can still see SumOfAscableAdditions at
        /// its old value.
        /// </summary>
        partial void OnSumOfAscableAdditionsChanging(global::System.Decimal value);
        partial void OnSumOfAscableAdditionsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal SumOfBeforeAscDeductions
        {
            get
            {
                return _SumOfBeforeAscDeductions;
            }
            set
            {
                // Assigning 0 over a stored 0 is ignored, while assigning 0 over a stored 15 is
                // reported as a change to 0.
                if (_SumOfBeforeAscDeductions != value)
                {
                    OnSumOfBeforeAscDeductionsChanging(value);
                    ReportPropertyChanging("SumOfBeforeAscDeductions");
                    _SumOfBeforeAscDeductions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfBeforeAscDeductions");
                    // Whether or not this hook has a body, the change has already been reported by
                    // the call above.
                    OnSumOfBeforeAscDeductionsChanged();
                }
            }
        }
        partial void OnSumOfBeforeAscDeductionsChanging(global::System.Decimal value);
        partial void OnSumOfBeforeAscDeductionsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal AscablePay
        {
            // Returned as stored. It is not recalculated from SumOfAscableAdditions or
            // SumOfBeforeAscDeductions when those change.
            get
            {
                return _AscablePay;
            }
            set
            {
                // The guard uses the decimal inequality operator, so 120.0 and 120.00 are the same
                // value here and trigger nothing.
                if (_AscablePay != value)
                {
                    OnAscablePayChanging(value);
                    ReportPropertyChanging("AscablePay");
                    _AscablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AscablePay");
                    OnAscablePayChanged();
                }
            }
        }
        /// <summary>
        /// Receives the new AscablePay before the field is written, so the old amount is still
        /// available through the getter.
        /// </summary>
        partial void OnAscablePayChanging(global::System.Decimal value);
        partial void OnAscablePayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal Asc
        {
            get
            {
                return _Asc;
            }
            set
            {
                // Assigning the same charge twice, first 8.00 and then 8, produces at most one set
                // of notifications: the second assignment compares equal to what the first stored.
                if (_Asc != value)
                {
                    OnAscChanging(value);
                    ReportPropertyChanging("Asc");
                    _Asc = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Asc");
                    // Entity Framework has already recorded Asc as modified by the time this hook
                    // runs.
                    OnAscChanged();
                }
            }
        }
        partial void OnAscChanging(global::System.Decimal value);
        partial void OnAscChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal SumOfPensionableAdditions
        {
            // The three pension inputs, additions, before-deductions and pensionable pay, are
            // stored as separate columns; none is derived from the others on read.
            get
            {
                return _SumOfPensionableAdditions;
            }
            set
            {
                // Only a differing value passes this point, so listening code sees exactly one
                // Changing and one Changed report for each real change.
                if (_SumOfPensionableAdditions != value)
                {
                    OnSumOfPensionableAdditionsChanging(value);
                    ReportPropertyChanging("SumOfPensionableAdditions");
                    _SumOfPensionableAdditions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfPensionableAdditions");
                    OnSumOfPensionableAdditionsChanged();
                }
            }
        }
        partial void OnSumOfPensionableAdditionsChanging(global::System.Decimal value);
        partial void OnSumOfPensionableAdditionsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal SumOfBeforePensionDeductions
        {
            get
            {
                return _SumOfBeforePensionDeductions;
            }
            set
            {
                // A change from 50 to 0 is a real change and is reported; the setter has no notion
                // of an empty or cleared figure beyond the value 0.
                if (_SumOfBeforePensionDeductions != value)
                {
                    OnSumOfBeforePensionDeductionsChanging(value);
                    ReportPropertyChanging("SumOfBeforePensionDeductions");
                    _SumOfBeforePensionDeductions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfBeforePensionDeductions");
                    OnSumOfBeforePensionDeductionsChanged();
                }
            }
        }
        partial void OnSumOfBeforePensionDeductionsChanging(global::System.Decimal value);
        partial void OnSumOfBeforePensionDeductionsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal PensionablePay
        {
            // Holds the pensionable pay as assigned, independently of EmployeePrsiablePay and
            // AscablePay.
            get
            {
                return _PensionablePay;
            }
            set
            {
                // The inequality test also keeps a caller that reassigns every figure after a
                // recalculation from marking the unchanged ones modified.
                if (_PensionablePay != value)
                {
                    OnPensionablePayChanging(value);
                    ReportPropertyChanging("PensionablePay");
                    _PensionablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PensionablePay");
                    OnPensionablePayChanged();
                }
            }
        }
        partial void OnPensionablePayChanging(global::System.Decimal value);
        partial void OnPensionablePayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployeePension
        {
            // EmployeePension and EmployeeAdditionalVoluntaryPension are distinct properties with
            // their own notifications, so a change to one does not notify the other.
            get
            {
                return _EmployeePension;
            }
            set
            {
                // From 0 to 45.00: the guard passes and the full sequence of hook, report, store,
                // report and hook runs once.
                if (_EmployeePension != value)
                {
                    OnEmployeePensionChanging(value);
                    ReportPropertyChanging("EmployeePension");
                    _EmployeePension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeePension");
                    OnEmployeePensionChanged();
                }
            }
        }
        partial void OnEmployeePensionChanging(global::System.Decimal value);
        partial void OnEmployeePensionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployeeAdditionalVoluntaryPension
        {
            // Stored separately from EmployeePension; any total of the two is left to the code
            // that reads them.
            get
            {
                return _EmployeeAdditionalVoluntaryPension;
            }
            set
            {
                // As with the other decimals, a change of scale alone, such as 10 to 10.00, is
                // treated as no change.
                if (_EmployeeAdditionalVoluntaryPension != value)
                {
                    OnEmployeeAdditionalVoluntaryPensionChanging(value);
                    ReportPropertyChanging("EmployeeAdditionalVoluntaryPension");
                    _EmployeeAdditionalVoluntaryPension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeAdditionalVoluntaryPension");
                    OnEmployeeAdditionalVoluntaryPensionChanged();
                }
            }
        }
        partial void OnEmployeeAdditionalVoluntaryPensionChanging(global::System.Decimal value);
        partial void OnEmployeeAdditionalVoluntaryPensionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployerPension
        {
            // The employer's pension contribution, separate from both employee pension figures and
            // from CostToEmployer.
            get
            {
                return _EmployerPension;
            }
            set
            {
                // If the Changing hook throws, none of the later steps run, and both the stored
                // value and the change tracker's state stay as they were.
                if (_EmployerPension != value)
                {
                    OnEmployerPensionChanging(value);
                    ReportPropertyChanging("EmployerPension");
                    _EmployerPension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerPension");
                    OnEmployerPensionChanged();
                }
            }
        }
        partial void OnEmployerPensionChanging(global::System.Decimal value);
        partial void OnEmployerPensionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployeeCwps
        {
            // The employee and employer CWPS figures are kept in two separate properties with
            // identical setter behaviour.
            get
            {
                return _EmployeeCwps;
            }
            set
            {
                // An equal assignment returns here before any hook, so OnEmployeeCwpsChanging sees
                // only real changes.
                if (_EmployeeCwps != value)
                {
                    OnEmployeeCwpsChanging(value);
                    ReportPropertyChanging("EmployeeCwps");
                    _EmployeeCwps = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeCwps");
                    OnEmployeeCwpsChanged();
                }
            }
        }
        partial void OnEmployeeCwpsChanging(global::System.Decimal value);
        partial void OnEmployeeCwpsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployerCwps
        {
            // Reading this value never triggers any notification; notifications come only from the
            // setter.
            get
            {
                return _EmployerCwps;
            }
            set
            {
                // Works like the EmployeeCwps guard but on its own backing field; the two never
                // affect each other.
                if (_EmployerCwps != value)
                {
                    OnEmployerCwpsChanging(value);
                    ReportPropertyChanging("EmployerCwps");
                    _EmployerCwps = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerCwps");
                    OnEmployerCwpsChanged();
                }
            }
        }
        partial void OnEmployerCwpsChanging(global::System.Decimal value);
        partial void OnEmployerCwpsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployeeNeci
        {
            // EmployeeNeci and EmployerNeci follow the same split as the PRSI and CWPS pairs.
            get
            {
                return _EmployeeNeci;
            }
            set
            {
                // For example, 0 stored and 3.25 assigned passes the guard; 3.25 assigned again
                // afterwards does not.
                if (_EmployeeNeci != value)
                {
                    OnEmployeeNeciChanging(value);
                    ReportPropertyChanging("EmployeeNeci");
                    _EmployeeNeci = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeNeci");
                    OnEmployeeNeciChanged();
                }
            }
        }
        partial void OnEmployeeNeciChanging(global::System.Decimal value);
        partial void OnEmployeeNeciChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal EmployerNeci
        {
            // Stored independently of EmployeeNeci.
            get
            {
                return _EmployerNeci;
            }
            set
            {
                // Only the exact decimal value is compared, so no tolerance is applied between the
                // stored amount and the assigned one.
                if (_EmployerNeci != value)
                {
                    OnEmployerNeciChanging(value);
                    ReportPropertyChanging("EmployerNeci");
                    _EmployerNeci = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerNeci");
                    OnEmployerNeciChanged();
                }
            }
        }
        partial void OnEmployerNeciChanging(global::System.Decimal value);
        partial void OnEmployerNeciChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal NetPay
        {
            // Not computed from Pay and the deductions on read. It holds the last assigned amount,
            // so it can disagree with them until a caller updates it.
            get
            {
                return _NetPay;
            }
            set
            {
                // The guard stops equal reassignments, so setting NetPay again after a
                // recalculation that gives the same figure leaves the entity unmodified for this
                // property.
                if (_NetPay != value)
                {
                    OnNetPayChanging(value);
                    ReportPropertyChanging("NetPay");
                    _NetPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NetPay");
                    OnNetPayChanged();
                }
            }
        }
        partial void OnNetPayChanging(global::System.Decimal value);
        partial void OnNetPayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal Lpt
        {
            // LPT is stored as a plain decimal like the other deductions, with no link here to
            // NetPay.
            get
            {
                return _Lpt;
            }
            set
            {
                // A change from 12.00 to 12.01 passes; a change from 12.00 to 12 does not.
                if (_Lpt != value)
                {
                    OnLptChanging(value);
                    ReportPropertyChanging("Lpt");
                    _Lpt = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Lpt");
                    OnLptChanged();
                }
            }
        }
        partial void OnLptChanging(global::System.Decimal value);
        partial void OnLptChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal SumOfNonLiableAdditions
        {
            // Additions outside the liability figures are summed elsewhere and only stored here.
            get
            {
                return _SumOfNonLiableAdditions;
            }
            set
            {
                // Zero, negative and positive sums are all accepted; only an equal value is
                // skipped.
                if (_SumOfNonLiableAdditions != value)
                {
                    OnSumOfNonLiableAdditionsChanging(value);
                    ReportPropertyChanging("SumOfNonLiableAdditions");
                    _SumOfNonLiableAdditions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfNonLiableAdditions");
                    OnSumOfNonLiableAdditionsChanged();
                }
            }
        }
        partial void OnSumOfNonLiableAdditionsChanging(global::System.Decimal value);
        partial void OnSumOfNonLiableAdditionsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal SumOfAfterLiabilityDeductions
        {
            // Holds the after-liability deduction sum as assigned; NetPay is not adjusted when
            // this changes.
            get
            {
                return _SumOfAfterLiabilityDeductions;
            }
            set
            {
                // The hook, report, store, report and hook sequence runs only when the sum
                // actually differs.
                if (_SumOfAfterLiabilityDeductions != value)
                {
                    OnSumOfAfterLiabilityDeductionsChanging(value);
                    ReportPropertyChanging("SumOfAfterLiabilityDeductions");
                    _SumOfAfterLiabilityDeductions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfAfterLiabilityDeductions");
                    OnSumOfAfterLiabilityDeductionsChanged();
                }
            }
        }
        partial void OnSumOfAfterLiabilityDeductionsChanging(global::System.Decimal value);
        partial void OnSumOfAfterLiabilityDeductionsChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal Pay
        {
            // Changing Pay also notifies PayIncludingPrePay through OnPayChanged below, but not
            // NetPay, CostToEmployer or any other figure.
            get
            {
                return _Pay;
            }
            set
            {
                // Traced from 2000 to 2100: the guard passes, Pay's own Changing and Changed
                // reports fire, and then OnPayChanged raises the notification for
                // PayIncludingPrePay.
                if (_Pay != value)
                {
                    OnPayChanging(value);
                    ReportPropertyChanging("Pay");
                    _Pay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Pay");
                    // Reaches the implemented hook only after Pay's own PropertyChanged, so
                    // listeners see Pay change before PayIncludingPrePay.
                    OnPayChanged();
                }
            }
        }
        partial void OnPayChanging(global::System.Decimal value);
        partial void OnPayChanged();
        /// <summary>
        /// Makes anything bound to PayIncludingPrePay read it again whenever Pay changes, because
        /// that property depends on Pay.
        /// </summary>
        partial void OnPayChanged()
        {
            // Detached entities skip the extra notification; Pay's own change reports from the
            // setter have already happened either way.
            if (this.EntityState == System.Data.Entity.EntityState.Detached)
            {
                return;
            }
            // Raises only PropertyChanged for the dependent name, with no tracked change and no
            // matching Changing call.
            OnPropertyChanged("PayIncludingPrePay");
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal CostToEmployer
        {
            // Stored as assigned. It is not recomputed when Pay, EmployerPrsi, EmployerPension or
            // the other employer figures change.
            get
            {
                return _CostToEmployer;
            }
            set
            {
                // An unchanged cost, such as 2450.00 assigned over 2450, is skipped without
                // notifications.
                if (_CostToEmployer != value)
                {
                    OnCostToEmployerChanging(value);
                    ReportPropertyChanging("CostToEmployer");
                    _CostToEmployer = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CostToEmployer");
                    OnCostToEmployerChanged();
                }
            }
        }
        partial void OnCostToEmployerChanging(global::System.Decimal value);
        partial void OnCostToEmployerChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal PreCumulativeMaternityBenefit
        {
            // The pre-cumulative benefit figures come in pairs, a benefit and its TopUp, for
            // maternity, paternity, adoption and parents. Each is a separate column with its own
            // setter.
            get
            {
                return _PreCumulativeMaternityBenefit;
            }
            set
            {
                // Setting the maternity benefit never touches PreCumulativeMaternityBenefitTopUp;
                // each half of the pair is guarded and reported on its own.
                if (_PreCumulativeMaternityBenefit != value)
                {
                    OnPreCumulativeMaternityBenefitChanging(value);
                    ReportPropertyChanging("PreCumulativeMaternityBenefit");
                    _PreCumulativeMaternityBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreCumulativeMaternityBenefit");
                    OnPreCumulativeMaternityBenefitChanged();
                }
            }
        }
        partial void OnPreCumulativeMaternityBenefitChanging(global::System.Decimal value);
        partial void OnPreCumulativeMaternityBenefitChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal PreCumulativeMaternityBenefitTopUp
        {
            // Independent of PreCumulativeMaternityBenefit; no sum of the pair is stored here.
            get
            {
                return _PreCumulativeMaternityBenefitTopUp;
            }
            set
            {
                // For example, 0 stored and 150 assigned is reported once; assigning 150.00
                // afterwards is ignored.
                if (_PreCumulativeMaternityBenefitTopUp != value)
                {
                    OnPreCumulativeMaternityBenefitTopUpChanging(value);
                    ReportPropertyChanging("PreCumulativeMaternityBenefitTopUp");
                    _PreCumulativeMaternityBenefitTopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreCumulativeMaternityBenefitTopUp");
                    OnPreCumulativeMaternityBenefitTopUpChanged();
                }
            }
        }
        partial void OnPreCumulativeMaternityBenefitTopUpChanging(global::System.Decimal value);
        partial void OnPreCumulativeMaternityBenefitTopUpChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal PreCumulativePaternityBenefit
        {
            // Holds the paternity benefit as assigned, separate from the maternity and adoption
            // figures.
            get
            {
                return _PreCumulativePaternityBenefit;
            }
            set
            {
                // The guard compares exact decimal values, so a change of 0.01 is reported.
                if (_PreCumulativePaternityBenefit != value)
                {
                    OnPreCumulativePaternityBenefitChanging(value);
                    ReportPropertyChanging("PreCumulativePaternityBenefit");
                    _PreCumulativePaternityBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreCumulativePaternityBenefit");
                    OnPreCumulativePaternityBenefitChanged();
                }
            }
        }
        partial void OnPreCumulativePaternityBenefitChanging(global::System.Decimal value);
        partial void OnPreCumulativePaternityBenefitChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal PreCumulativePaternityBenefitTopUp
        {
            // Separate from PreCumulativePaternityBenefit, so changing one raises no notification
            // for the other.
            get
            {
                return _PreCumulativePaternityBenefitTopUp;
            }
            set
            {
                // Like every setter here, reassigning the stored value returns at once with no
                // hook call.
                if (_PreCumulativePaternityBenefitTopUp != value)
                {
                    OnPreCumulativePaternityBenefitTopUpChanging(value);
                    ReportPropertyChanging("PreCumulativePaternityBenefitTopUp");
                    _PreCumulativePaternityBenefitTopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreCumulativePaternityBenefitTopUp");
                    OnPreCumulativePaternityBenefitTopUpChanged();
                }
            }
        }
        partial void OnPreCumulativePaternityBenefitTopUpChanging(global::System.Decimal value);
        partial void OnPreCumulativePaternityBenefitTopUpChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal PreCumulativeAdoptionBenefit
        {
            // The adoption benefit follows the same pattern as the maternity and paternity ones.
            get
            {
                return _PreCumulativeAdoptionBenefit;
            }
            set
            {
                // From 0 to 200: the Changing hook receives 200 while the getter still returns 0,
                // and then the value is reported, stored and reported again.
                if (_PreCumulativeAdoptionBenefit != value)
                {
                    OnPreCumulativeAdoptionBenefitChanging(value);
                    ReportPropertyChanging("PreCumulativeAdoptionBenefit");
                    _PreCumulativeAdoptionBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreCumulativeAdoptionBenefit");
                    OnPreCumulativeAdoptionBenefitChanged();
                }
            }
        }
        partial void OnPreCumulativeAdoptionBenefitChanging(global::System.Decimal value);
        partial void OnPreCumulativeAdoptionBenefitChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal PreCumulativeAdoptionBenefitTopUp
        {
            // Kept apart from PreCumulativeAdoptionBenefit, with its own notifications.
            get
            {
                return _PreCumulativeAdoptionBenefitTopUp;
            }
            set
            {
                // Negative values are stored as given, because the only check in this setter is
                // for equality.
                if (_PreCumulativeAdoptionBenefitTopUp != value)
                {
                    OnPreCumulativeAdoptionBenefitTopUpChanging(value);
                    ReportPropertyChanging("PreCumulativeAdoptionBenefitTopUp");
                    _PreCumulativeAdoptionBenefitTopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreCumulativeAdoptionBenefitTopUp");
                    OnPreCumulativeAdoptionBenefitTopUpChanged();
                }
            }
        }
        partial void OnPreCumulativeAdoptionBenefitTopUpChanging(global::System.Decimal value);
        partial void OnPreCumulativeAdoptionBenefitTopUpChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal PreCumulativeParentsBenefit
        {
            // The parents benefit figure has the same setter behaviour as the other pre-cumulative
            // benefits.
            get
            {
                return _PreCumulativeParentsBenefit;
            }
            set
            {
                // 75.50 over a stored 75.5 compares equal, so the stored scale is kept and nothing
                // is reported.
                if (_PreCumulativeParentsBenefit != value)
                {
                    OnPreCumulativeParentsBenefitChanging(value);
                    ReportPropertyChanging("PreCumulativeParentsBenefit");
                    _PreCumulativeParentsBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreCumulativeParentsBenefit");
                    OnPreCumulativeParentsBenefitChanged();
                }
            }
        }
        partial void OnPreCumulativeParentsBenefitChanging(global::System.Decimal value);
        partial void OnPreCumulativeParentsBenefitChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal PreCumulativeParentsBenefitTopUp
        {
            // The TopUp for the parents benefit is stored and reported independently of the
            // benefit itself.
            get
            {
                return _PreCumulativeParentsBenefitTopUp;
            }
            set
            {
                // Once this guard passes, the notification sequence runs in full. A Changing hook
                // that throws stops it before anything is reported.
                if (_PreCumulativeParentsBenefitTopUp != value)
                {
                    OnPreCumulativeParentsBenefitTopUpChanging(value);
                    ReportPropertyChanging("PreCumulativeParentsBenefitTopUp");
                    _PreCumulativeParentsBenefitTopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreCumulativeParentsBenefitTopUp");
                    OnPreCumulativeParentsBenefitTopUpChanged();
                }
            }
        }
        /// <summary>
        /// Receives the proposed TopUp before the store, so a body can compare it with the current
        /// value that the getter still returns.
        /// </summary>
        partial void OnPreCumulativeParentsBenefitTopUpChanging(global::System.Decimal value);
        partial void OnPreCumulativeParentsBenefitTopUpChanged();

        #endregion
    
    }
}
