/*
 * Maps the BrightPayModel entity for one employee's ordinary paternity leave for adoption, and
 * keeps its statutory pay payments in step with the employee's open payslips. Setting MatchingDate
 * also moves MatchingWeek back to the Sunday on or before it, and CalculateAverageWeeklyEarnings
 * reads MatchingWeek to place its earnings window. OnChanged first refreshes AverageWeeklyEarnings
 * unless the pay settings are locked, then adds, detaches or recalculates one payment per affected
 * open payslip. Delete reverses that work: it clears day flags that no other leave covers and
 * detaches payments before removing the entity from the context.
 */
namespace Belvovan.UK.BrightPay.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="OrdinaryPaternityLeaveForAdoption")]
    public partial class OrdinaryPaternityLeaveForAdoption : EntityObject, IParentingLeave, IEntity {
        /// <summary>
        /// New instances start on UsePayWeeks, so StatutoryPayStartDate is StartDate plus six days
        /// until another method is chosen.
        /// </summary>
        private long _StatutoryPaymentMethodId = Data.StatutoryPaymentMethodId.UsePayWeeks;
        /// <summary>
        /// Defaults to true, so GetUsedAverageWeeklyEarnings returns the calculated
        /// AverageWeeklyEarnings rather than the override until this is cleared.
        /// </summary>
        private bool _IsUsingCalculatedAverageWeeklyEarnings = true;

        /// <summary>
        /// Entity key. Each scalar setter below follows the same pattern: it does nothing when the
        /// value is unchanged, and otherwise runs the Changing hook, reports the change to Entity
        /// Framework, stores the value and runs the Changed hook.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id {
            get {
                return _Id;
            }
            set {
                if (_Id != value) {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// Compared with OrdinaryPaternityLeaveForAdoptionId on payments to find which payments
        /// belong to this leave.
        /// </summary>
        private long _Id;
        partial void OnIdChanging(long value);
        partial void OnIdChanged();
    
        /// <summary>
        /// Foreign key value that IsRelevantTo compares with the payslip's EmployeeId.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long EmployeeId {
            get {
                return _EmployeeId;
            }
            set {
                if (_EmployeeId != value) {
                    OnEmployeeIdChanging(value);
                    ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeId");
                    OnEmployeeIdChanged();
                }
            }
        }
        private long _EmployeeId;
        partial void OnEmployeeIdChanging(long value);
        partial void OnEmployeeIdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime MatchingDate {
            get {
                return _MatchingDate;
            }
            set {
                if (_MatchingDate != value) {
                    OnMatchingDateChanging(value);
                    ReportPropertyChanging("MatchingDate");
                    _MatchingDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MatchingDate");
                    // The OnMatchingDateChanged body below recomputes MatchingWeek from the new
                    // date, so MatchingWeek is derived state.
                    OnMatchingDateChanged();
                }
            }
        }
        private global::System.DateTime _MatchingDate;
        partial void OnMatchingDateChanging(global::System.DateTime value);
        partial void OnMatchingDateChanged();
    
        /// <summary>
        /// Holds the Sunday on or before MatchingDate. CalculateAverageWeeklyEarnings uses it to
        /// find the end of the earnings window.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime MatchingWeek {
            get {
                return _MatchingWeek;
            }
            set {
                if (_MatchingWeek != value) {
                    OnMatchingWeekChanging(value);
                    ReportPropertyChanging("MatchingWeek");
                    _MatchingWeek = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MatchingWeek");
                    OnMatchingWeekChanged();
                }
            }
        }
        private global::System.DateTime _MatchingWeek;
        partial void OnMatchingWeekChanging(global::System.DateTime value);
        partial void OnMatchingWeekChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime PlacementDate {
            get {
                return _PlacementDate;
            }
            set {
                if (_PlacementDate != value) {
                    OnPlacementDateChanging(value);
                    ReportPropertyChanging("PlacementDate");
                    _PlacementDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PlacementDate");
                    OnPlacementDateChanged();
                }
            }
        }
        private global::System.DateTime _PlacementDate;
        partial void OnPlacementDateChanging(global::System.DateTime value);
        partial void OnPlacementDateChanged();

        /// <summary>
        /// StartDate and EndDate are both inclusive and bound the Days this leave covers.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime StartDate {
            get {
                return _StartDate;
            }
            set {
                if (_StartDate != value) {
                    OnStartDateChanging(value);
                    ReportPropertyChanging("StartDate");
                    _StartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartDate");
                    OnStartDateChanged();
                }
            }
        }
        private global::System.DateTime _StartDate;
        partial void OnStartDateChanging(global::System.DateTime value);
        partial void OnStartDateChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime EndDate {
            get {
                return _EndDate;
            }
            set {
                if (_EndDate != value) {
                    OnEndDateChanging(value);
                    ReportPropertyChanging("EndDate");
                    _EndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EndDate");
                    OnEndDateChanged();
                }
            }
        }
        private global::System.DateTime _EndDate;
        partial void OnEndDateChanging(global::System.DateTime value);
        partial void OnEndDateChanged();

        /// <summary>
        /// Chooses between the pay-week and start-date rules in StatutoryPayStartDate.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long StatutoryPaymentMethodId {
            get {
                return _StatutoryPaymentMethodId;
            }
            set {
                if (_StatutoryPaymentMethodId != value) {
                    OnStatutoryPaymentMethodIdChanging(value);
                    ReportPropertyChanging("StatutoryPaymentMethodId");
                    _StatutoryPaymentMethodId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StatutoryPaymentMethodId");
                    OnStatutoryPaymentMethodIdChanged();
                }
            }
        }
        partial void OnStatutoryPaymentMethodIdChanging(long value);
        partial void OnStatutoryPaymentMethodIdChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsUsingCalculatedAverageWeeklyEarnings {
            get {
                return _IsUsingCalculatedAverageWeeklyEarnings;
            }
            set {
                if (_IsUsingCalculatedAverageWeeklyEarnings != value) {
                    OnIsUsingCalculatedAverageWeeklyEarningsChanging(value);
                    ReportPropertyChanging("IsUsingCalculatedAverageWeeklyEarnings");
                    _IsUsingCalculatedAverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUsingCalculatedAverageWeeklyEarnings");
                    OnIsUsingCalculatedAverageWeeklyEarningsChanged();
                }
            }
        }
        partial void OnIsUsingCalculatedAverageWeeklyEarningsChanging(bool value);
        partial void OnIsUsingCalculatedAverageWeeklyEarningsChanged();

        /// <summary>
        /// The only nullable scalar here. The string is stored as given and is not parsed anywhere
        /// in this class.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string AdditionalEarningsRecords {
            get {
                return _AdditionalEarningsRecords;
            }
            set {
                if (_AdditionalEarningsRecords != value) {
                    OnAdditionalEarningsRecordsChanging(value);
                    ReportPropertyChanging("AdditionalEarningsRecords");
                    // Passing true as the second argument lets null through as a valid value,
                    // which matches IsNullable=true on the column.
                    _AdditionalEarningsRecords = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AdditionalEarningsRecords");
                    OnAdditionalEarningsRecordsChanged();
                }
            }
        }
        private string _AdditionalEarningsRecords;
        partial void OnAdditionalEarningsRecordsChanging(string value);
        partial void OnAdditionalEarningsRecordsChanged();

        /// <summary>
        /// Written by CalculateAverageWeeklyEarnings. It is used only while
        /// IsUsingCalculatedAverageWeeklyEarnings is true.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal AverageWeeklyEarnings {
            get {
                return _AverageWeeklyEarnings;
            }
            set {
                if (_AverageWeeklyEarnings != value) {
                    OnAverageWeeklyEarningsChanging(value);
                    ReportPropertyChanging("AverageWeeklyEarnings");
                    _AverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AverageWeeklyEarnings");
                    OnAverageWeeklyEarningsChanged();
                }
            }
        }
        private decimal _AverageWeeklyEarnings;
        partial void OnAverageWeeklyEarningsChanging(decimal value);
        partial void OnAverageWeeklyEarningsChanged();

        /// <summary>
        /// Value that GetUsedAverageWeeklyEarnings returns in place of the calculated figure when
        /// IsUsingCalculatedAverageWeeklyEarnings is false.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal OverridingAverageWeeklyEarnings {
            get {
                return _OverridingAverageWeeklyEarnings;
            }
            set {
                if (_OverridingAverageWeeklyEarnings != value) {
                    OnOverridingAverageWeeklyEarningsChanging(value);
                    ReportPropertyChanging("OverridingAverageWeeklyEarnings");
                    _OverridingAverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OverridingAverageWeeklyEarnings");
                    OnOverridingAverageWeeklyEarningsChanged();
                }
            }
        }
        private decimal _OverridingAverageWeeklyEarnings;
        partial void OnOverridingAverageWeeklyEarningsChanging(decimal value);
        partial void OnOverridingAverageWeeklyEarningsChanged();

        /// <summary>
        /// When true, OnChanged skips recalculating AverageWeeklyEarnings, so the stored figure
        /// stays as it is.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsStatutoryPaySettingsLocked {
            get {
                return _IsStatutoryPaySettingsLocked;
            }
            set {
                if (_IsStatutoryPaySettingsLocked != value) {
                    OnIsStatutoryPaySettingsLockedChanging(value);
                    ReportPropertyChanging("IsStatutoryPaySettingsLocked");
                    _IsStatutoryPaySettingsLocked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsStatutoryPaySettingsLocked");
                    OnIsStatutoryPaySettingsLockedChanged();
                }
            }
        }
        private bool _IsStatutoryPaySettingsLocked;
        partial void OnIsStatutoryPaySettingsLockedChanging(bool value);
        partial void OnIsStatutoryPaySettingsLockedChanged();
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeeOrdinaryPaternityLeaveForAdoption", "Employee")]
        public Employee Employee {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeOrdinaryPaternityLeaveForAdoption", "Employee").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeOrdinaryPaternityLeaveForAdoption", "Employee").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeOrdinaryPaternityLeaveForAdoption", "Employee");
            }
            set {
                // A null assignment is ignored, so the existing reference is never replaced by
                // null through this setter.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeOrdinaryPaternityLeaveForAdoption", "Employee", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationProperty("BrightPayModel", "OrdinaryPaternityLeaveForAdoptionOrdinaryStatutoryPaternityPayForAdoptionPayment", "OrdinaryStatutoryPaternityPayForAdoptionPayment")]
        public EntityCollection<OrdinaryStatutoryPaternityPayForAdoptionPayment> OrdinaryStatutoryPaternityPayForAdoptionPayments {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OrdinaryStatutoryPaternityPayForAdoptionPayment>("BrightPayModel.OrdinaryPaternityLeaveForAdoptionOrdinaryStatutoryPaternityPayForAdoptionPayment", "OrdinaryStatutoryPaternityPayForAdoptionPayment");
            }
            set {
                // As with the reference setters, assigning null leaves the current collection in
                // place.
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OrdinaryStatutoryPaternityPayForAdoptionPayment>("BrightPayModel.OrdinaryPaternityLeaveForAdoptionOrdinaryStatutoryPaternityPayForAdoptionPayment", "OrdinaryStatutoryPaternityPayForAdoptionPayment", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationProperty("BrightPayModel", "StatutoryPaymentMethodOrdinaryPaternityLeaveForAdoption", "StatutoryPaymentMethod")]
        public StatutoryPaymentMethod StatutoryPaymentMethod {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodOrdinaryPaternityLeaveForAdoption", "StatutoryPaymentMethod").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodOrdinaryPaternityLeaveForAdoption", "StatutoryPaymentMethod").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<StatutoryPaymentMethod> StatutoryPaymentMethodReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodOrdinaryPaternityLeaveForAdoption", "StatutoryPaymentMethod");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodOrdinaryPaternityLeaveForAdoption", "StatutoryPaymentMethod", value);
                }
            }
        }

        /// <summary>
        /// Under UsePayWeeks, pay starts six days after the leave starts; otherwise it starts on
        /// StartDate. For example, a leave starting on a Monday pays from the following Sunday
        /// under UsePayWeeks.
        /// </summary>
        public DateTime StatutoryPayStartDate => StatutoryPaymentMethodId == Data.StatutoryPaymentMethodId.UsePayWeeks ? StartDate.AddDays(6) : StartDate;
        /// <summary>
        /// Employee days that fall between StartDate and EndDate, with both ends included. The
        /// sequence is re-evaluated on each enumeration.
        /// </summary>
        public IEnumerable<Day> Days => Employee.Days.Where(e => e.Date >= StartDate && e.Date <= EndDate);

        /// <summary>
        /// Implements the partial hook that the MatchingDate setter calls after storing the new
        /// value.
        /// </summary>
        partial void OnMatchingDateChanged() {
            // DayOfWeek counts Sunday as 0, so a Wednesday (3) moves back three days to Sunday,
            // and a Sunday stays as it is.
            MatchingWeek = MatchingDate.DayOfWeek == DayOfWeek.Sunday ? MatchingDate : MatchingDate.AddDays(-(int) MatchingDate.DayOfWeek);
        }

        /// <summary>
        /// Every state other than Unchanged counts as changed, including Added, Modified, Deleted
        /// and Detached.
        /// </summary>
        public bool IsChanged() => EntityState != System.Data.Entity.EntityState.Unchanged;

        /// <summary>
        /// Reconciles payments with the employee's open payslips after the leave's dates or
        /// settings change.
        /// </summary>
        public void OnChanged() {
            if (!IsStatutoryPaySettingsLocked) CalculateAverageWeeklyEarnings();

            // Includes open payslips that already carry a payment for this leave, because they may
            // now need it removed. Sorting by period end puts the earliest period first.
            var payslips = Employee.Payslips.Where(e => e.IsOpen && (IsAppliedTo(e) || IsRelevantTo(e))).OrderBy(e => e.Period.EndDate).ToList();
            // With no affected open payslips there is nothing to reconcile and nothing to
            // recalculate.
            if (!payslips.Any()) return;

            foreach (var payslip in payslips) {
                var isRelevant = IsRelevantTo(payslip);

                var payment = payslip.OrdinaryStatutoryPaternityPayForAdoptionPayments.FirstOrDefault(e => e.OrdinaryPaternityLeaveForAdoptionId == Id);
                // Saves the payslip's flag so it can be restored after the payment is changed. A
                // payslip that was already disabled is left disabled.
                var isCalculationDisabled = payslip.IsCalculationDisabled;
                if (!isCalculationDisabled) payslip.IsCalculationDisabled = true;
                // Relevant but without a payment for this leave: a new payment is created, linked
                // to this leave and to the payslip, and calculated.
                if (isRelevant && payment == null) {
                    payment = new OrdinaryStatutoryPaternityPayForAdoptionPayment {
                        OrdinaryPaternityLeaveForAdoption = this,
                        Payslip = payslip
                    };
                    payment.Calculate(false);
                } else if (!isRelevant && payment != null) {
                    payment.Payslip = null;
                } else if (payment != null) {
                    payment.Calculate(false);
                }
                if (!isCalculationDisabled) payslip.IsCalculationDisabled = false;
            }
            // After the loop, Calculate is called once, on the payslip with the earliest period
            // end.
            payslips.First().Calculate(false);
        }

        /// <summary>
        /// Checks for overlap with the payslip period for the same employee. For example, pay
        /// starting on the 9th overlaps a period running from the 1st to the 7th only if pay starts
        /// on or before the 7th, so that period fails.
        /// </summary>
        public bool IsRelevantTo(Payslip payslip) => EmployeeId == payslip.EmployeeId && StatutoryPayStartDate <= payslip.Period.EndDate && EndDate >= payslip.Period.StartDate;

        /// <summary>
        /// Matches on Id only, so this checks whether the payslip already holds a payment for this
        /// leave.
        /// </summary>
        public bool IsAppliedTo(Payslip payslip) => payslip.OrdinaryStatutoryPaternityPayForAdoptionPayments.Any(e => e.OrdinaryPaternityLeaveForAdoptionId == Id);

        /// <summary>
        /// Averages NICable pay over a 56-day window that ends at the pay date of the last payslip
        /// paid by the end of the matching week.
        /// </summary>
        public void CalculateAverageWeeklyEarnings() {
            // The matching week runs from Sunday to Saturday, so the search limit is the Saturday.
            var windowEndDate = MatchingWeek.AddDays(6);
            // Closed payslips are searched first. A past payslip is used only when no closed
            // payslip qualifies, even if that past payslip has a later pay date.
            var payslip = Employee.Payslips.Where(e => !e.IsOpen && e.PayDate <= windowEndDate).OrderByDescending(e => e.PayDate).FirstOrDefault();
            if (payslip != null) {
                windowEndDate = payslip.PayDate.Value;
            } else {
                var pastPayslip = Employee.PastPayslips.Where(e => e.PayDate <= windowEndDate).OrderByDescending(e => e.PayDate).FirstOrDefault();
                if (pastPayslip != null) windowEndDate = pastPayslip.PayDate;
            }
            // The start is exclusive and the end inclusive, so the window holds exactly 56 days of
            // pay dates.
            var windowStartDate = windowEndDate.AddDays(-56);
            // Closed payslips and past payslips are merged into one list, and their NICable pay is
            // summed across both sources.
            var payslipInfos =
                Employee.Payslips.Where(e => !e.IsOpen && e.PayDate > windowStartDate && e.PayDate <= windowEndDate).Select(e => new {
                    e.NicablePay,
                    EffectiveDate = e.PayDate.Value
                }).Concat(Employee.PastPayslips.Where(e => e.PayDate > windowStartDate && e.PayDate <= windowEndDate).Select(e => new {
                    e.NicablePay,
                    EffectiveDate = e.PayDate
                })).ToList();
            var nicableEarnings = payslipInfos.Sum(e => e.NicablePay);
            // Zero total pay, including an empty window, gives zero earnings and skips the
            // period-basis test.
            if (nicableEarnings == 0) {
                AverageWeeklyEarnings = 0;
            } else if ((Employee.PeriodType != null && Employee.PeriodType.PeriodTypeBasisId == PeriodTypeBasisId.Monthly) || (Employee.PeriodType == null && Employee.Payslips.Where(e => !e.IsOpen && e.PayDate > windowStartDate && e.PayDate <= windowEndDate).All(e => e.Period.Type.PeriodTypeBasisId == PeriodTypeBasisId.Monthly))) {
                // For example, 2000 of pay is halved to 1000, and 1000 times the constant gives
                // about 230.77.
                AverageWeeklyEarnings = nicableEarnings / 2 * 0.2307692307692307692307692308M;
            } else {
                // Otherwise the total is divided by 8, the number of weeks in the 56-day window.
                // For example, 1600 gives 200.
                AverageWeeklyEarnings = nicableEarnings / 8;
            }
        }

        /// <summary>
        /// Chooses between the calculated figure and the manual override according to the flag.
        /// </summary>
        internal decimal GetUsedAverageWeeklyEarnings() => IsUsingCalculatedAverageWeeklyEarnings ? AverageWeeklyEarnings : OverridingAverageWeeklyEarnings;

        /// <summary>
        /// Entries are checked in the collection's enumeration order. The first entry whose key
        /// date is on or after the matching date decides the result by comparing earnings with that
        /// entry's limit.
        /// </summary>
        internal static bool IsQualifyingAverageWeeklyEarnings(decimal averageWeeklyEarnings, DateTime matchingDate) {
            foreach (var item in Constants.Ospp.ApplicableLowerEarningsLimitsForAdoption) {
                if (matchingDate <= item.Key) return averageWeeklyEarnings >= item.Value;
            }
            // A matching date later than every key date never qualifies.
            return false;
        }

        /// <summary>
        /// Returns true when any keep-in-touch day of this leave falls in the seven days ending on
        /// weekEndDate, with both the start excluded and weekEndDate included.
        /// </summary>
        internal bool IsOverKeepInTouchAllowance(DateTime weekEndDate) {
            var days = Days.Where(e => e.Date <= weekEndDate && e.IsKeepInTouchDay);
            return days.Any(e => e.Date > weekEndDate.AddDays(-7)) && days.Count() > 0;
        }

        /// <summary>
        /// Checks the same seven-day span, from weekEndDate minus seven days exclusive to
        /// weekEndDate inclusive, for any day flagged as an SSP pay day.
        /// </summary>
        internal bool IsClashingWithSspPayDays(DateTime weekEndDate) => Days.Any(e => e.Date > weekEndDate.AddDays(-7) && e.Date <= weekEndDate && e.IsSspPayDay);

        /// <summary>
        /// Undoes this leave's effects before the entity itself is removed.
        /// </summary>
        public void Delete() {
            foreach (var day in Days) {
                // A day keeps its parenting-leave flag only if some other parenting leave of the
                // employee still covers it. ReferenceEquals excludes this instance.
                day.IsParentingLeave = Employee.IParentingLeaves.Any(e => !ReferenceEquals(e, this) && e.EndDate >= day.Date && e.StartDate <= day.Date);
            }
            // Iterates over a copied list while each payment's Payslip link is cleared.
            foreach (var payment in OrdinaryStatutoryPaternityPayForAdoptionPayments.ToList()) {
                payment.Payslip = null;
            }
            // Marks the entity for deletion in the employee's context. Nothing is removed from
            // storage until that context saves.
            Employee.Context.DeleteObject(this);
        }

        /// <summary>
        /// Fixed display label for this kind of parenting leave.
        /// </summary>
        public string Type => "Ordinary Paternity Leave (Adoption)";

        /// <summary>
        /// Explicit interface member that exposes the EntityState inherited from EntityObject
        /// through IEntity.
        /// </summary>
        System.Data.Entity.EntityState IEntity.EntityState => EntityState;
    }
}
