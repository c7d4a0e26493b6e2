/*
 * Holds an employer's payslip layout choices as Entity Framework scalar properties: payment and
 * addition/deduction captions, and flags for which items a payslip shows. Every setter follows the
 * same sequence: compare with the stored value, announce the change, store the validated value,
 * then announce completion, so the change tracker and any PropertyChanged listeners see every real
 * edit. Six of the flags form three pairs: period, tax week and tax month. While the entity is
 * attached to a context, switching on a flag in one pair switches off both flags of the other two
 * pairs. This leaves at most one pair with any flag set.
 */
namespace Belvovan.IE.BrightPay.Data {
    using Newtonsoft.Json;
    using System;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Belvovan.BrightPay.Cloud.Data;
    using Belvovan.Utilities;
    
    
    public partial class Employer : EntityObject, IEmployerIE, IEmployer, INotifyPropertyChanging, INotifyPropertyChanged, IEntity, IOnSaving, IOnReverting, IClientDetails, IWithAttributes {

        /// <summary>
        /// Marked non-nullable in the model and serialized as a data member. A Boolean can never be
        /// null, so the flag always has a value to store.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean CloudIsLinkReminderDisabled {
            get {
                return _CloudIsLinkReminderDisabled;
            }
            set {
                // Assigning the value already held does nothing, so no change notification is
                // raised and the entity is not marked modified by a no-op write.
                if ((_CloudIsLinkReminderDisabled != value)) {
                    // The changing notice must come before the field is written and the changed
                    // notice after it, so the tracker can record the value as it was before the
                    // edit.
                    this.ReportPropertyChanging("CloudIsLinkReminderDisabled");
                    this._CloudIsLinkReminderDisabled = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("CloudIsLinkReminderDisabled");
                }
            }
        }

        /// <summary>
        /// Caption text for payslip lines. The model marks it non-nullable, so the empty string is
        /// the way to express no caption.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public String PeriodPaymentDescriptionOnPayslip {
            get {
                return _PeriodPaymentDescriptionOnPayslip;
            }
            set {
                // String inequality here compares contents, not references, so assigning an equal
                // copy of the current caption counts as no change.
                if ((_PeriodPaymentDescriptionOnPayslip != value)) {
                    this.ReportPropertyChanging("PeriodPaymentDescriptionOnPayslip");
                    // The false argument makes Entity Framework's SetValidValue reject null by
                    // throwing. A null assignment therefore fails after ReportPropertyChanging has
                    // run but before the field or the changed notice are touched.
                    this._PeriodPaymentDescriptionOnPayslip = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("PeriodPaymentDescriptionOnPayslip");
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the period caption: non-null text, a content-equality guard
        /// and change notices around the write.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public String DailyPaymentDescriptionOnPayslip {
            get {
                return _DailyPaymentDescriptionOnPayslip;
            }
            set {
                if ((_DailyPaymentDescriptionOnPayslip != value)) {
                    this.ReportPropertyChanging("DailyPaymentDescriptionOnPayslip");
                    this._DailyPaymentDescriptionOnPayslip = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("DailyPaymentDescriptionOnPayslip");
                }
            }
        }
        
        /// <summary>
        /// A non-nullable caption with the same validation; assigning null throws rather than
        /// clearing the value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public String HourlyPaymentDescriptionOnPayslip {
            get {
                return _HourlyPaymentDescriptionOnPayslip;
            }
            set {
                if ((_HourlyPaymentDescriptionOnPayslip != value)) {
                    this.ReportPropertyChanging("HourlyPaymentDescriptionOnPayslip");
                    this._HourlyPaymentDescriptionOnPayslip = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("HourlyPaymentDescriptionOnPayslip");
                }
            }
        }

        /// <summary>
        /// Same caption pattern. Only real content changes reach the tracker.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public String PiecePaymentDescriptionOnPayslip {
            get {
                return _PiecePaymentDescriptionOnPayslip;
            }
            set {
                if ((_PiecePaymentDescriptionOnPayslip != value)) {
                    this.ReportPropertyChanging("PiecePaymentDescriptionOnPayslip");
                    this._PiecePaymentDescriptionOnPayslip = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("PiecePaymentDescriptionOnPayslip");
                }
            }
        }

        /// <summary>
        /// Caption used for additions. Like the payment captions, it must be non-null and is only
        /// written when the text differs.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public String AdditionDescriptionOnPayslip {
            get {
                return _AdditionDescriptionOnPayslip;
            }
            set {
                if ((_AdditionDescriptionOnPayslip != value)) {
                    this.ReportPropertyChanging("AdditionDescriptionOnPayslip");
                    this._AdditionDescriptionOnPayslip = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("AdditionDescriptionOnPayslip");
                }
            }
        }

        /// <summary>
        /// Caption used for deductions, with the same non-null rule and change-notification order
        /// as the other captions.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public String DeductionDescriptionOnPayslip {
            get {
                return _DeductionDescriptionOnPayslip;
            }
            set {
                if ((_DeductionDescriptionOnPayslip != value)) {
                    this.ReportPropertyChanging("DeductionDescriptionOnPayslip");
                    this._DeductionDescriptionOnPayslip = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("DeductionDescriptionOnPayslip");
                }
            }
        }

        /// <summary>
        /// First flag of the period pair. Turning it on, when attached, clears the tax week and tax
        /// month flags but leaves PayslipIsPeriodNumberIncluded as it is, so both period flags may
        /// be on together.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsPeriodEndDateIncluded {
            get {
                return _PayslipIsPeriodEndDateIncluded;
            }
            set {
                if ((_PayslipIsPeriodEndDateIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsPeriodEndDateIncluded");
                    this._PayslipIsPeriodEndDateIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsPeriodEndDateIncluded");
                    // Runs after the changed notice, so listeners see this flag change before they
                    // see the notices for the flags it clears. The handler reads the property,
                    // which by now returns the new value.
                    this.OnPayslipIsPeriodEndDateIncludedChanged();
                }
            }
        }

        /// <summary>
        /// Enforces the exclusion from the period side. Each cleared flag runs its own setter and
        /// handler; those handlers see false and do nothing, so the cascade stops after one level.
        /// Example: with an attached entity where only TaxWeekNumber is true, setting this flag to
        /// true leaves PeriodEndDate true and TaxWeekNumber false. The three flags already false
        /// are skipped by their setters' equality checks.
        /// </summary>
        private void OnPayslipIsPeriodEndDateIncludedChanged() {
            // A detached entity is not tracked by a context, so combinations set before attaching,
            // such as during construction or deserialization, are kept exactly as given.
            if ((this.EntityState == EntityState.Detached)) {
                return;
            }
            // Only switching on has an effect. Switching the flag off changes no other flag, so
            // all three pairs can end up off.
            if ((this.PayslipIsPeriodEndDateIncluded == true)) {
                this.PayslipIsTaxWeekEndDateIncluded = false;
                this.PayslipIsTaxWeekNumberIncluded = false;
                this.PayslipIsTaxMonthEndDateIncluded = false;
                this.PayslipIsTaxMonthNumberIncluded = false;
            }
        }

        /// <summary>
        /// Second flag of the period pair, with the same exclusion rule as the period end date
        /// flag.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsPeriodNumberIncluded {
            get {
                return _PayslipIsPeriodNumberIncluded;
            }
            set {
                if ((_PayslipIsPeriodNumberIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsPeriodNumberIncluded");
                    this._PayslipIsPeriodNumberIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsPeriodNumberIncluded");
                    // The handler runs only when the value actually changed, because it sits
                    // inside the equality guard.
                    this.OnPayslipIsPeriodNumberIncludedChanged();
                }
            }
        }
        
        /// <summary>
        /// Clears the tax week and tax month flags when this flag becomes true on an attached
        /// entity. It leaves PayslipIsPeriodEndDateIncluded alone because that flag belongs to the
        /// same pair.
        /// </summary>
        private void OnPayslipIsPeriodNumberIncludedChanged() {
            if ((this.EntityState == EntityState.Detached)) {
                return;
            }
            // Setting the flag to false falls through with no side effects.
            if ((this.PayslipIsPeriodNumberIncluded == true)) {
                this.PayslipIsTaxWeekEndDateIncluded = false;
                this.PayslipIsTaxWeekNumberIncluded = false;
                this.PayslipIsTaxMonthEndDateIncluded = false;
                this.PayslipIsTaxMonthNumberIncluded = false;
            }
        }
        
        /// <summary>
        /// First flag of the tax week pair. Turning it on clears both period flags and both tax
        /// month flags while the entity is attached.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsTaxWeekEndDateIncluded {
            get {
                return _PayslipIsTaxWeekEndDateIncluded;
            }
            set {
                if ((_PayslipIsTaxWeekEndDateIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsTaxWeekEndDateIncluded");
                    this._PayslipIsTaxWeekEndDateIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsTaxWeekEndDateIncluded");
                    // The handler is called after the field is stored, so its check below sees the
                    // value just assigned.
                    this.OnPayslipIsTaxWeekEndDateIncludedChanged();
                }
            }
        }

        /// <summary>
        /// Mirrors the period handlers for the tax week pair. Each cleared flag's own handler sees
        /// false and stops, so there is no recursion back into this method.
        /// </summary>
        private void OnPayslipIsTaxWeekEndDateIncludedChanged() {
            if ((this.EntityState == EntityState.Detached)) {
                return;
            }
            // Example: attached, with PeriodEndDate and PeriodNumber both true. Setting this flag
            // to true turns both of them off, each raising its own changing and changed notices.
            // PayslipIsTaxWeekNumberIncluded keeps its value.
            if ((this.PayslipIsTaxWeekEndDateIncluded == true)) {
                this.PayslipIsPeriodEndDateIncluded = false;
                this.PayslipIsPeriodNumberIncluded = false;
                this.PayslipIsTaxMonthEndDateIncluded = false;
                this.PayslipIsTaxMonthNumberIncluded = false;
            }
        }

        /// <summary>
        /// Second flag of the tax week pair, with the same exclusion rule as the tax week end date
        /// flag.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsTaxWeekNumberIncluded {
            get {
                return _PayslipIsTaxWeekNumberIncluded;
            }
            set {
                if ((_PayslipIsTaxWeekNumberIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsTaxWeekNumberIncluded");
                    this._PayslipIsTaxWeekNumberIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsTaxWeekNumberIncluded");
                    // Called only on a real change, after the changed notice has been raised.
                    this.OnPayslipIsTaxWeekNumberIncludedChanged();
                }
            }
        }
        
        /// <summary>
        /// Clears the period and tax month pairs when this flag turns on. The detached check below
        /// lets these flags be loaded in any combination before the entity is attached.
        /// </summary>
        private void OnPayslipIsTaxWeekNumberIncludedChanged() {
            if ((this.EntityState == EntityState.Detached)) {
                return;
            }
            // The other tax week flag is deliberately left out of this list, so the two tax week
            // flags can both be on.
            if ((this.PayslipIsTaxWeekNumberIncluded == true)) {
                this.PayslipIsPeriodEndDateIncluded = false;
                this.PayslipIsPeriodNumberIncluded = false;
                this.PayslipIsTaxMonthEndDateIncluded = false;
                this.PayslipIsTaxMonthNumberIncluded = false;
            }
        }

        /// <summary>
        /// First flag of the tax month pair. Turning it on clears both period flags and both tax
        /// week flags while the entity is attached.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsTaxMonthEndDateIncluded {
            get {
                return _PayslipIsTaxMonthEndDateIncluded;
            }
            set {
                if ((_PayslipIsTaxMonthEndDateIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsTaxMonthEndDateIncluded");
                    this._PayslipIsTaxMonthEndDateIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsTaxMonthEndDateIncluded");
                    // The handler sees the stored value because it runs after the write and the
                    // changed notice.
                    this.OnPayslipIsTaxMonthEndDateIncludedChanged();
                }
            }
        }
        
        /// <summary>
        /// Completes the three-way exclusion from the tax month side. Flags that are already false
        /// are skipped by their setters' equality guards, so only flags that were on raise notices.
        /// </summary>
        private void OnPayslipIsTaxMonthEndDateIncludedChanged() {
            if ((this.EntityState == EntityState.Detached)) {
                return;
            }
            // Example: attached, with TaxWeekEndDate true. Setting this flag to true leaves
            // TaxMonthEndDate true and TaxWeekEndDate false, and PayslipIsTaxMonthNumberIncluded
            // unchanged.
            if ((this.PayslipIsTaxMonthEndDateIncluded == true)) {
                this.PayslipIsPeriodEndDateIncluded = false;
                this.PayslipIsPeriodNumberIncluded = false;
                this.PayslipIsTaxWeekEndDateIncluded = false;
                this.PayslipIsTaxWeekNumberIncluded = false;
            }
        }

        /// <summary>
        /// Second flag of the tax month pair, with the same exclusion rule as the tax month end
        /// date flag.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsTaxMonthNumberIncluded {
            get {
                return _PayslipIsTaxMonthNumberIncluded;
            }
            set {
                if ((_PayslipIsTaxMonthNumberIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsTaxMonthNumberIncluded");
                    this._PayslipIsTaxMonthNumberIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsTaxMonthNumberIncluded");
                    // Skipped when the assigned value equals the current one, so re-asserting true
                    // does not clear the other pairs again.
                    this.OnPayslipIsTaxMonthNumberIncludedChanged();
                }
            }
        }
        
        /// <summary>
        /// Clears the period and tax week pairs when this flag turns on for an attached entity. It
        /// does nothing when the flag turns off or when the entity is detached.
        /// </summary>
        private void OnPayslipIsTaxMonthNumberIncludedChanged() {
            if ((this.EntityState == EntityState.Detached)) {
                return;
            }
            // The other tax month flag is not listed, so both tax month flags may be on together.
            if ((this.PayslipIsTaxMonthNumberIncluded == true)) {
                this.PayslipIsPeriodEndDateIncluded = false;
                this.PayslipIsPeriodNumberIncluded = false;
                this.PayslipIsTaxWeekEndDateIncluded = false;
                this.PayslipIsTaxWeekNumberIncluded = false;
            }
        }

        /// <summary>
        /// From here on, each flag works independently: it has no change handler, so setting it
        /// never alters another flag, whatever the entity state.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsEmployerLogoIncluded {
            get {
                return _PayslipIsEmployerLogoIncluded;
            }
            set {
                if ((_PayslipIsEmployerLogoIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsEmployerLogoIncluded");
                    this._PayslipIsEmployerLogoIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsEmployerLogoIncluded");
                }
            }
        }
        
        /// <summary>
        /// Independent flag with the same guard-notify-store-notify sequence as the others.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsEmployerAddressIncluded {
            get {
                return _PayslipIsEmployerAddressIncluded;
            }
            set {
                if ((_PayslipIsEmployerAddressIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsEmployerAddressIncluded");
                    this._PayslipIsEmployerAddressIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsEmployerAddressIncluded");
                }
            }
        }

        /// <summary>
        /// Independent flag. The only side effects of a change are the two change notifications.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsEmployeeMiddleNameIncluded {
            get {
                return _PayslipIsEmployeeMiddleNameIncluded;
            }
            set {
                if ((_PayslipIsEmployeeMiddleNameIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsEmployeeMiddleNameIncluded");
                    this._PayslipIsEmployeeMiddleNameIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsEmployeeMiddleNameIncluded");
                }
            }
        }

        /// <summary>
        /// Independent flag with no cross-flag rules.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsEmployeeDateOfBirthIncluded {
            get {
                return _PayslipIsEmployeeDateOfBirthIncluded;
            }
            set {
                if ((_PayslipIsEmployeeDateOfBirthIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsEmployeeDateOfBirthIncluded");
                    this._PayslipIsEmployeeDateOfBirthIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsEmployeeDateOfBirthIncluded");
                }
            }
        }

        /// <summary>
        /// Independent flag. Assigning the current value raises no notification.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsEmployeeGenderIncluded {
            get {
                return _PayslipIsEmployeeGenderIncluded;
            }
            set {
                if ((_PayslipIsEmployeeGenderIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsEmployeeGenderIncluded");
                    this._PayslipIsEmployeeGenderIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsEmployeeGenderIncluded");
                }
            }
        }

        /// <summary>
        /// Independent flag, separate from the employer address flag above. Changing one never
        /// changes the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsEmployeeAddressIncluded {
            get {
                return _PayslipIsEmployeeAddressIncluded;
            }
            set {
                if ((_PayslipIsEmployeeAddressIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsEmployeeAddressIncluded");
                    this._PayslipIsEmployeeAddressIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsEmployeeAddressIncluded");
                }
            }
        }

        /// <summary>
        /// Independent flag with the standard setter sequence.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsEmployeeWorksNumberIncluded {
            get {
                return _PayslipIsEmployeeWorksNumberIncluded;
            }
            set {
                if ((_PayslipIsEmployeeWorksNumberIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsEmployeeWorksNumberIncluded");
                    this._PayslipIsEmployeeWorksNumberIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsEmployeeWorksNumberIncluded");
                }
            }
        }

        /// <summary>
        /// Independent flag with no handler.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsEmployeeDepartmentIncluded {
            get {
                return _PayslipIsEmployeeDepartmentIncluded;
            }
            set {
                if ((_PayslipIsEmployeeDepartmentIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsEmployeeDepartmentIncluded");
                    this._PayslipIsEmployeeDepartmentIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsEmployeeDepartmentIncluded");
                }
            }
        }

        /// <summary>
        /// Independent flag with no handler.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsEmployeeDirectorshipIncluded {
            get {
                return _PayslipIsEmployeeDirectorshipIncluded;
            }
            set {
                if ((_PayslipIsEmployeeDirectorshipIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsEmployeeDirectorshipIncluded");
                    this._PayslipIsEmployeeDirectorshipIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsEmployeeDirectorshipIncluded");
                }
            }
        }

        /// <summary>
        /// Independent flag, separate from the leave date flag that follows.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsEmployeeStartDateIncluded {
            get {
                return _PayslipIsEmployeeStartDateIncluded;
            }
            set {
                if ((_PayslipIsEmployeeStartDateIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsEmployeeStartDateIncluded");
                    this._PayslipIsEmployeeStartDateIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsEmployeeStartDateIncluded");
                }
            }
        }

        /// <summary>
        /// Independent flag, separate from the start date flag above.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsEmployeeLeaveDateIncluded {
            get {
                return _PayslipIsEmployeeLeaveDateIncluded;
            }
            set {
                if ((_PayslipIsEmployeeLeaveDateIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsEmployeeLeaveDateIncluded");
                    this._PayslipIsEmployeeLeaveDateIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsEmployeeLeaveDateIncluded");
                }
            }
        }

        /// <summary>
        /// One of three leave flags: taken, remaining and booked. None of them constrains the
        /// others, so any combination can be stored.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsAnnualLeaveTakenIncluded {
            get {
                return _PayslipIsAnnualLeaveTakenIncluded;
            }
            set {
                if ((_PayslipIsAnnualLeaveTakenIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsAnnualLeaveTakenIncluded");
                    this._PayslipIsAnnualLeaveTakenIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsAnnualLeaveTakenIncluded");
                }
            }
        }

        /// <summary>
        /// Second leave flag; it has no handler and no link to the other leave flags.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsAnnualLeaveRemainingIncluded {
            get {
                return _PayslipIsAnnualLeaveRemainingIncluded;
            }
            set {
                if ((_PayslipIsAnnualLeaveRemainingIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsAnnualLeaveRemainingIncluded");
                    this._PayslipIsAnnualLeaveRemainingIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsAnnualLeaveRemainingIncluded");
                }
            }
        }

        /// <summary>
        /// Third leave flag, with the same independent behaviour.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsAnnualLeaveBookedIncluded {
            get {
                return _PayslipIsAnnualLeaveBookedIncluded;
            }
            set {
                if ((_PayslipIsAnnualLeaveBookedIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsAnnualLeaveBookedIncluded");
                    this._PayslipIsAnnualLeaveBookedIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsAnnualLeaveBookedIncluded");
                }
            }
        }

        /// <summary>
        /// Independent flag with the standard setter sequence.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsNotionalPayIncluded {
            get {
                return _PayslipIsNotionalPayIncluded;
            }
            set {
                if ((_PayslipIsNotionalPayIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsNotionalPayIncluded");
                    this._PayslipIsNotionalPayIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsNotionalPayIncluded");
                }
            }
        }

        /// <summary>
        /// Independent of the year-to-date flag below; either can be on without the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsEmployerPrsiIncluded {
            get {
                return _PayslipIsEmployerPrsiIncluded;
            }
            set {
                if ((_PayslipIsEmployerPrsiIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsEmployerPrsiIncluded");
                    this._PayslipIsEmployerPrsiIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsEmployerPrsiIncluded");
                }
            }
        }

        /// <summary>
        /// Last independent flag, with the same non-null model mapping and change-notification
        /// order as every other property here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Boolean PayslipIsEmployerYtdPrsiIncluded {
            get {
                return _PayslipIsEmployerYtdPrsiIncluded;
            }
            set {
                if ((_PayslipIsEmployerYtdPrsiIncluded != value)) {
                    this.ReportPropertyChanging("PayslipIsEmployerYtdPrsiIncluded");
                    this._PayslipIsEmployerYtdPrsiIncluded = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipIsEmployerYtdPrsiIncluded");
                }
            }
        }
    }
}
