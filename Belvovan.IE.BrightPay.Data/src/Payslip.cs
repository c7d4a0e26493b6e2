/*
 * Holds one payslip as an Entity Framework ObjectContext entity. It combines change-tracked scalar
 * properties with private fields for per-payslip settings, calculated amounts, running totals,
 * status flags and cached links to other payslips. Every scalar setter runs in the same order:
 * return if the value is unchanged, call ReportPropertyChanging, store the value through
 * StructuralObject.SetValidValue, then call ReportPropertyChanged. A few setters then run an
 * On...Changed hook. Each hook returns at once while the entity is detached. When attached, a hook
 * raises PropertyChanged for dependent names, calls CheckIfPsrCorrectionIsDue, or forces UscStatus
 * to Exempt through its own setter, so one change can cascade into a second tracked change.
 */
using Belvovan.IE.Workings;
using Belvovan.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.ModelConfiguration;
using System.Runtime.Serialization;
using Ionic.Zip;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="Payslip")]
    [DataContractAttribute(IsReference=true)]
    public partial class Payslip : EntityObject, IPayslip, Belvovan.IE.Workings.IPayslipOrEmployee, IPayslipOrEmployee, IEntityWithContext, IEntityWithDepartmentAssociations, IEntity, IEntityWithHourlyRate, IEntityWithDailyRate, IReportRecordSource, IOnSaving, IHasCollectionTracking, ICloudPayslip, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, IBankPayment
    {
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            // A plain read of the backing field, with no tracking or notification on read.
            get
            {
                return _Id;
            }
            // Id carries EntityKeyProperty=true, so it is the key the context identifies this
            // payslip by. Its setter still takes the same tracked path as every other scalar.
            set
            {
                // An equal assignment returns before any notification. Writing the same value back
                // therefore never marks the entity modified and never raises PropertyChanging or
                // PropertyChanged.
                if (_Id != value)
                {
                    // ReportPropertyChanging runs before the field is written so the context can
                    // take the current value as the old one. If the write came first, the old
                    // value would already be gone.
                    ReportPropertyChanging("Id");
                    // For a non-nullable long, SetValidValue hands back the value it is given. Any
                    // long, including 0 or a negative number, is stored as is.
                    _Id = StructuralObject.SetValidValue(value);
                    // ReportPropertyChanged comes after the write. It marks the property modified
                    // on an attached entity and raises PropertyChanged for bound views.
                    ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Defaults to 0 on a newly constructed payslip until a value is assigned.
        /// </summary>
        private long _Id;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long EmployeeId
        {
            get
            {
                return _EmployeeId;
            }
            // EmployeeId has no hook, so changing it raises only its own changing and changed
            // notifications.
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
        /// <summary>
        /// A non-nullable long, so a payslip always carries some EmployeeId value, 0 until set.
        /// </summary>
        private long _EmployeeId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long PeriodId
        {
            get
            {
                return _PeriodId;
            }
            // PeriodId follows the same pattern with no hook.
            set
            {
                if (_PeriodId != value)
                {
                    ReportPropertyChanging("PeriodId");
                    _PeriodId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodId");
                }
            }
        }
        /// <summary>
        /// Stored independently of EmployeeId; nothing in the setter checks that the pair matches
        /// anything else.
        /// </summary>
        private long _PeriodId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsStarter
        {
            get
            {
                return _IsStarter;
            }
            // Unlike the plain setters, IsStarter runs a hook after ReportPropertyChanged, so the
            // hook sees the new value already stored.
            set
            {
                if (_IsStarter != value)
                {
                    ReportPropertyChanging("IsStarter");
                    _IsStarter = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsStarter");
                    // Reached only when the value actually differs. Toggling the flag on and off
                    // again runs the hook twice.
                    OnIsStarterChanged();
                }
            }
        }
        private bool _IsStarter;
        /// <summary>
        /// The side effect of IsStarter changing. It does nothing on a detached payslip and
        /// otherwise calls CheckIfPsrCorrectionIsDue.
        /// </summary>
        private void OnIsStarterChanged()
        {
            // EntityState comes from EntityObject. Detached covers a payslip not yet added to a
            // context and one removed from it, so filling in a fresh instance triggers no check.
            if (EntityState == EntityState.Detached)
            return;
            // IsLeaver leads to the same call, so flipping either the starter or the leaver flag
            // on an attached payslip has the same effect here.
            CheckIfPsrCorrectionIsDue();
        }


        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsLeaver
        {
            get
            {
                return _IsLeaver;
            }
            // Mirrors IsStarter: tracked write first, then the hook.
            set
            {
                if (_IsLeaver != value)
                {
                    ReportPropertyChanging("IsLeaver");
                    _IsLeaver = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsLeaver");
                    OnIsLeaverChanged();
                }
            }
        }
        private bool _IsLeaver;
        /// <summary>
        /// Same detached guard as OnIsStarterChanged.
        /// </summary>
        private void OnIsLeaverChanged()
        {
            if (EntityState == EntityState.Detached)
            return;
            // Runs only after _IsLeaver already holds the new value.
            CheckIfPsrCorrectionIsDue();
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public CalculationBasis CalculationBasis
        {
            get
            {
                return _CalculationBasis;
            }
            // CalculationBasis has no hook; only its own notifications are raised.
            set
            {
                if (_CalculationBasis != value)
                {
                    ReportPropertyChanging("CalculationBasis");
                    // The enum is cast to Int32 to use SetValidValue's int overload and then cast
                    // back. The value is stored unchanged, even if it matches no named member of
                    // CalculationBasis.
                    _CalculationBasis = (CalculationBasis)StructuralObject.SetValidValue((Int32)value);
                    ReportPropertyChanged("CalculationBasis");
                }
            }
        }
        private CalculationBasis _CalculationBasis;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public PayeStatus PayeStatus
        {
            get
            {
                return _PayeStatus;
            }
            // PayeStatus is the only setter here whose hook can write another tracked property.
            set
            {
                if (_PayeStatus != value)
                {
                    ReportPropertyChanging("PayeStatus");
                    // Uses the same Int32 round trip as CalculationBasis, so the stored enum value
                    // is exactly the one assigned.
                    _PayeStatus = (PayeStatus)StructuralObject.SetValidValue((Int32)value);
                    ReportPropertyChanged("PayeStatus");
                    OnPayeStatusChanged();
                }
            }
        }
        private PayeStatus _PayeStatus;
        /// <summary>
        /// Keeps dependent views and the USC status in line after PayeStatus changes. It runs only
        /// when the entity is attached.
        /// </summary>
        private void OnPayeStatusChanged()
        {
            if (EntityState == EntityState.Detached)
            return;
            // OnPropertyChanged raises PropertyChanged only. Unlike ReportPropertyChanged it marks
            // nothing modified; it just tells bound views that HasPayeExclusionOrder and
            // HasA1Certificate may now read differently.
            OnPropertyChanged("HasPayeExclusionOrder");
            OnPropertyChanged("HasA1Certificate");

            // Example: an attached payslip has PayeStatus Ordinary and UscStatus not Exempt.
            // Setting PayeStatus to any other value stores it and raises the two notifications.
            // Then UscStatus = Exempt runs the UscStatus setter, which raises IsExemptFromUsc.
            // Setting PayeStatus back to Ordinary leaves UscStatus at Exempt, because nothing here
            // resets it.
            if (PayeStatus != PayeStatus.Ordinary)
            {
                // If UscStatus is already Exempt, the UscStatus setter's equality check makes this
                // assignment a no-op with no notifications.
                UscStatus = UscStatus.Exempt;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool HasPayeMarginalRateRelief
        {
            get
            {
                return _HasPayeMarginalRateRelief;
            }
            set
            {
                // A plain tracked bool with no hook.
                if (_HasPayeMarginalRateRelief != value)
                {
                    ReportPropertyChanging("HasPayeMarginalRateRelief");
                    _HasPayeMarginalRateRelief = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HasPayeMarginalRateRelief");
                }
            }
        }
        private bool _HasPayeMarginalRateRelief;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal PeriodPayeCredit
        {
            get
            {
                return _PeriodPayeCredit;
            }
            set
            {
                // PeriodPayeCredit and AnnualPayeCredit are stored independently. Setting one
                // leaves the other as it was; neither setter derives one from the other.
                if (_PeriodPayeCredit != value)
                {
                    ReportPropertyChanging("PeriodPayeCredit");
                    _PeriodPayeCredit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodPayeCredit");
                }
            }
        }
        private decimal _PeriodPayeCredit;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal AnnualPayeCredit
        {
            get
            {
                return _AnnualPayeCredit;
            }
            set
            {
                // The annual credit gets the same tracked write with no hook.
                if (_AnnualPayeCredit != value)
                {
                    ReportPropertyChanging("AnnualPayeCredit");
                    _AnnualPayeCredit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualPayeCredit");
                }
            }
        }
        private decimal _AnnualPayeCredit;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal PeriodPayeCutOffPoint
        {
            get
            {
                return _PeriodPayeCutOffPoint;
            }
            set
            {
                // The period and annual PAYE cut-off points are, like the credits, two unrelated
                // stored values as far as these setters go.
                if (_PeriodPayeCutOffPoint != value)
                {
                    ReportPropertyChanging("PeriodPayeCutOffPoint");
                    _PeriodPayeCutOffPoint = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodPayeCutOffPoint");
                }
            }
        }
        private decimal _PeriodPayeCutOffPoint;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal AnnualPayeCutOffPoint
        {
            get
            {
                return _AnnualPayeCutOffPoint;
            }
            set
            {
                // No hook; only AnnualPayeCutOffPoint's own notifications are raised.
                if (_AnnualPayeCutOffPoint != value)
                {
                    ReportPropertyChanging("AnnualPayeCutOffPoint");
                    _AnnualPayeCutOffPoint = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualPayeCutOffPoint");
                }
            }
        }
        private decimal _AnnualPayeCutOffPoint;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsPayeSettingsPersistent
        {
            get
            {
                return _IsPayeSettingsPersistent;
            }
            set
            {
                // The Is...Persistent flags here are plain tracked bools. Their setters carry no
                // side effect.
                if (_IsPayeSettingsPersistent != value)
                {
                    ReportPropertyChanging("IsPayeSettingsPersistent");
                    _IsPayeSettingsPersistent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPayeSettingsPersistent");
                }
            }
        }
        private bool _IsPayeSettingsPersistent;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public UscStatus UscStatus
        {
            get
            {
                return _UscStatus;
            }
            set
            {
                // UscStatus can be set directly or forced to Exempt from OnPayeStatusChanged. Both
                // routes pass through this setter.
                if (_UscStatus != value)
                {
                    ReportPropertyChanging("UscStatus");
                    // Uses the same Int32 round trip as the other enum properties.
                    _UscStatus = (UscStatus)StructuralObject.SetValidValue((Int32)value);
                    ReportPropertyChanged("UscStatus");
                    // Runs after the changed notification, so IsExemptFromUsc is raised only once
                    // UscStatus already holds its new value.
                    OnUscStatusChanged();
                }
            }
        }
        private UscStatus _UscStatus;
        /// <summary>
        /// Raises a notification only. It writes no other property and returns when detached.
        /// </summary>
        private void OnUscStatusChanged()
        {
            if (EntityState == EntityState.Detached)
            return;
            OnPropertyChanged("IsExemptFromUsc");
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal PeriodUscCutOffPoint1
        {
            get
            {
                return _PeriodUscCutOffPoint1;
            }
            set
            {
                // The first USC cut-off point is a non-nullable decimal, while the second and
                // third are nullable.
                if (_PeriodUscCutOffPoint1 != value)
                {
                    ReportPropertyChanging("PeriodUscCutOffPoint1");
                    _PeriodUscCutOffPoint1 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodUscCutOffPoint1");
                }
            }
        }
        private decimal _PeriodUscCutOffPoint1;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> PeriodUscCutOffPoint2
        {
            get
            {
                return _PeriodUscCutOffPoint2;
            }
            set
            {
                // Nullable<decimal> uses lifted !=. Null against null counts as equal and returns
                // early. Null against 0 counts as different, so assigning 0 over null raises
                // notifications and marks the property modified. 0 against 0.00 is equal, since
                // decimal equality ignores scale.
                if (_PeriodUscCutOffPoint2 != value)
                {
                    ReportPropertyChanging("PeriodUscCutOffPoint2");
                    _PeriodUscCutOffPoint2 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodUscCutOffPoint2");
                }
            }
        }
        /// <summary>
        /// Null means no value is stored, which is distinct from a stored 0.
        /// </summary>
        private Nullable<decimal> _PeriodUscCutOffPoint2;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> PeriodUscCutOffPoint3
        {
            get
            {
                return _PeriodUscCutOffPoint3;
            }
            set
            {
                // Same lifted comparison as PeriodUscCutOffPoint2.
                if (_PeriodUscCutOffPoint3 != value)
                {
                    ReportPropertyChanging("PeriodUscCutOffPoint3");
                    _PeriodUscCutOffPoint3 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodUscCutOffPoint3");
                }
            }
        }
        private Nullable<decimal> _PeriodUscCutOffPoint3;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal AnnualUscCutOffPoint1
        {
            get
            {
                return _AnnualUscCutOffPoint1;
            }
            set
            {
                // The annual first cut-off point is non-nullable, matching its period counterpart.
                if (_AnnualUscCutOffPoint1 != value)
                {
                    ReportPropertyChanging("AnnualUscCutOffPoint1");
                    _AnnualUscCutOffPoint1 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualUscCutOffPoint1");
                }
            }
        }
        private decimal _AnnualUscCutOffPoint1;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> AnnualUscCutOffPoint2
        {
            get
            {
                return _AnnualUscCutOffPoint2;
            }
            set
            {
                // Null against null returns early; null against any number is a change.
                if (_AnnualUscCutOffPoint2 != value)
                {
                    ReportPropertyChanging("AnnualUscCutOffPoint2");
                    _AnnualUscCutOffPoint2 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualUscCutOffPoint2");
                }
            }
        }
        private Nullable<decimal> _AnnualUscCutOffPoint2;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<decimal> AnnualUscCutOffPoint3
        {
            get
            {
                return _AnnualUscCutOffPoint3;
            }
            set
            {
                // Same nullable handling as the other second and third cut-off points.
                if (_AnnualUscCutOffPoint3 != value)
                {
                    ReportPropertyChanging("AnnualUscCutOffPoint3");
                    _AnnualUscCutOffPoint3 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualUscCutOffPoint3");
                }
            }
        }
        private Nullable<decimal> _AnnualUscCutOffPoint3;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsUscSettingsPersistent
        {
            get
            {
                return _IsUscSettingsPersistent;
            }
            set
            {
                // No hook; flags USC settings without touching the cut-off values.
                if (_IsUscSettingsPersistent != value)
                {
                    ReportPropertyChanging("IsUscSettingsPersistent");
                    _IsUscSettingsPersistent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUscSettingsPersistent");
                }
            }
        }
        private bool _IsUscSettingsPersistent;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public PrsiStatus PrsiStatus
        {
            get
            {
                return _PrsiStatus;
            }
            set
            {
                // PrsiStatus has a hook but, unlike PayeStatus, changes no other property.
                if (_PrsiStatus != value)
                {
                    ReportPropertyChanging("PrsiStatus");
                    _PrsiStatus = (PrsiStatus)StructuralObject.SetValidValue((Int32)value);
                    ReportPropertyChanged("PrsiStatus");
                    OnPrsiStatusChanged();
                }
            }
        }
        private PrsiStatus _PrsiStatus;
        /// <summary>
        /// Tells bound views that IsExemptFromPrsi may have changed. Nothing is marked modified
        /// beyond PrsiStatus itself.
        /// </summary>
        private void OnPrsiStatusChanged()
        {
            if (EntityState == EntityState.Detached)
            return;
            OnPropertyChanged("IsExemptFromPrsi");
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public PrsiType PrsiType
        {
            get
            {
                return _PrsiType;
            }
            set
            {
                // PrsiType has no hook, so changing it raises no IsExemptFromPrsi notification.
                if (_PrsiType != value)
                {
                    ReportPropertyChanging("PrsiType");
                    _PrsiType = (PrsiType)StructuralObject.SetValidValue((Int32)value);
                    ReportPropertyChanged("PrsiType");
                }
            }
        }
        /// <summary>
        /// Stored with the same Int32 round trip as PrsiStatus.
        /// </summary>
        private PrsiType _PrsiType;

        #endregion

        /// <summary>
        /// The PRSI subclass names are held as strings. The separate _employeePrsiSubclass field
        /// holds a Belvovan.IE.Workings.PrsiSubclass object.
        /// </summary>
        private string _EmployeePrsiSubclassName;
        private string _EmployerPrsiSubclassName;
        /// <summary>
        /// Each Is...Persistent field is a bool paired with a group of settings: PRSI, LPT, ASC,
        /// SSP, zero pay, daily and hourly rate, department associations, previous employment, CSO
        /// and AE.
        /// </summary>
        private bool _IsPrsiSettingsPersistent;
        private decimal _AnnualLpt;
        private bool _IsLptSettingsPersistent;
        private AscCalculationMethod _AscCalculationMethod;
        private bool _IsAscSettingsPersistent;
        private bool _SspIsEligible;
        private decimal _SspTypicalWeeklyPay;
        private decimal _SspTypicalWorkingDaysPerWeek;
        /// <summary>
        /// Nullable, so "no requested days" stays distinct from zero requested days.
        /// _SspAllowedDays and _Ssp are non-nullable and default to 0.
        /// </summary>
        private Nullable<decimal> _SspRequestedDays;
        private decimal _SspAllowedDays;
        private decimal _Ssp;
        private bool _IsSspSettingsPersistent;
        private bool _IsZeroPaySettingsPersistent;
        /// <summary>
        /// The daily and hourly rates each sit beside their own persistence flag.
        /// </summary>
        private decimal _DailyRate;
        private bool _IsDailyRatePersistent;
        private decimal _HourlyRate;
        private bool _IsHourlyRatePersistent;
        private bool _IsDepartmentAssociationsPersistent;
        /// <summary>
        /// Figures from a previous employment for PAYE, USC, ASC and SSP days, with an int count of
        /// emergency weeks.
        /// </summary>
        private decimal _PreviousEmploymentPayeablePay;
        private decimal _PreviousEmploymentPaye;
        private decimal _PreviousEmploymentUscablePay;
        private decimal _PreviousEmploymentUsc;
        private decimal _PreviousEmploymentAscablePay;
        private decimal _PreviousEmploymentAsc;
        private decimal _PreviousEmploymentSspAllowedDays;
        private int _PreviousEmploymentEmergencyWeeks;
        private bool _IsPreviousEmploymentPersistent;
        /// <summary>
        /// CSO role and job type are nullable enums, so an unset value is null rather than the
        /// enum's zero member.
        /// </summary>
        private Nullable<CsoRole> _CsoRole;
        private Nullable<CsoJobType> _CsoJobType;
        private decimal _CsoHoursPerWeek;
        private bool _CsoIsMinimumWage;
        private bool _CsoIsExcluded;
        private bool _IsCsoSettingsPersistent;
        /// <summary>
        /// AE enrolment state, pay and contribution rates and amounts. _IsAeAmountsLocked and
        /// _IsAeSettingsPersistent are kept as separate flags.
        /// </summary>
        private AeEnrolmentStatus _AeEnrolmentStatus;
        private Nullable<DateTime> _AeEnrolmentDate;
        private decimal _AeablePay;
        private decimal _AeEmployeeContributionRate;
        private decimal _AeEmployerContributionRate;
        private decimal _AeEmployerContribution;
        private decimal _AeEmployeeContribution;
        private bool _IsAeAmountsLocked;
        private bool _IsAeSettingsPersistent;
        /// <summary>
        /// Notional pay fields, including a separate adjustment and a non-taxable part.
        /// </summary>
        private decimal _NotionalPayAdjustment;
        private decimal _NotionalPay;
        private decimal _NonTaxableNotionalPay;
        /// <summary>
        /// Each benefit is paired with its top-up. Their totals are kept in
        /// _SumOfDspBenefitPayments and _SumOfDspBenefitPaymentTopUps.
        /// </summary>
        private decimal _MaternityBenefit;
        private decimal _MaternityBenefitTopUp;
        private decimal _PaternityBenefit;
        private decimal _PaternityBenefitTopUp;
        private decimal _AdoptionBenefit;
        private decimal _AdoptionBenefitTopUp;
        private decimal _ParentsBenefit;
        private decimal _ParentsBenefitTopUp;
        private decimal _SumOfDspBenefitPayments;
        private decimal _SumOfDspBenefitPaymentTopUps;
        /// <summary>
        /// Per-period amounts: sums of additions and deductions against each liability, the
        /// resulting pay figures and the amounts for PAYE, USC, PRSI, ASC, pensions, NECI and CWPS,
        /// through to net pay, pay and cost to employer.
        /// </summary>
        private decimal _SumOfPayments;
        private decimal _SumOfLiableAdditions;
        private decimal _SumOfBeforeLiabilityDeductions;
        private decimal _GrossPay;
        private decimal _SumOfPayeableAdditions;
        private decimal _SumOfBeforePayeDeductions;
        private decimal _PayeablePay;
        private decimal _Paye;
        /// <summary>
        /// PAYE is also held split into lower-rate and upper-rate parts, beside the total _Paye.
        /// </summary>
        private decimal _PayeAtLowerRate;
        private decimal _PayeAtUpperRate;
        private decimal _SumOfUscableAdditions;
        private decimal _SumOfBeforeUscDeductions;
        private decimal _UscablePay;
        private decimal _Usc;
        private decimal _SumOfEmployeePrsiableAdditions;
        private decimal _SumOfBeforeEmployeePrsiDeductions;
        private decimal _EmployeePrsiablePay;
        private decimal _EmployeePrsi;
        private decimal _SumOfEmployerPrsiableAdditions;
        private decimal _SumOfBeforeEmployerPrsiDeductions;
        private decimal _EmployerPrsiablePay;
        private decimal _EmployerPrsi;
        /// <summary>
        /// Insurable weeks are whole ints, unlike the decimal money fields around them.
        /// </summary>
        private int _InsurableWeeks;
        private int _AdditionalInsurableWeeks;
        private decimal _SumOfAscableAdditions;
        private decimal _SumOfBeforeAscDeductions;
        private decimal _AscablePay;
        private decimal _Asc;
        private decimal _SumOfPensionableAdditions;
        private decimal _SumOfBeforePensionDeductions;
        private decimal _PensionablePay;
        private decimal _EmployeePension;
        private decimal _EmployeeAdditionalVoluntaryPension;
        private decimal _EmployerPension;
        private decimal _EmployeeCwps;
        private decimal _EmployerCwps;
        private decimal _EmployeeNeci;
        private decimal _EmployerNeci;
        private decimal _NetPay;
        private decimal _Lpt;
        private decimal _SumOfNonLiableAdditions;
        private decimal _SumOfAfterLiabilityDeductions;
        private decimal _Pay;
        private decimal _CostToEmployer;
        /// <summary>
        /// The PreCumulative fields hold running totals, each named after one of the per-period
        /// amounts.
        /// </summary>
        private decimal _PreCumulativeMaternityBenefit;
        private decimal _PreCumulativeMaternityBenefitTopUp;
        private decimal _PreCumulativePaternityBenefit;
        private decimal _PreCumulativePaternityBenefitTopUp;
        private decimal _PreCumulativeAdoptionBenefit;
        private decimal _PreCumulativeAdoptionBenefitTopUp;
        private decimal _PreCumulativeParentsBenefit;
        private decimal _PreCumulativeParentsBenefitTopUp;
        private decimal _PreCumulativeNotionalPay;
        private decimal _PreCumulativeGrossPay;
        private decimal _PreCumulativePayeablePay;
        private decimal _PreCumulativePaye;
        private decimal _PreCumulativeEmployeePrsiablePay;
        private decimal _PreCumulativeEmployerPrsiablePay;
        private decimal _PreCumulativeEmployeePrsi;
        private decimal _PreCumulativeEmployerPrsi;
        private int _PreCumulativeInsurableWeeks;
        private decimal _PreCumulativeUscablePay;
        private decimal _PreCumulativeUsc;
        private decimal _PreCumulativeAscablePay;
        private decimal _PreCumulativeAsc;
        private decimal _PreCumulativeSspAllowedDays;
        private decimal _PreCumulativeSsp;
        private decimal _PreCumulativeAeEmployeeContribution;
        private decimal _PreCumulativeAeEmployerContribution;
        private decimal _PreCumulativePensionablePay;
        private decimal _PreCumulativeEmployeePension;
        private decimal _PreCumulativeEmployeeAdditionalVoluntaryPension;
        private decimal _PreCumulativeEmployerPension;
        private decimal _PreCumulativeEmployeeCwps;
        private decimal _PreCumulativeEmployerCwps;
        private decimal _PreCumulativeEmployeeNeci;
        private decimal _PreCumulativeEmployerNeci;
        private decimal _PreCumulativeNetPay;
        private decimal _PreCumulativeLpt;
        private decimal _PreCumulativePay;
        private decimal _PreCumulativeCostToEmployer;
        /// <summary>
        /// A single bool flag beside the PreCumulative totals.
        /// </summary>
        private bool _IsPreCumulativesFrozen;
        /// <summary>
        /// Annual leave is held in both days and hours, each as taken, remaining and booked.
        /// </summary>
        private decimal _NumberOfDaysAnnualLeaveTaken;
        private decimal _NumberOfDaysAnnualLeaveRemaining;
        private decimal _NumberOfDaysAnnualLeaveBooked;
        private decimal _NumberOfHoursAnnualLeaveTaken;
        private decimal _NumberOfHoursAnnualLeaveRemaining;
        private decimal _NumberOfHoursAnnualLeaveBooked;
        /// <summary>
        /// A bool that the name ties to choosing weekly PRSI calculation for monthly pay.
        /// </summary>
        private bool _UseWeeklyPrsiCalculationForMonthlyPay;
        /// <summary>
        /// Status enums for RPN, AEPN, PSR and AECS are stored as fields next to their related
        /// flags.
        /// </summary>
        private RpnStatus _RpnStatus;
        private AepnStatus _AepnStatus;
        /// <summary>
        /// Bool state flags for the payslip itself.
        /// </summary>
        private bool _IsOpen;
        private bool _IsScheduled;
        private bool _IsAfterLeaving;
        /// <summary>
        /// Nullable period numbers and dates, where null means no value is recorded.
        /// </summary>
        private Nullable<int> _PrePayingPeriodNumber;
        private Nullable<DateTime> _PreviouslyFinalisedToDate;
        private Nullable<DateTime> _LastUsedPayDate;
        private Nullable<DateTime> _PayDate;
        private Nullable<int> _TaxWeekNumber;
        private Nullable<int> _TaxMonthNumber;
        /// <summary>
        /// A nullable long id for a P30 week. Null means none is set.
        /// </summary>
        private Nullable<long> _P30WeekId;
        private PsrStatus _PsrStatus;
        /// <summary>
        /// The _isForceUniqueLineItemIdOn... and _isCustomising... fields are lower-case bool flags
        /// tied by name to PSR and AECS.
        /// </summary>
        private bool _isForceUniqueLineItemIdOnPsr;
        private AecsStatus _AecsStatus;
        private bool _isForceUniqueLineItemIdOnAecs;
        /// <summary>
        /// The last printed, emailed and exported dates and the cloud availability date are all
        /// nullable, so a payslip that has never gone through a step holds null for it.
        /// </summary>
        private Nullable<DateTime> _LastPrintedDate;
        private Nullable<DateTime> _LastEmailedDate;
        private Nullable<DateTime> _LastExportedDate;
        private Nullable<DateTime> _CloudAvailabilityDate;
        /// <summary>
        /// References to other Payslip instances: one previous payslip, a list of previous payslips
        /// and one next payslip.
        /// </summary>
        private Payslip _previousPayslip;
        private List<Payslip> _previousPayslips;
        private Payslip _nextPayslip;
        /// <summary>
        /// Maps a string key to a decimal result, held per payslip instance.
        /// </summary>
        private Dictionary<string, decimal> _queryCache;
        /// <summary>
        /// Holds a single CashRequirement object for this payslip.
        /// </summary>
        private CashRequirement _cashRequirement;
        /// <summary>
        /// A decimal the name ties to pay including pre-pay. It defaults to 0 like every other
        /// decimal field here.
        /// </summary>
        private decimal _overridingPayIncludingPrePay;
        private bool _isCustomisingPsr;
        private bool _isCustomisingAecs;
        private Belvovan.IE.Workings.PrsiSubclass _employeePrsiSubclass;
        /// <summary>
        /// Field names are used as they stand, including _savingsSchemeEmployerWithdrawl.
        /// </summary>
        private decimal _savingsSchemeEmployerWithdrawl;
        private decimal _sumOfPaymentsAdjustment;
        private decimal _sumOfTaxableNonNotionalBenefits;
        /// <summary>
        /// A per-instance bool flag named for deletion.
        /// </summary>
        private bool _isDeleting;
        /// <summary>
        /// Static, so one list of ColumnData is shared by every Payslip instance rather than held
        /// per payslip.
        /// </summary>
        private static List<ColumnData> _columns;
    }
}
