/*
 * Holds the scalar state of an Entity Framework employee entity: annual leave setup, pay rates and
 * methods, bank payment details, job and personal text, and two cloud flags, each kept in a
 * private field behind a public property. Every setter follows one path. It compares the incoming
 * value with the field and returns if they are equal. Otherwise it calls ReportPropertyChanging,
 * stores the value through StructuralObject.SetValidValue, then calls ReportPropertyChanged, so
 * the EntityObject base class can inform its change tracker and raise change events. The
 * attributes expose the same properties to the entity model and to data-contract serialization.
 */
namespace Belvovan.IE.BrightPay.Data
{
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="Employee")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public partial class Employee : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject, global::Belvovan.IE.BrightPay.Data.INotifyAfterAdded, global::Belvovan.IE.BrightPay.Data.INotifyAfterDeleted, global::Belvovan.BrightPay.Cloud.Data.IEmployee, global::Belvovan.IE.Workings.IPayslipOrEmployee, global::Belvovan.IE.BrightPay.Data.IEntityWithContext, global::Belvovan.IE.BrightPay.Data.IEntityWithDepartmentAssociations, global::Belvovan.IE.BrightPay.Data.IEntity, global::Belvovan.IE.BrightPay.Data.IEntityWithHourlyRate, global::Belvovan.IE.BrightPay.Data.IEntityWithDailyRate, global::Belvovan.IE.BrightPay.Data.IEntityWithHourlyRates, global::Belvovan.IE.BrightPay.Data.IEntityWithDailyRates, global::Belvovan.IE.BrightPay.Data.IOnAdding, global::Belvovan.IE.BrightPay.Data.IOnSaving, global::Belvovan.IE.BrightPay.Data.IOnReverting, global::Belvovan.IE.BrightPay.Data.IHasCollectionTracking, global::Belvovan.Utilities.Importing.IUpdateableImportable, global::Belvovan.IE.BrightPay.Data.IBankPayee
    {
        /// <summary>
        /// Backing field for the leave entitlement method; a new instance holds the enum value 0
        /// until the setter assigns something else.
        /// </summary>
        private global::Belvovan.IE.BrightPay.Data.AnnualLeaveEntitlementCalculationMethod _AnnualLeaveEntitlementCalculationMethod;
        /// <summary>
        /// The model mapping marks this property as non-nullable and not part of the key, and
        /// DataMember includes it when the entity is serialized through its data contract.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Belvovan.IE.BrightPay.Data.AnnualLeaveEntitlementCalculationMethod AnnualLeaveEntitlementCalculationMethod
        {
            // Reads go straight to the field and never involve the change tracker; only the setter
            // takes part in tracking.
            get
            {
                return _AnnualLeaveEntitlementCalculationMethod;
            }
            set
            {
                // Equality guard: assigning the value already held returns at once, so the entity
                // is not marked modified and no change events are raised.
                if (_AnnualLeaveEntitlementCalculationMethod != value)
                {
                    // Runs before the field is written so the tracker can capture the old value;
                    // the write has to sit between this call and ReportPropertyChanged for the
                    // pair to record one modification.
                    ReportPropertyChanging("AnnualLeaveEntitlementCalculationMethod");
                    // The enum goes through SetValidValue's int form and is cast back, so the
                    // stored value equals the one passed in, including an int that the enum does
                    // not name.
                    _AnnualLeaveEntitlementCalculationMethod = (global::Belvovan.IE.BrightPay.Data.AnnualLeaveEntitlementCalculationMethod)global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue((int)value);
                    // The string passed here and to ReportPropertyChanging must match the property
                    // name, because the tracker identifies the changed member by it.
                    ReportPropertyChanged("AnnualLeaveEntitlementCalculationMethod");
                }
            }
        }
        /// <summary>
        /// Plain int with no range check in this setter; 0, negative numbers and numbers above any
        /// calendar limit are all stored as given.
        /// </summary>
        private int _LeaveYearStartDay;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int LeaveYearStartDay
        {
            get
            {
                return _LeaveYearStartDay;
            }
            set
            {
                // Integer comparison, so only a different number gets through to the report pair.
                if (_LeaveYearStartDay != value)
                {
                    ReportPropertyChanging("LeaveYearStartDay");
                    _LeaveYearStartDay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LeaveYearStartDay");
                }
            }
        }
        /// <summary>
        /// Decimal carry-forward count, so fractional days such as 2.5 are kept exactly.
        /// </summary>
        private decimal _NumberOfAnnualLeaveDaysFromPreviousYear;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NumberOfAnnualLeaveDaysFromPreviousYear
        {
            get
            {
                return _NumberOfAnnualLeaveDaysFromPreviousYear;
            }
            set
            {
                // Decimal inequality compares numeric value, not scale. With 5m stored, assigning
                // 5.00m counts as equal, so nothing is reported and the field keeps 5m.
                if (_NumberOfAnnualLeaveDaysFromPreviousYear != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveDaysFromPreviousYear");
                    _NumberOfAnnualLeaveDaysFromPreviousYear = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveDaysFromPreviousYear");
                }
            }
        }
        /// <summary>
        /// Yearly day figure stored as entered; nothing in this file derives it from, or ties it
        /// to, the monthly figure or the carried-forward days.
        /// </summary>
        private decimal _NumberOfAnnualLeaveDaysInYear;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NumberOfAnnualLeaveDaysInYear
        {
            get
            {
                return _NumberOfAnnualLeaveDaysInYear;
            }
            set
            {
                if (_NumberOfAnnualLeaveDaysInYear != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveDaysInYear");
                    _NumberOfAnnualLeaveDaysInYear = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveDaysInYear");
                }
            }
        }
        /// <summary>
        /// Monthly day figure with its own field and its own notification name, so changing it
        /// leaves the yearly figure untouched.
        /// </summary>
        private decimal _NumberOfAnnualLeaveDaysInMonth;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NumberOfAnnualLeaveDaysInMonth
        {
            get
            {
                return _NumberOfAnnualLeaveDaysInMonth;
            }
            set
            {
                if (_NumberOfAnnualLeaveDaysInMonth != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveDaysInMonth");
                    _NumberOfAnnualLeaveDaysInMonth = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveDaysInMonth");
                }
            }
        }
        /// <summary>
        /// Hours per day as a decimal, so a value like 7.5 fits; this file does no conversion
        /// between days and hours with it.
        /// </summary>
        private decimal _NumberOfHoursInDay;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NumberOfHoursInDay
        {
            get
            {
                return _NumberOfHoursInDay;
            }
            set
            {
                // No lower bound is enforced here; 0 and negative values pass the guard and are
                // stored like any other number.
                if (_NumberOfHoursInDay != value)
                {
                    ReportPropertyChanging("NumberOfHoursInDay");
                    _NumberOfHoursInDay = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfHoursInDay");
                }
            }
        }
        /// <summary>
        /// Hours counterpart of the carried-forward days; the two fields are independent, so
        /// setting one does not update the other.
        /// </summary>
        private decimal _NumberOfAnnualLeaveHoursFromPreviousYear;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NumberOfAnnualLeaveHoursFromPreviousYear
        {
            get
            {
                return _NumberOfAnnualLeaveHoursFromPreviousYear;
            }
            set
            {
                if (_NumberOfAnnualLeaveHoursFromPreviousYear != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveHoursFromPreviousYear");
                    _NumberOfAnnualLeaveHoursFromPreviousYear = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveHoursFromPreviousYear");
                }
            }
        }
        /// <summary>
        /// Defaults to false on a new instance; because of the guard, setting false while already
        /// false reports nothing.
        /// </summary>
        private bool _IsAnnualLeaveCarriedOver;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsAnnualLeaveCarriedOver
        {
            get
            {
                return _IsAnnualLeaveCarriedOver;
            }
            set
            {
                if (_IsAnnualLeaveCarriedOver != value)
                {
                    ReportPropertyChanging("IsAnnualLeaveCarriedOver");
                    _IsAnnualLeaveCarriedOver = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAnnualLeaveCarriedOver");
                }
            }
        }
        /// <summary>
        /// Shares a name with the two adjustment amounts below, but this setter does not clear or
        /// change them when the flag is switched off.
        /// </summary>
        private bool _IsAnnualLeaveAdjusted;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsAnnualLeaveAdjusted
        {
            get
            {
                return _IsAnnualLeaveAdjusted;
            }
            set
            {
                if (_IsAnnualLeaveAdjusted != value)
                {
                    ReportPropertyChanging("IsAnnualLeaveAdjusted");
                    _IsAnnualLeaveAdjusted = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAnnualLeaveAdjusted");
                }
            }
        }
        /// <summary>
        /// Signed decimal; a negative value is stored as given, with no check against the other
        /// leave figures.
        /// </summary>
        private decimal _NumberOfAnnualLeaveDaysAdjustment;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NumberOfAnnualLeaveDaysAdjustment
        {
            get
            {
                return _NumberOfAnnualLeaveDaysAdjustment;
            }
            set
            {
                if (_NumberOfAnnualLeaveDaysAdjustment != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveDaysAdjustment");
                    _NumberOfAnnualLeaveDaysAdjustment = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveDaysAdjustment");
                }
            }
        }
        /// <summary>
        /// Hours adjustment stored beside the days adjustment; each is reported under its own name,
        /// so the tracker sees them as separate columns.
        /// </summary>
        private decimal _NumberOfAnnualLeaveHoursAdjustment;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NumberOfAnnualLeaveHoursAdjustment
        {
            get
            {
                return _NumberOfAnnualLeaveHoursAdjustment;
            }
            set
            {
                if (_NumberOfAnnualLeaveHoursAdjustment != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveHoursAdjustment");
                    _NumberOfAnnualLeaveHoursAdjustment = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveHoursAdjustment");
                }
            }
        }
        /// <summary>
        /// Nullable decimal, mapped as nullable in the model, so null is a distinct stored state
        /// from 0.
        /// </summary>
        private global::System.Nullable<decimal> _OverridingAnnualLeaveHoursRatio;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> OverridingAnnualLeaveHoursRatio
        {
            get
            {
                return _OverridingAnnualLeaveHoursRatio;
            }
            set
            {
                // Lifted comparison: null against null is equal and reports nothing, while null
                // against 0m is unequal and is reported as a change.
                if (_OverridingAnnualLeaveHoursRatio != value)
                {
                    ReportPropertyChanging("OverridingAnnualLeaveHoursRatio");
                    // SetValidValue returns the nullable value as passed, so null is stored
                    // without complaint.
                    _OverridingAnnualLeaveHoursRatio = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OverridingAnnualLeaveHoursRatio");
                }
            }
        }
        /// <summary>
        /// Nullable long; null and 0 are different values here, and moving between them passes the
        /// guard and is reported.
        /// </summary>
        private global::System.Nullable<long> _PeriodTypeId;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> PeriodTypeId
        {
            get
            {
                return _PeriodTypeId;
            }
            set
            {
                if (_PeriodTypeId != value)
                {
                    ReportPropertyChanging("PeriodTypeId");
                    _PeriodTypeId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodTypeId");
                }
            }
        }
        /// <summary>
        /// Second enum property, using the same int round trip as the leave method; a new instance
        /// holds enum value 0.
        /// </summary>
        private global::Belvovan.IE.BrightPay.Data.PaymentCalculationMethod _PaymentCalculationMethod;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Belvovan.IE.BrightPay.Data.PaymentCalculationMethod PaymentCalculationMethod
        {
            get
            {
                return _PaymentCalculationMethod;
            }
            set
            {
                if (_PaymentCalculationMethod != value)
                {
                    ReportPropertyChanging("PaymentCalculationMethod");
                    // The cast through int means no member check happens on assignment; any int
                    // value of the enum type is stored.
                    _PaymentCalculationMethod = (global::Belvovan.IE.BrightPay.Data.PaymentCalculationMethod)global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("PaymentCalculationMethod");
                }
            }
        }
        /// <summary>
        /// Nullable annual amount; null stays distinct from 0, unlike DailyRate and HourlyRate
        /// below, which cannot hold null and start at 0.
        /// </summary>
        private global::System.Nullable<decimal> _AnnualRate;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> AnnualRate
        {
            get
            {
                return _AnnualRate;
            }
            set
            {
                if (_AnnualRate != value)
                {
                    ReportPropertyChanging("AnnualRate");
                    _AnnualRate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualRate");
                }
            }
        }
        /// <summary>
        /// Nullable per-period amount stored apart from AnnualRate; neither setter derives one from
        /// the other.
        /// </summary>
        private global::System.Nullable<decimal> _PeriodRate;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<decimal> PeriodRate
        {
            get
            {
                return _PeriodRate;
            }
            set
            {
                if (_PeriodRate != value)
                {
                    ReportPropertyChanging("PeriodRate");
                    _PeriodRate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodRate");
                }
            }
        }
        /// <summary>
        /// Non-nullable decimal, so a new instance reads 0 here rather than null, and the model
        /// mapping rejects null for it.
        /// </summary>
        private decimal _DailyRate;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal DailyRate
        {
            get
            {
                return _DailyRate;
            }
            set
            {
                if (_DailyRate != value)
                {
                    ReportPropertyChanging("DailyRate");
                    _DailyRate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DailyRate");
                }
            }
        }
        /// <summary>
        /// No rounding is applied in this setter, so a value like 12.3456 stays in the field with
        /// all its digits.
        /// </summary>
        private decimal _HourlyRate;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal HourlyRate
        {
            get
            {
                return _HourlyRate;
            }
            set
            {
                if (_HourlyRate != value)
                {
                    ReportPropertyChanging("HourlyRate");
                    _HourlyRate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HourlyRate");
                }
            }
        }
        /// <summary>
        /// Payment method enum held through the same int round trip; changing it does not clear or
        /// alter any of the bank fields that follow.
        /// </summary>
        private global::Belvovan.IE.BrightPay.Data.PaymentMethod _PaymentMethod;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::Belvovan.IE.BrightPay.Data.PaymentMethod PaymentMethod
        {
            get
            {
                return _PaymentMethod;
            }
            set
            {
                if (_PaymentMethod != value)
                {
                    ReportPropertyChanging("PaymentMethod");
                    _PaymentMethod = (global::Belvovan.IE.BrightPay.Data.PaymentMethod)global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("PaymentMethod");
                }
            }
        }
        /// <summary>
        /// The bank fields from here on are nullable strings; passing true to SetValidValue lets
        /// null through, where false would reject a null value.
        /// </summary>
        private string _PaymentBankName;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentBankName
        {
            get
            {
                return _PaymentBankName;
            }
            set
            {
                // String inequality compares content ordinally, so "Main" against "main" counts as
                // a change, and so does null against an empty string.
                if (_PaymentBankName != value)
                {
                    ReportPropertyChanging("PaymentBankName");
                    _PaymentBankName = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankName");
                }
            }
        }
        /// <summary>
        /// Branch text is stored as given; this setter does no trimming or case change.
        /// </summary>
        private string _PaymentBankBranch;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentBankBranch
        {
            get
            {
                return _PaymentBankBranch;
            }
            set
            {
                if (_PaymentBankBranch != value)
                {
                    ReportPropertyChanging("PaymentBankBranch");
                    _PaymentBankBranch = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankBranch");
                }
            }
        }
        /// <summary>
        /// Kept as a string rather than a number, so leading zeros and separators survive exactly
        /// as entered.
        /// </summary>
        private string _PaymentBankSortCode;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentBankSortCode
        {
            get
            {
                return _PaymentBankSortCode;
            }
            set
            {
                if (_PaymentBankSortCode != value)
                {
                    ReportPropertyChanging("PaymentBankSortCode");
                    _PaymentBankSortCode = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankSortCode");
                }
            }
        }
        /// <summary>
        /// Account holder name stored as given, with the same null-allowed string handling as the
        /// other bank fields.
        /// </summary>
        private string _PaymentBankAccountName;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentBankAccountName
        {
            get
            {
                return _PaymentBankAccountName;
            }
            set
            {
                if (_PaymentBankAccountName != value)
                {
                    ReportPropertyChanging("PaymentBankAccountName");
                    _PaymentBankAccountName = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankAccountName");
                }
            }
        }
        /// <summary>
        /// Held as text, so leading zeros are preserved; no format or length check is made in this
        /// setter.
        /// </summary>
        private string _PaymentBankAccountNumber;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentBankAccountNumber
        {
            get
            {
                return _PaymentBankAccountNumber;
            }
            set
            {
                if (_PaymentBankAccountNumber != value)
                {
                    ReportPropertyChanging("PaymentBankAccountNumber");
                    _PaymentBankAccountNumber = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankAccountNumber");
                }
            }
        }
        /// <summary>
        /// Free-text reference; whitespace-only or empty values are stored and compared like any
        /// other string.
        /// </summary>
        private string _PaymentBankReference;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentBankReference
        {
            get
            {
                return _PaymentBankReference;
            }
            set
            {
                if (_PaymentBankReference != value)
                {
                    ReportPropertyChanging("PaymentBankReference");
                    _PaymentBankReference = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankReference");
                }
            }
        }
        /// <summary>
        /// IBAN stored as given; this setter neither checks the IBAN check digits nor removes
        /// spaces, so "IE12 ..." and "IE12..." are different values.
        /// </summary>
        private string _PaymentIban;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentIban
        {
            get
            {
                return _PaymentIban;
            }
            set
            {
                if (_PaymentIban != value)
                {
                    ReportPropertyChanging("PaymentIban");
                    _PaymentIban = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentIban");
                }
            }
        }
        /// <summary>
        /// BIC stored as given, with no length or case normalisation, so a change in letter case is
        /// reported as a change.
        /// </summary>
        private string _PaymentBic;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PaymentBic
        {
            get
            {
                return _PaymentBic;
            }
            set
            {
                if (_PaymentBic != value)
                {
                    ReportPropertyChanging("PaymentBic");
                    _PaymentBic = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBic");
                }
            }
        }
        /// <summary>
        /// Nullable free text for the job title, passed through SetValidValue with null allowed.
        /// </summary>
        private string _JobTitle;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string JobTitle
        {
            get
            {
                return _JobTitle;
            }
            set
            {
                if (_JobTitle != value)
                {
                    ReportPropertyChanging("JobTitle");
                    _JobTitle = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("JobTitle");
                }
            }
        }
        /// <summary>
        /// A string, not a decimal, so it is compared as text: "30000" and "30,000" are different
        /// values, and a switch between them is reported.
        /// </summary>
        private string _StartingSalary;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string StartingSalary
        {
            get
            {
                return _StartingSalary;
            }
            set
            {
                if (_StartingSalary != value)
                {
                    ReportPropertyChanging("StartingSalary");
                    _StartingSalary = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("StartingSalary");
                }
            }
        }
        /// <summary>
        /// Nullable free text; any length or content the caller passes is kept in the field
        /// unchanged.
        /// </summary>
        private string _EmploymentArrangements;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    ReportPropertyChanging("EmploymentArrangements");
                    _EmploymentArrangements = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EmploymentArrangements");
                }
            }
        }
        /// <summary>
        /// Nullable DateTime. DateTime equality compares ticks and ignores Kind, so assigning the
        /// same instant with a different Kind passes as equal and the old Kind is kept.
        /// </summary>
        private global::System.Nullable<global::System.DateTime> _NextReviewDate;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<global::System.DateTime> NextReviewDate
        {
            get
            {
                return _NextReviewDate;
            }
            set
            {
                if (_NextReviewDate != value)
                {
                    ReportPropertyChanging("NextReviewDate");
                    _NextReviewDate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NextReviewDate");
                }
            }
        }
        /// <summary>
        /// Held as a plain nullable string like the other text members, and marked DataMember, so
        /// it is part of the data-contract form of the entity.
        /// </summary>
        private string _DocumentPassword;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    ReportPropertyChanging("DocumentPassword");
                    _DocumentPassword = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DocumentPassword");
                }
            }
        }
        /// <summary>
        /// Nullable free text with the same guard, SetValidValue and report sequence as the other
        /// strings.
        /// </summary>
        private string _MedicalInformation;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    ReportPropertyChanging("MedicalInformation");
                    _MedicalInformation = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("MedicalInformation");
                }
            }
        }
        /// <summary>
        /// Nullable free text; a change from null to an empty string counts as a change and marks
        /// the entity modified.
        /// </summary>
        private string _Notes;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    ReportPropertyChanging("Notes");
                    _Notes = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Notes");
                }
            }
        }
        /// <summary>
        /// Non-nullable flag following the same guard-and-report path; its setter writes
        /// _CloudIsSelfServiceEnabled and reports under the property's exact name.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool CloudIsSelfServiceEnabled
        {
            get
            {
                return _CloudIsSelfServiceEnabled;
            }
            set
            {
                if (_CloudIsSelfServiceEnabled != value)
                {
                    ReportPropertyChanging("CloudIsSelfServiceEnabled");
                    _CloudIsSelfServiceEnabled = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudIsSelfServiceEnabled");
                }
            }
        }
        /// <summary>
        /// Independent of CloudIsSelfServiceEnabled; neither setter reads or changes the other
        /// flag, so any link between them must be kept by the calling code.
        /// </summary>
        private bool _CloudIsConfidential;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                    ReportPropertyChanging("CloudIsConfidential");
                    _CloudIsConfidential = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudIsConfidential");
                }
            }
        }
    }
}
