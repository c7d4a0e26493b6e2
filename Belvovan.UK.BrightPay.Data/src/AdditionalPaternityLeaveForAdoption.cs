/*
 * Defines an Entity Framework entity for one leave record that belongs to an employee, and derives
 * its pay figures and payslip payments from that record. Each scalar property setter reports
 * changes to the change tracker. Setting MatchingDate or the statutory adoption pay start or end
 * date recalculates the dependent date and week fields, but only once the entity is attached.
 * OnChanged is the main entry point after an edit: it recalculates average weekly earnings unless
 * they are locked, adds, removes or recalculates the payment row on each open payslip this leave
 * touches, and then recalculates the earliest of those payslips. Delete reverses these links
 * before it marks the entity for deletion.
 */
namespace Belvovan.UK.BrightPay.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// IsReference=true makes DataContract serialization keep object identity, so the cyclic
    /// Employee and payment links serialise as references rather than repeating.
    /// </summary>
    [Serializable, DataContract(IsReference=true), EdmEntityType(NamespaceName="BrightPayModel", Name="AdditionalPaternityLeaveForAdoption")]
    public class AdditionalPaternityLeaveForAdoption : EntityObject, IParentingLeave, IEntity
    {
        #region Edm Entity Properties

        /// <summary>
        /// Entity key. Every scalar property below follows the same setter pattern as this one.
        /// </summary>
        private long _Id;
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Assigning the value a property already holds raises no notifications, so the
                // entity is not marked Modified and no derived field is recalculated.
                if (_Id != value)
                {
                    // The change tracker needs ReportPropertyChanging before the field is written
                    // and ReportPropertyChanged after it, so it can record the original value.
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }

        private long _EmployeeId;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public long EmployeeId
        {
            get { return _EmployeeId; }
            set
            {
                if (_EmployeeId != value)
                {
                    this.ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeId");
                }
            }
        }

        /// <summary>
        /// Drives MatchingWeek through OnMatchingDateChanged, and is the date passed to
        /// IsQualifyingAverageWeeklyEarnings by callers.
        /// </summary>
        private DateTime _MatchingDate;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public DateTime MatchingDate
        {
            get { return _MatchingDate; }
            set
            {
                if (_MatchingDate != value)
                {
                    this.ReportPropertyChanging("MatchingDate");
                    _MatchingDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("MatchingDate");
                    // Runs after ReportPropertyChanged, so the hook reads the new MatchingDate
                    // when it sets MatchingWeek.
                    OnMatchingDateChanged();
                }
            }
        }

        /// <summary>
        /// Normally the Sunday on or before MatchingDate. Only an attached entity recomputes it, so
        /// a detached one keeps whatever value is assigned. CalculateAverageWeeklyEarnings anchors
        /// its earnings window on this value.
        /// </summary>
        private DateTime _MatchingWeek;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public DateTime MatchingWeek
        {
            get { return _MatchingWeek; }
            set
            {
                if (_MatchingWeek != value)
                {
                    this.ReportPropertyChanging("MatchingWeek");
                    _MatchingWeek = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("MatchingWeek");
                }
            }
        }

        private DateTime _PlacementDate;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public DateTime PlacementDate
        {
            get { return _PlacementDate; }
            set
            {
                if (_PlacementDate != value)
                {
                    this.ReportPropertyChanging("PlacementDate");
                    _PlacementDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PlacementDate");
                }
            }
        }

        private DateTime _StatutoryAdoptionPayStartDate;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public DateTime StatutoryAdoptionPayStartDate
        {
            get { return _StatutoryAdoptionPayStartDate; }
            set
            {
                if (_StatutoryAdoptionPayStartDate != value)
                {
                    this.ReportPropertyChanging("StatutoryAdoptionPayStartDate");
                    _StatutoryAdoptionPayStartDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StatutoryAdoptionPayStartDate");
                    // A new start date moves LastDayOfApp and therefore also changes the weeks
                    // remaining.
                    OnStatutoryAdoptionPayStartDateChanged();
                }
            }
        }

        private DateTime _StatutoryAdoptionPayEndDate;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public DateTime StatutoryAdoptionPayEndDate
        {
            get { return _StatutoryAdoptionPayEndDate; }
            set
            {
                if (_StatutoryAdoptionPayEndDate != value)
                {
                    this.ReportPropertyChanging("StatutoryAdoptionPayEndDate");
                    _StatutoryAdoptionPayEndDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StatutoryAdoptionPayEndDate");
                    // Only the weeks remaining depend on the end date; LastDayOfApp is left as it
                    // is.
                    OnStatutoryAdoptionPayEndDateChanged();
                }
            }
        }

        /// <summary>
        /// Derived as StatutoryAdoptionPayStartDate plus 272 days, counting the start day as the
        /// first of 273.
        /// </summary>
        private DateTime _LastDayOfApp;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public DateTime LastDayOfApp
        {
            get { return _LastDayOfApp; }
            set
            {
                if (_LastDayOfApp != value)
                {
                    this.ReportPropertyChanging("LastDayOfApp");
                    _LastDayOfApp = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("LastDayOfApp");
                }
            }
        }

        /// <summary>
        /// Whole weeks from StatutoryAdoptionPayEndDate to LastDayOfApp, never below zero.
        /// </summary>
        private int _NumberOfWeeksOfAppRemaining;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public int NumberOfWeeksOfAppRemaining
        {
            get { return _NumberOfWeeksOfAppRemaining; }
            set
            {
                if (_NumberOfWeeksOfAppRemaining != value)
                {
                    this.ReportPropertyChanging("NumberOfWeeksOfAppRemaining");
                    _NumberOfWeeksOfAppRemaining = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NumberOfWeeksOfAppRemaining");
                }
            }
        }

        private Nullable<DateTime> _AdopterReturnToWorkDate;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public Nullable<DateTime> AdopterReturnToWorkDate
        {
            get { return _AdopterReturnToWorkDate; }
            set
            {
                if (_AdopterReturnToWorkDate != value)
                {
                    this.ReportPropertyChanging("AdopterReturnToWorkDate");
                    _AdopterReturnToWorkDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AdopterReturnToWorkDate");
                }
            }
        }

        private Boolean _IsAdopterDeceased;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public Boolean IsAdopterDeceased
        {
            get { return _IsAdopterDeceased; }
            set
            {
                if (_IsAdopterDeceased != value)
                {
                    this.ReportPropertyChanging("IsAdopterDeceased");
                    _IsAdopterDeceased = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsAdopterDeceased");
                }
            }
        }

        private String _PartnerNationalInsuranceNumber;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public String PartnerNationalInsuranceNumber
        {
            get { return _PartnerNationalInsuranceNumber; }
            set
            {
                if (_PartnerNationalInsuranceNumber != value)
                {
                    this.ReportPropertyChanging("PartnerNationalInsuranceNumber");
                    // The second argument to SetValidValue allows a null string. The other string
                    // properties use the same argument.
                    _PartnerNationalInsuranceNumber = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("PartnerNationalInsuranceNumber");
                }
            }
        }

        private String _PartnerName;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public String PartnerName
        {
            get { return _PartnerName; }
            set
            {
                if (_PartnerName != value)
                {
                    this.ReportPropertyChanging("PartnerName");
                    _PartnerName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("PartnerName");
                }
            }
        }

        private String _PartnerMiddleName;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public String PartnerMiddleName
        {
            get { return _PartnerMiddleName; }
            set
            {
                if (_PartnerMiddleName != value)
                {
                    this.ReportPropertyChanging("PartnerMiddleName");
                    _PartnerMiddleName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("PartnerMiddleName");
                }
            }
        }

        private String _PartnerSurname;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public String PartnerSurname
        {
            get { return _PartnerSurname; }
            set
            {
                if (_PartnerSurname != value)
                {
                    this.ReportPropertyChanging("PartnerSurname");
                    _PartnerSurname = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("PartnerSurname");
                }
            }
        }

        private DateTime _StartDate;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public DateTime StartDate
        {
            get { return _StartDate; }
            set
            {
                if (_StartDate != value)
                {
                    this.ReportPropertyChanging("StartDate");
                    _StartDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartDate");
                }
            }
        }

        private DateTime _EndDate;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public DateTime EndDate
        {
            get { return _EndDate; }
            set
            {
                if (_EndDate != value)
                {
                    this.ReportPropertyChanging("EndDate");
                    _EndDate = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EndDate");
                }
            }
        }

        /// <summary>
        /// A newly constructed entity starts with the UsePayWeeks method, which also shifts
        /// StatutoryPayStartDate six days past StartDate until another method is chosen.
        /// </summary>
        private long _StatutoryPaymentMethodId = Data.StatutoryPaymentMethodId.UsePayWeeks;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public long StatutoryPaymentMethodId
        {
            get { return _StatutoryPaymentMethodId; }
            set
            {
                if (_StatutoryPaymentMethodId != value)
                {
                    this.ReportPropertyChanging("StatutoryPaymentMethodId");
                    _StatutoryPaymentMethodId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StatutoryPaymentMethodId");
                }
            }
        }

        /// <summary>
        /// Starts true, so GetUsedAverageWeeklyEarnings returns the calculated figure unless a
        /// caller switches to the override.
        /// </summary>
        private Boolean _IsUsingCalculatedAverageWeeklyEarnings = true;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public Boolean IsUsingCalculatedAverageWeeklyEarnings
        {
            get { return _IsUsingCalculatedAverageWeeklyEarnings; }
            set
            {
                if (_IsUsingCalculatedAverageWeeklyEarnings != value)
                {
                    this.ReportPropertyChanging("IsUsingCalculatedAverageWeeklyEarnings");
                    _IsUsingCalculatedAverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsUsingCalculatedAverageWeeklyEarnings");
                }
            }
        }

        private String _AdditionalEarningsRecords;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public String AdditionalEarningsRecords
        {
            get { return _AdditionalEarningsRecords; }
            set
            {
                if (_AdditionalEarningsRecords != value)
                {
                    this.ReportPropertyChanging("AdditionalEarningsRecords");
                    _AdditionalEarningsRecords = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("AdditionalEarningsRecords");
                }
            }
        }

        /// <summary>
        /// Written by CalculateAverageWeeklyEarnings and kept unrounded. It is only used while
        /// IsUsingCalculatedAverageWeeklyEarnings is true.
        /// </summary>
        private Decimal _AverageWeeklyEarnings;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public Decimal AverageWeeklyEarnings
        {
            get { return _AverageWeeklyEarnings; }
            set
            {
                if (_AverageWeeklyEarnings != value)
                {
                    this.ReportPropertyChanging("AverageWeeklyEarnings");
                    _AverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AverageWeeklyEarnings");
                }
            }
        }

        /// <summary>
        /// Manual figure returned by GetUsedAverageWeeklyEarnings when
        /// IsUsingCalculatedAverageWeeklyEarnings is false. No code here recalculates it.
        /// </summary>
        private Decimal _OverridingAverageWeeklyEarnings;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public Decimal OverridingAverageWeeklyEarnings
        {
            get { return _OverridingAverageWeeklyEarnings; }
            set
            {
                if (_OverridingAverageWeeklyEarnings != value)
                {
                    this.ReportPropertyChanging("OverridingAverageWeeklyEarnings");
                    _OverridingAverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("OverridingAverageWeeklyEarnings");
                }
            }
        }

        /// <summary>
        /// When true, OnChanged skips CalculateAverageWeeklyEarnings, so the stored average keeps
        /// its value through later edits.
        /// </summary>
        private Boolean _IsStatutoryPaySettingsLocked;
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember]
        public Boolean IsStatutoryPaySettingsLocked
        {
            get { return _IsStatutoryPaySettingsLocked; }
            set
            {
                if (_IsStatutoryPaySettingsLocked != value)
                {
                    this.ReportPropertyChanging("IsStatutoryPaySettingsLocked");
                    _IsStatutoryPaySettingsLocked = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsStatutoryPaySettingsLocked");
                }
            }
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Payment rows created by OnChanged, one per open payslip the leave covers.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "AdditionalPaternityLeaveForAdoptionAdditionalStatutoryPaternityPayForAdoptionPayment", "AdditionalStatutoryPaternityPayForAdoptionPayment")]
        public EntityCollection<AdditionalStatutoryPaternityPayForAdoptionPayment> AdditionalStatutoryPaternityPayForAdoptionPayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdditionalStatutoryPaternityPayForAdoptionPayment>("BrightPayModel.AdditionalPaternityLeaveForAdoptionAdditionalStatutoryPaternityPayForAdoptionPayment", "AdditionalStatutoryPaternityPayForAdoptionPayment");
            }
            set
            {
                // Assigning null is ignored and leaves the current collection in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdditionalStatutoryPaternityPayForAdoptionPayment>("BrightPayModel.AdditionalPaternityLeaveForAdoptionAdditionalStatutoryPaternityPayForAdoptionPayment", "AdditionalStatutoryPaternityPayForAdoptionPayment", value);
                }
            }
        }

        /// <summary>
        /// Most methods below dereference Employee without a check, so the relationship must be set
        /// or loaded before Days, OnChanged, CalculateAverageWeeklyEarnings or Delete are used.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeeAdditionalPaternityLeaveForAdoption", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAdditionalPaternityLeaveForAdoption", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAdditionalPaternityLeaveForAdoption", "Employee").Value = value;
            }
        }

        /// <summary>
        /// Hidden from property grids. It exposes the underlying reference so callers can load or
        /// inspect it.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAdditionalPaternityLeaveForAdoption", "Employee");
            }
            set
            {
                // As with the collection setter, null is ignored rather than clearing the
                // reference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeAdditionalPaternityLeaveForAdoption", "Employee", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "StatutoryPaymentMethodAdditionalPaternityLeaveForAdoption", "StatutoryPaymentMethod")]
        public StatutoryPaymentMethod StatutoryPaymentMethod
        {
            get
            {
                // Returns the related StatutoryPaymentMethod through the same relationship name as
                // the reference property below.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodAdditionalPaternityLeaveForAdoption", "StatutoryPaymentMethod").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodAdditionalPaternityLeaveForAdoption", "StatutoryPaymentMethod").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMember]
        public EntityReference<StatutoryPaymentMethod> StatutoryPaymentMethodReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodAdditionalPaternityLeaveForAdoption", "StatutoryPaymentMethod");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<StatutoryPaymentMethod>("BrightPayModel.StatutoryPaymentMethodAdditionalPaternityLeaveForAdoption", "StatutoryPaymentMethod", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Used by IsRelevantTo as the first day a payslip can be affected by this leave.
        /// </summary>
        public DateTime StatutoryPayStartDate
        {
            // With UsePayWeeks, a StartDate on a Monday gives the following Sunday, six days
            // later. Any other method returns StartDate unchanged.
            get { return StatutoryPaymentMethodId != Data.StatutoryPaymentMethodId.UsePayWeeks ? StartDate : StartDate.AddDays(6); }
        }

        /// <summary>
        /// Both ends are inclusive. The query is lazy, so each enumeration reads Employee.Days
        /// again with the current StartDate and EndDate.
        /// </summary>
        public IEnumerable<Day> Days
        {
            get
            {
                return Employee.Days.Where(e => (e.Date >= StartDate) && (e.Date <= EndDate));
            }
        }

        private void OnMatchingDateChanged()
        {
            // Changes made while detached leave MatchingWeek untouched.
            if (EntityState == EntityState.Detached)
                return;
            // DayOfWeek counts Sunday as 0, so a Wednesday (3) moves back 3 days to the Sunday
            // before it. The result is always the Sunday on or before MatchingDate.
            MatchingWeek = MatchingDate.DayOfWeek == DayOfWeek.Sunday ? MatchingDate : MatchingDate.AddDays(-(int)MatchingDate.DayOfWeek);
        }

        private void OnStatutoryAdoptionPayStartDateChanged()
        {
            if (EntityState == EntityState.Detached)
                return;
            // Example: a start on day N gives day N+272. LastDayOfApp is assigned before the next
            // line, which depends on it.
            LastDayOfApp = StatutoryAdoptionPayStartDate.AddDays(273).AddDays(-1);
            // Example: if LastDayOfApp is 20 days after the end date, 20/7 is about 2.86 and
            // floors to 2. An end date later than LastDayOfApp gives a negative value that is
            // clamped to 0.
            NumberOfWeeksOfAppRemaining = Math.Max(0, (int)Math.Floor(LastDayOfApp.Subtract(StatutoryAdoptionPayEndDate).TotalDays / 7));
        }

        private void OnStatutoryAdoptionPayEndDateChanged()
        {
            if (EntityState == EntityState.Detached)
                return;
            // Uses the stored LastDayOfApp, which only the start date hook updates.
            NumberOfWeeksOfAppRemaining = Math.Max(0, (int)Math.Floor(LastDayOfApp.Subtract(StatutoryAdoptionPayEndDate).TotalDays / 7));
        }

        public Boolean IsChanged()
        {
            // Added, Modified, Deleted and Detached all count as changed.
            return EntityState != EntityState.Unchanged;
        }

        public void OnChanged()
        {
            // Recalculated first because payment calculations may read the average.
            if (!IsStatutoryPaySettingsLocked)
                CalculateAverageWeeklyEarnings();
            // Picks open payslips that either already carry a payment for this leave or overlap
            // it. Those already carrying one still get a chance to have it removed. Sorting by
            // period end makes First the earliest payslip.
            var payslips = Employee.Payslips
                .Where(e => e.IsOpen && (IsAppliedTo(e) || IsRelevantTo(e)))
                .OrderBy(e => e.Period.EndDate)
                .ToList();
            // Nothing to synchronise; this also keeps payslips.First() below from being called on
            // an empty list.
            if (!payslips.Any())
                return;
            foreach (var payslip in payslips)
            {
                var isRelevant = IsRelevantTo(payslip);
                // Matched on the foreign key Id rather than the navigation property.
                var payment = payslip.AdditionalStatutoryPaternityPayForAdoptionPayments.FirstOrDefault(e => e.AdditionalPaternityLeaveForAdoptionId == Id);
                // Saves the payslip's own flag and disables calculation while payments change.
                // Only a payslip that was enabled on entry is re-enabled afterwards, so one
                // already disabled stays disabled.
                var isCalculationDisabled = payslip.IsCalculationDisabled;
                if (!isCalculationDisabled)
                    payslip.IsCalculationDisabled = true;
                // Three cases: relevant with no payment creates one, no longer relevant with a
                // payment unlinks it, and relevant with a payment recalculates it. The payslip
                // filter rules out the fourth case, neither relevant nor holding a payment.
                if (isRelevant && (payment == null))
                {
                    // Setting both navigation properties links the new payment to this leave and
                    // to the payslip before it is calculated.
                    payment = new AdditionalStatutoryPaternityPayForAdoptionPayment
                    {
                        AdditionalPaternityLeaveForAdoption = this,
                        Payslip = payslip
                    };
                    payment.Calculate(calculateIfInScheduledPayslip: false);
                }
                else if (!isRelevant && (payment != null))
                {
                    // Clearing Payslip detaches the payment from the payslip instead of deleting
                    // it here.
                    payment.Payslip = null;
                }
                else if (payment != null)
                {
                    payment.Calculate(calculateIfInScheduledPayslip: false);
                }
                if (!isCalculationDisabled)
                    payslip.IsCalculationDisabled = false;
            }
            // One full calculation of the earliest affected payslip, run after every payment row
            // is in place.
            payslips.First().Calculate(calculateOnlyIfRequiresUpdate: false);
        }

        public Boolean IsRelevantTo(Payslip payslip)
        {
            // Inclusive overlap test. A payslip period that ends the day before
            // StatutoryPayStartDate, or starts the day after EndDate, is not relevant. A payslip
            // for another employee never is.
            return (EmployeeId == payslip.EmployeeId) && (StatutoryPayStartDate <= payslip.Period.EndDate) && (EndDate >= payslip.Period.StartDate);
        }

        public Boolean IsAppliedTo(Payslip payslip)
        {
            // True when the payslip already holds a payment row for this leave, whether or not the
            // dates still overlap.
            return payslip.AdditionalStatutoryPaternityPayForAdoptionPayments.Any(e => e.AdditionalPaternityLeaveForAdoptionId == Id);
        }

        public void CalculateAverageWeeklyEarnings()
        {
            // MatchingWeek is a Sunday, so adding 6 days gives the Saturday that ends the matching
            // week.
            var windowEndDate = MatchingWeek.AddDays(6);
            // The window is anchored on the latest closed payslip paid on or before that Saturday.
            // PayDate is nullable on payslips, hence .Value below.
            var payslip = Employee.Payslips.Where(e => !e.IsOpen && (e.PayDate <= windowEndDate)).OrderByDescending(e => e.PayDate).FirstOrDefault();
            if (payslip != null)
            {
                windowEndDate = payslip.PayDate.Value;
            }
            else
            {
                // Past payslips are only consulted when no closed payslip qualifies. If neither
                // exists, the window stays anchored on the Saturday.
                var pastPayslip = Employee.PastPayslips.Where(e => e.PayDate <= windowEndDate).OrderByDescending(e => e.PayDate).FirstOrDefault();
                if (pastPayslip != null)
                    windowEndDate = pastPayslip.PayDate;
            }
            // The window is the 56 days ending on the anchor pay date. It excludes windowStartDate and
            // includes windowEndDate, so a pay date exactly 56 days earlier is left out.
            var windowStartDate = windowEndDate.AddDays(-56);
            // Combines closed payslips and past payslips that fall in the window into one list of
            // pay amounts.
            var nicablePays = Employee.Payslips.Where(e => !e.IsOpen && (e.PayDate > windowStartDate) && (e.PayDate <= windowEndDate)).Select(e => new { e.NicablePay, PayDate = e.PayDate.Value })
                .Concat(Employee.PastPayslips.Where(e => (e.PayDate > windowStartDate) && (e.PayDate <= windowEndDate)).Select(e => new { e.NicablePay, e.PayDate })).ToList();
            var nicablePay = nicablePays.Sum(e => e.NicablePay);
            // A zero total stores 0 and skips the monthly check. A negative total still goes
            // through the formulas below.
            if (nicablePay == 0)
            {
                AverageWeeklyEarnings = 0;
                return;
            }
            // The employee's PeriodType decides when it is set. Otherwise every closed payslip in
            // the window must be monthly. If the window holds only past payslips, All over an
            // empty sequence is true and the monthly formula is used.
            var hasOnlyMonthlyPayslips = ((Employee.PeriodType != null) && (Employee.PeriodType.PeriodTypeBasisId == PeriodTypeBasisId.Monthly))
                || ((Employee.PeriodType == null) && Employee.Payslips.Where(e => !e.IsOpen && (e.PayDate > windowStartDate) && (e.PayDate <= windowEndDate)).All(e => e.Period.Type.PeriodTypeBasisId == PeriodTypeBasisId.Monthly));
            // Example: a total of 2000 gives 2000/2 times the factor, about 230.77, for monthly
            // pay, and 2000/8 = 250 otherwise. The result is stored without rounding.
            AverageWeeklyEarnings = hasOnlyMonthlyPayslips ? nicablePay / 2 * 0.2307692307692307692307692308m : nicablePay / 8;
        }

        public DateTime GetSaturdayBeforeStatutoryPayPeriod()
        {
            // Example: a Wednesday (3) goes back 4 days to the Saturday before. A Sunday goes back
            // 1 day. A Saturday goes back 7 days, so the result never equals StartDate.
            return StartDate.AddDays(-(int)StartDate.DayOfWeek - 1);
        }

        internal Decimal GetUsedAverageWeeklyEarnings()
        {
            // Chooses between the stored calculated average and the manual override according to
            // IsUsingCalculatedAverageWeeklyEarnings.
            return IsUsingCalculatedAverageWeeklyEarnings ? AverageWeeklyEarnings : OverridingAverageWeeklyEarnings;
        }

        internal static Boolean IsQualifyingAverageWeeklyEarnings(Decimal averageWeeklyEarnings, DateTime matchingDate)
        {
            // The first entry whose key is on or after matchingDate decides the result, so the
            // entries must be in ascending key order. A matching date after every key returns
            // false.
            foreach (var keyValuePair in Constants.Aspp.ApplicableLowerEarningsLimitsForAdoption)
            {
                if (matchingDate <= keyValuePair.Key)
                    return averageWeeklyEarnings >= keyValuePair.Value;
            }
            return false;
        }

        internal Boolean IsOverKeepInTouchAllowance(DateTime weekEndDate)
        {
            // Counts keep-in-touch days from StartDate through weekEndDate. Ten is still within
            // the allowance; eleven exceeds it.
            return Days.Where(e => (e.Date <= weekEndDate) && e.IsKeepInTouchDay).Count() > 10;
        }

        internal Boolean IsClashingWithSspPayDays(DateTime weekEndDate)
        {
            // Checks the seven days ending on weekEndDate, including that day and excluding the
            // day seven days earlier.
            return Days.Any(e => (e.Date > weekEndDate.AddDays(-7)) && (e.Date <= weekEndDate) && e.IsSspPayDay);
        }

        public void Delete()
        {
            // Each day of this leave keeps its parenting-leave flag only if another leave of the
            // employee covers it. ReferenceEquals leaves this record out of that check.
            foreach (var day in Days)
            {
                day.IsParentingLeave = Employee.IParentingLeaves.Any(e => !ReferenceEquals(e, this) && (e.EndDate >= day.Date) && (e.StartDate <= day.Date));
            }
            // Iterates a copy taken with ToList, so relationship changes made inside the loop do
            // not alter the sequence being enumerated. These steps run before DeleteObject, which
            // also removes the entity's relationships, so Employee and Days are still reachable
            // here.
            foreach (var payment in AdditionalStatutoryPaternityPayForAdoptionPayments.ToList())
            {
                payment.Payslip = null;
            }
            // Marks the entity as Deleted in the context. The row is removed when the context
            // saves.
            Employee.Context.DeleteObject(this);
        }
        
        /// <summary>
        /// Fixed display name for this kind of leave.
        /// </summary>
        public String Type
        {
            get { return "Additional Paternity Leave (Adoption)"; }
        }
        
        /// <summary>
        /// Exposes the Entity Framework state through IEntity without adding a second public
        /// member.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }
    }
}
