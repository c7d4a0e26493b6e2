/*
 * Entity Framework entity for one ordinary paternity leave of an employee, built on EntityObject,
 * with change-tracked scalar columns and navigation to the employee, the statutory payment method
 * and the per-payslip payments. When ExpectedBirthDate changes on an attached entity, the week of
 * childbirth and qualifying week are derived from it. OnChanged recalculates average weekly
 * earnings unless the settings are locked. It then adds, detaches or recalculates this leave's
 * payment on each open payslip it overlaps or already sits on, and finally recalculates the
 * earliest of those payslips. Delete clears parenting-leave flags on the covered days, detaches
 * payments and removes the entity from the context.
 */
#region Using
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Xml.Serialization;
using System.Linq;
using System.Runtime.Serialization;
#endregion
#pragma warning disable 1591

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// DataContract with IsReference=true keeps shared references in a serialized graph, such as
    /// the employee reached from several leaves, as single objects.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="OrdinaryPaternityLeave")]
	[global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	[Serializable()]
    public class OrdinaryPaternityLeave : EntityObject, IParentingLeave, IEntity
    {
        #region Primitive Properties
    
		/// <summary>
		/// Every scalar setter below follows one pattern: it does nothing when the value is
		/// unchanged, so reassigning the same value raises no change notifications and does not
		/// mark the entity Modified. Otherwise it reports the change before and after storing the
		/// value through SetValidValue.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
		[DataMemberAttribute()]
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
    
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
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
    
		/// <summary>
		/// Unlike the other setters, this one also calls OnExpectedBirthDateChanged after the
		/// change is reported, so the two derived week dates follow the new value.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
        public global::System.DateTime ExpectedBirthDate
        {
            get { return _ExpectedBirthDate; }
            set
            {
                if (_ExpectedBirthDate != value)
                {
                    ReportPropertyChanging("ExpectedBirthDate");
                    _ExpectedBirthDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ExpectedBirthDate");
                    OnExpectedBirthDateChanged();
                }
            }
        }
        private global::System.DateTime _ExpectedBirthDate;
    
		/// <summary>
		/// Normally derived from ExpectedBirthDate as the Sunday on or before it, so a value set
		/// directly is overwritten the next time the birth date changes while attached.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
        public global::System.DateTime ExpectedWeekOfChildbirth
        {
            get { return _ExpectedWeekOfChildbirth; }
            set
            {
                if (_ExpectedWeekOfChildbirth != value)
                {
                    ReportPropertyChanging("ExpectedWeekOfChildbirth");
                    _ExpectedWeekOfChildbirth = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ExpectedWeekOfChildbirth");
                }
            }
        }
        private global::System.DateTime _ExpectedWeekOfChildbirth;
    
		/// <summary>
		/// Derived as 105 days (15 weeks) before ExpectedWeekOfChildbirth, so it is also a Sunday;
		/// CalculateAverageWeeklyEarnings ends its earnings window from this date.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
        public global::System.DateTime QualifyingWeek
        {
            get { return _QualifyingWeek; }
            set
            {
                if (_QualifyingWeek != value)
                {
                    ReportPropertyChanging("QualifyingWeek");
                    _QualifyingWeek = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("QualifyingWeek");
                }
            }
        }
        private global::System.DateTime _QualifyingWeek;
    
		/// <summary>
		/// Null until set; BirthDate falls back to ExpectedBirthDate while this has no value.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
        public Nullable<global::System.DateTime> ActualBirthDate
        {
            get { return _ActualBirthDate; }
            set
            {
                if (_ActualBirthDate != value)
                {
                    ReportPropertyChanging("ActualBirthDate");
                    _ActualBirthDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ActualBirthDate");
                }
            }
        }
        private Nullable<global::System.DateTime> _ActualBirthDate;
    
		/// <summary>
		/// StartDate and EndDate form an inclusive range used by Days, IsRelevantTo and Delete.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
        public global::System.DateTime StartDate
        {
            get { return _StartDate; }
            set
            {
                if (_StartDate != value)
                {
                    ReportPropertyChanging("StartDate");
                    _StartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartDate");
                }
            }
        }
        private global::System.DateTime _StartDate;
    
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
        public global::System.DateTime EndDate
        {
            get { return _EndDate; }
            set
            {
                if (_EndDate != value)
                {
                    ReportPropertyChanging("EndDate");
                    _EndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EndDate");
                }
            }
        }
        private global::System.DateTime _EndDate;
    
		/// <summary>
		/// Compared against UsePayWeeks in StatutoryPayStartDate to decide whether pay starts six
		/// days after StartDate.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
        public long StatutoryPaymentMethodId
        {
            get { return _StatutoryPaymentMethodId; }
            set
            {
                if (_StatutoryPaymentMethodId != value)
                {
                    ReportPropertyChanging("StatutoryPaymentMethodId");
                    _StatutoryPaymentMethodId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StatutoryPaymentMethodId");
                }
            }
        }
        /// <summary>
        /// Field initializer gives a new instance the id 1 until it is set otherwise.
        /// </summary>
        private long _StatutoryPaymentMethodId = 1L;
    
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
        public bool IsUsingCalculatedAverageWeeklyEarnings
        {
            get { return _IsUsingCalculatedAverageWeeklyEarnings; }
            set
            {
                if (_IsUsingCalculatedAverageWeeklyEarnings != value)
                {
                    ReportPropertyChanging("IsUsingCalculatedAverageWeeklyEarnings");
                    _IsUsingCalculatedAverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUsingCalculatedAverageWeeklyEarnings");
                }
            }
        }
        /// <summary>
        /// Defaults to true, so a new leave uses the calculated AverageWeeklyEarnings rather than
        /// the override in GetUsedAverageWeeklyEarnings.
        /// </summary>
        private bool _IsUsingCalculatedAverageWeeklyEarnings = true;
    
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
        public string AdditionalEarningsRecords
        {
            get { return _AdditionalEarningsRecords; }
            set
            {
                if (_AdditionalEarningsRecords != value)
                {
                    ReportPropertyChanging("AdditionalEarningsRecords");
                    // The second argument to SetValidValue lets this column hold null.
                    _AdditionalEarningsRecords = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AdditionalEarningsRecords");
                }
            }
        }
        private string _AdditionalEarningsRecords;
    
		/// <summary>
		/// Written by CalculateAverageWeeklyEarnings; used only while
		/// IsUsingCalculatedAverageWeeklyEarnings is true.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
        public decimal AverageWeeklyEarnings
        {
            get { return _AverageWeeklyEarnings; }
            set
            {
                if (_AverageWeeklyEarnings != value)
                {
                    ReportPropertyChanging("AverageWeeklyEarnings");
                    _AverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AverageWeeklyEarnings");
                }
            }
        }
        private decimal _AverageWeeklyEarnings;
    
		/// <summary>
		/// Returned by GetUsedAverageWeeklyEarnings in place of the calculated figure when
		/// IsUsingCalculatedAverageWeeklyEarnings is false.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
        public decimal OverridingAverageWeeklyEarnings
        {
            get { return _OverridingAverageWeeklyEarnings; }
            set
            {
                if (_OverridingAverageWeeklyEarnings != value)
                {
                    ReportPropertyChanging("OverridingAverageWeeklyEarnings");
                    _OverridingAverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OverridingAverageWeeklyEarnings");
                }
            }
        }
        private decimal _OverridingAverageWeeklyEarnings;
    
		/// <summary>
		/// When true, OnChanged skips CalculateAverageWeeklyEarnings, so the stored
		/// AverageWeeklyEarnings survives edits to dates or payslips.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
        public bool IsStatutoryPaySettingsLocked
        {
            get { return _IsStatutoryPaySettingsLocked; }
            set
            {
                if (_IsStatutoryPaySettingsLocked != value)
                {
                    ReportPropertyChanging("IsStatutoryPaySettingsLocked");
                    _IsStatutoryPaySettingsLocked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsStatutoryPaySettingsLocked");
                }
            }
        }
        private bool _IsStatutoryPaySettingsLocked;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Reads and writes the Value of the same related reference that EmployeeReference exposes,
        /// so both properties see one relationship end.
        /// </summary>
        [XmlIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeOrdinaryPaternityLeave", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeOrdinaryPaternityLeave", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeOrdinaryPaternityLeave", "Employee").Value = value;
            }
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Browsable(false)]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeOrdinaryPaternityLeave", "Employee");
            }
            set
            {
                // A null assignment is ignored; only a non-null reference is handed to
                // InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeOrdinaryPaternityLeave", "Employee", value);
                }
            }
        }
    
        /// <summary>
        /// Payments of this leave across payslips; OnChanged and Delete detach a payment by
        /// clearing its Payslip rather than editing this collection.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "OrdinaryPaternityLeaveOrdinaryStatutoryPaternityPayPayment", "OrdinaryStatutoryPaternityPayPayment")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [XmlIgnore]
        [SoapIgnore]
        public EntityCollection<OrdinaryStatutoryPaternityPayPayment> OrdinaryStatutoryPaternityPayPayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OrdinaryStatutoryPaternityPayPayment>("BrightPayModel.OrdinaryPaternityLeaveOrdinaryStatutoryPaternityPayPayment", "OrdinaryStatutoryPaternityPayPayment");
            }
            set
            {
                // As with the references, assigning null leaves the existing collection in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OrdinaryStatutoryPaternityPayPayment>("BrightPayModel.OrdinaryPaternityLeaveOrdinaryStatutoryPaternityPayPayment", "OrdinaryStatutoryPaternityPayPayment", value);
                }
            }
        }
    
        /// <summary>
        /// Shares its association with StatutoryPaymentMethodReference in the same way Employee and
        /// EmployeeReference do.
        /// </summary>
        [XmlIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "StatutoryPaymentMethodOrdinaryPaternityLeave", "StatutoryPaymentMethod")]
        public StatutoryPaymentMethod StatutoryPaymentMethod
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodOrdinaryPaternityLeave", "StatutoryPaymentMethod").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodOrdinaryPaternityLeave", "StatutoryPaymentMethod").Value = value;
            }
        }
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Browsable(false)]
        public EntityReference<StatutoryPaymentMethod> StatutoryPaymentMethodReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodOrdinaryPaternityLeave", "StatutoryPaymentMethod");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodOrdinaryPaternityLeave", "StatutoryPaymentMethod", value);
                }
            }
        }

        #endregion
        #region IParentingLeave Members

        /// <summary>
        /// Prefers the recorded actual birth and falls back to the expected date.
        /// </summary>
        public DateTime BirthDate
        {
            get { return ActualBirthDate ?? ExpectedBirthDate; }
        }

        /// <summary>
        /// With pay weeks the pay start moves six days past StartDate, e.g. a leave starting on the
        /// 1st has pay starting on the 7th; with any other method it equals StartDate.
        /// </summary>
        public DateTime StatutoryPayStartDate
        {
            get
            {
                return StatutoryPaymentMethodId == Data.StatutoryPaymentMethodId.UsePayWeeks ?
                    StartDate.AddDays(6) :
                    StartDate;
            }
        }

        public IEnumerable<Day> Days
        {
            get
            {
                // Deferred query over the employee's days, re-evaluated on each enumeration,
                // bounds inclusive; throws if Employee is not loaded.
                return Employee.Days.Where(e => e.Date >= StartDate && e.Date <= EndDate);
            }
        }

        private void OnExpectedBirthDateChanged()
        {
            // A detached entity keeps whatever week dates were set directly; only attached
            // entities recalculate them.
            if (EntityState == EntityState.Detached) return;
            // Steps back to the Sunday starting the birth week: a Wednesday (DayOfWeek 3) goes
            // back three days, and a Sunday stays as it is.
            ExpectedWeekOfChildbirth = ExpectedBirthDate.DayOfWeek == System.DayOfWeek.Sunday ? ExpectedBirthDate : ExpectedBirthDate.AddDays(-(int)ExpectedBirthDate.DayOfWeek);
            // Example: week of childbirth Sunday 20th, qualifying week starts 105 days earlier,
            // also a Sunday.
            QualifyingWeek = ExpectedWeekOfChildbirth.AddDays(-105);
        }

        /// <summary>
        /// Any state other than Unchanged counts, so Added, Modified, Deleted and Detached entities
        /// all report true.
        /// </summary>
        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        public void OnChanged()
        {
            // A locked leave keeps its stored earnings; payments below are still recalculated
            // against them.
            if (!IsStatutoryPaySettingsLocked)
            {
                CalculateAverageWeeklyEarnings();
            }
            // Takes open payslips that already carry this leave's payment or that overlap its pay
            // dates, earliest period end first, so the last step recalculates the earliest one.
            var payslips =
                (from e in Employee.Payslips
                 where e.IsOpen && (IsAppliedTo(e) || IsRelevantTo(e))
                 orderby e.Period.EndDate ascending
                 select e).ToList();
            // With no matching payslip nothing is created, detached or recalculated.
            if (!payslips.Any()) return;
            foreach (var payslip in payslips)
            {
                var isRelevant = IsRelevantTo(payslip);
                var leave = payslip.OrdinaryStatutoryPaternityPayPayments.FirstOrDefault(e => e.OrdinaryPaternityLeaveId == Id);
                // The payslip's own flag is saved and forced on while its payment changes, then
                // restored only if it was off, so a payslip already disabled stays disabled.
                var isCalculationDisabled = payslip.IsCalculationDisabled;
                if (!isCalculationDisabled)
                {
                    payslip.IsCalculationDisabled = true;
                }
                // Overlapping with no payment creates and calculates one; a payment on a payslip
                // no longer overlapped is detached; an existing payment on an overlapped payslip
                // is recalculated. The fourth combination cannot occur, because the query only
                // returns payslips that either overlap or already carry the payment.
                if (isRelevant && leave == null)
                {
                    leave = new OrdinaryStatutoryPaternityPayPayment { OrdinaryPaternityLeave = this, Payslip = payslip };
                    leave.Calculate(false);
                }
                else if (!isRelevant && leave != null)
                {
                    leave.Payslip = null;
                }
                else if (leave != null)
                {
                    leave.Calculate(false);
                }
                if (!isCalculationDisabled)
                {
                    payslip.IsCalculationDisabled = false;
                }
            }
            // Only the earliest selected payslip is recalculated here, after all payments are
            // settled.
            payslips.First().Calculate(false);
        }

        /// <summary>
        /// Inclusive overlap test between the pay dates and the payslip period, for the same
        /// employee. Example: StartDate 1st with pay weeks gives pay start 7th, so a period of the
        /// 1st to the 6th is not relevant.
        /// </summary>
        public bool IsRelevantTo(Payslip payslip)
        {
            return
                EmployeeId == payslip.EmployeeId &&
                StatutoryPayStartDate <= payslip.Period.EndDate &&
                EndDate >= payslip.Period.StartDate;
        }

        public bool IsAppliedTo(Payslip payslip)
        {
            // Matches by Id, so it relies on the payment's foreign key holding this leave's Id.
            return payslip.OrdinaryStatutoryPaternityPayPayments.Any(e => e.OrdinaryPaternityLeaveId == Id);
        }

        #endregion
        #region Business Logic

        public void CalculateAverageWeeklyEarnings()
        {
            // The Saturday that ends the qualifying week.
            var qualifyingGrossEarningsEndDate = QualifyingWeek.AddDays(6);
            // The end of the earnings window becomes the pay date of the latest closed payslip
            // paid by that Saturday. Failing that, it is the latest past payslip's pay date. With
            // neither, the Saturday itself is used.
            var currentPayslip =
                Employee.Payslips
                    .Where(e => !e.IsOpen && e.PayDate <= qualifyingGrossEarningsEndDate)
                    .OrderByDescending(e => e.PayDate)
                    .FirstOrDefault();
            if (currentPayslip != null)
            {
                qualifyingGrossEarningsEndDate = currentPayslip.PayDate.Value;
            }
            else
            {
                var latestPastPayslip =
                    Employee.PastPayslips
                        .Where(e => e.PayDate <= qualifyingGrossEarningsEndDate)
                        .OrderByDescending(e => e.PayDate)
                        .FirstOrDefault();
                if (latestPastPayslip != null)
                {
                    qualifyingGrossEarningsEndDate = latestPastPayslip.PayDate;
                }
            }
            // An eight-week window that excludes its start date and includes its end date.
            var qualifyingGrossEarningsStartDate = qualifyingGrossEarningsEndDate.AddDays(-56);
            // Combines closed payslips with past payslips in the window. A closed payslip without
            // a pay date fails the date comparisons, so PayDate.Value is only read for dated ones.
            var qualifyingGrossEarnings =
                Employee.Payslips
                    .Where(
                        e =>
                        !e.IsOpen && e.PayDate > qualifyingGrossEarningsStartDate &&
                        e.PayDate <= qualifyingGrossEarningsEndDate)
                    .Select(e => new { e.NicablePay, PayDate = e.PayDate.Value })
                    .Concat(Employee.PastPayslips
                        .Where(
                            e => e.PayDate > qualifyingGrossEarningsStartDate && e.PayDate <= qualifyingGrossEarningsEndDate)
                        .Select(e => new { e.NicablePay, e.PayDate }))
                    .ToList();
            var qualifyingEarningsSum = qualifyingGrossEarnings.Sum(e => e.NicablePay);
            // No earnings in the window, including an empty window, gives zero without choosing a
            // basis.
            if (qualifyingEarningsSum == 0)
            {
                AverageWeeklyEarnings = 0;
                return;
            }
            // The weekly divisor is used when the employee's period type is known and not monthly.
            // It is also used when the period type is unknown and some closed payslip in the
            // window is not monthly. A monthly employee takes the monthly formula, and so does an
            // employee with no period type whose window holds only monthly or no closed payslips,
            // because All is true on an empty set.
            if (
                (Employee.PeriodType == null || Employee.PeriodType.PeriodTypeBasisId != PeriodTypeBasisId.Monthly) &&
                (Employee.PeriodType != null ||
                 !Employee.Payslips.Where(
                     e =>
                     !e.IsOpen && e.PayDate > qualifyingGrossEarningsStartDate && e.PayDate <= qualifyingGrossEarningsEndDate)
                     .All(e => e.Period.Type.PeriodTypeBasisId == PeriodTypeBasisId.Monthly)))
            {
                // Example: 4000 over eight weeks gives 500.
                AverageWeeklyEarnings = qualifyingEarningsSum / 8;
                return;
            }
            // Example: 4000 / 2 = 2000, times 0.2307692… gives about 461.54.
            AverageWeeklyEarnings = qualifyingEarningsSum / 2 * 0.2307692307692307692307692308m;
        }
        
        internal decimal GetUsedAverageWeeklyEarnings()
        {
            // The override wins whenever the calculated figure is switched off, even if it is
            // zero.
            if (!IsUsingCalculatedAverageWeeklyEarnings)
                return OverridingAverageWeeklyEarnings;
            return AverageWeeklyEarnings;
        }

        internal static bool IsQualifyingAverageWeeklyEarnings(decimal averageWeeklyEarnings, DateTime birthDate)
        {
            // Limits are checked in the collection's enumeration order; the first entry whose key
            // date is on or after the birth date decides, comparing earnings with that entry's
            // value inclusively.
            foreach (var applicableLowerEarningsLimit in Constants.Ospp.ApplicableLowerEarningsLimits)
            {
                if (birthDate <= applicableLowerEarningsLimit.Key)
                    return averageWeeklyEarnings >= applicableLowerEarningsLimit.Value;
            }
            // A birth date later than every key never qualifies.
            return false;
        }
        
        internal bool IsOverKeepInTouchAllowance(DateTime weekEndDate)
        {
            // Keep-in-touch days of this leave up to the week end; the result is true when one
            // falls in the seven days after weekEndDate minus 7 up to weekEndDate.
            var keepInTouchDays = Days.Where(e => e.Date <= weekEndDate && e.IsKeepInTouchDay);
            return
                keepInTouchDays.Any(e => e.Date > weekEndDate.AddDays(-7)) &&
                keepInTouchDays.Count() > 0;
        }

        internal bool IsClashingWithSspPayDays(DateTime weekEndDate)
        {
            // True when any day of this leave in the seven days ending weekEndDate (start
            // exclusive, end inclusive) is an SSP pay day.
            return Days.Any(e => e.Date > weekEndDate.AddDays(-7) && e.Date <= weekEndDate && e.IsSspPayDay);
        }
        
        public void Delete()
        {
            // Each covered day keeps its parenting-leave flag only if another leave of the
            // employee also covers that date; Days is read before the entity is deleted.
            foreach (var day in Days)
            {
                day.IsParentingLeave =
                    Employee.IParentingLeaves.Any(e => e != this && e.EndDate >= day.Date && e.StartDate <= day.Date);
            }
            // Takes a snapshot first so the loop is unaffected if detaching a payment changes the
            // collection.
            foreach (var statutoryPaternityPayPayment in OrdinaryStatutoryPaternityPayPayments.ToList())
            {
                statutoryPaternityPayPayment.Payslip = null;
            }
            // Deletion goes through the employee's context, so Employee must be loaded.
            Employee.Context.DeleteObject(this);
        }

        #endregion
        #region IEntity

        /// <summary>
        /// Explicit interface member that passes EntityFramework's tracking state through to
        /// IEntity callers.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }

        #endregion
        #region ProgressBarViewModel

        public string Type
        {
            // Fixed display label, the same for every instance.
            get { return "Ordinary Paternity Leave"; }
        }

        #endregion
    }
}
