/*
 * Holds one Additional Statutory Paternity Pay payment on a payslip and works out its dates,
 * amount and description. Scalar properties report each change to the Entity Framework object
 * context, and navigation properties reach the linked leave, payslip and department associations
 * through the relationship manager. Calculate clips the payment dates to where the leave and the
 * payslip period overlap. Unless the amount is overridden or the payslip is scheduled, it then
 * checks eligibility and adds up weekly rates week by week. CopyPayslipDepartmentAssociations
 * replaces this payment's department split with copies of the payslip's, and editing an overridden
 * Amount on an attached payment recalculates the payslip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Data.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    #region Entities

    #region AdditionalStatutoryPaternityPayPayment

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="AdditionalStatutoryPaternityPayPayment")]
    public partial class AdditionalStatutoryPaternityPayPayment : EntityObject, IStatutoryParentingPayPayment, IStatutoryPayPayment, IPayslipItem, IEntityWithDepartmentAssociations, IEntity
    {
        /// <summary>
        /// Raised only by CopyPayslipDepartmentAssociations, after the old associations have been
        /// deleted and the payslip's copies added.
        /// </summary>
        public event EventHandler DepartmentsChanged;

        #region Factory Method

        #endregion
        #region Primitive Properties
                	
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Assigning the value already held does nothing, so the entity is not marked
                // modified and neither partial hook runs; every scalar setter below follows this
                // pattern.
                if (_Id != value)
                {
                    // The Changing hook runs before ReportPropertyChanging, and the Changed hook
                    // runs after ReportPropertyChanged, so the context's change tracking wraps
                    // exactly the store of the new value.
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private long _Id;
        /// <summary>
        /// A partial method with no implementing body is dropped together with its calls, so these
        /// hooks cost nothing unless another part of the class implements them.
        /// </summary>
        partial void OnIdChanging(long value);
        partial void OnIdChanged();
	
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public long AdditionalPaternityLeaveId
        {
            get
            {
                return _AdditionalPaternityLeaveId;
            }
            set
            {
                if (_AdditionalPaternityLeaveId != value)
                {
                    OnAdditionalPaternityLeaveIdChanging(value);
                    ReportPropertyChanging("AdditionalPaternityLeaveId");
                    _AdditionalPaternityLeaveId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdditionalPaternityLeaveId");
                    OnAdditionalPaternityLeaveIdChanged();
                }
            }
        }
        private long _AdditionalPaternityLeaveId;
        partial void OnAdditionalPaternityLeaveIdChanging(long value);
        partial void OnAdditionalPaternityLeaveIdChanged();
	
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public Nullable<long> PayslipId
        {
            get
            {
                return _PayslipId;
            }
            set
            {
                // Nullable comparison treats null against a value as a change, while null against
                // null counts as equal and is skipped.
                if (_PayslipId != value)
                {
                    OnPayslipIdChanging(value);
                    ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                    OnPayslipIdChanged();
                }
            }
        }
        /// <summary>
        /// This key may be null, unlike AdditionalPaternityLeaveId, which the model marks as not
        /// nullable.
        /// </summary>
        private Nullable<long> _PayslipId;
        partial void OnPayslipIdChanging(Nullable<long> value);
        partial void OnPayslipIdChanged();
	
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.DateTime StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                if (_StartDate != value)
                {
                    OnStartDateChanging(value);
                    ReportPropertyChanging("StartDate");
                    // Calculate overwrites this on every run with the later of the leave start and
                    // the payslip period start.
                    _StartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartDate");
                    OnStartDateChanged();
                }
            }
        }
        private global::System.DateTime _StartDate;
        partial void OnStartDateChanging(global::System.DateTime value);
        partial void OnStartDateChanged();
	
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.DateTime EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                if (_EndDate != value)
                {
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
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.Int32 Order
        {
            get
            {
                return _Order;
            }
            set
            {
                if (_Order != value)
                {
                    OnOrderChanging(value);
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                    OnOrderChanged();
                }
            }
        }
        private global::System.Int32 _Order;
        partial void OnOrderChanging(global::System.Int32 value);
        partial void OnOrderChanged();
	
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    OnDescriptionChanging(value);
                    ReportPropertyChanging("Description");
                    // The second argument allows null, which matches IsNullable = true above;
                    // Calculate writes this text whenever it decides an amount.
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                    OnDescriptionChanged();
                }
            }
        }
        private global::System.String _Description;
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();
	
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.Decimal Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                // A change here also runs the OnAmountChanged body further down, which can trigger
                // a full payslip recalculation.
                if (_Amount != value)
                {
                    OnAmountChanging(value);
                    ReportPropertyChanging("Amount");
                    _Amount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Amount");
                    OnAmountChanged();
                }
            }
        }
        private global::System.Decimal _Amount;
        partial void OnAmountChanging(global::System.Decimal value);
        partial void OnAmountChanged();
	
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.Boolean IsAmountOverridden
        {
            get
            {
                return _IsAmountOverridden;
            }
            set
            {
                // When true, Calculate still refreshes StartDate and EndDate but leaves Amount and
                // Description alone.
                if (_IsAmountOverridden != value)
                {
                    OnIsAmountOverriddenChanging(value);
                    ReportPropertyChanging("IsAmountOverridden");
                    _IsAmountOverridden = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAmountOverridden");
                    OnIsAmountOverriddenChanged();
                }
            }
        }
        private global::System.Boolean _IsAmountOverridden;
        partial void OnIsAmountOverriddenChanging(global::System.Boolean value);
        partial void OnIsAmountOverriddenChanged();

        #endregion

    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("BrightPayModel", "AdditionalPaternityLeaveAdditionalStatutoryPaternityPayPayment", "AdditionalPaternityLeave")]
        [SoapIgnore]
        public AdditionalPaternityLeave AdditionalPaternityLeave
        {
            get
            {
                // Returns the Value of the related reference, so the result is null when no leave
                // is attached to this payment.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdditionalPaternityLeave>("BrightPayModel.AdditionalPaternityLeaveAdditionalStatutoryPaternityPayPayment", "AdditionalPaternityLeave").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdditionalPaternityLeave>("BrightPayModel.AdditionalPaternityLeaveAdditionalStatutoryPaternityPayPayment", "AdditionalPaternityLeave").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<AdditionalPaternityLeave> AdditionalPaternityLeaveReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdditionalPaternityLeave>("BrightPayModel.AdditionalPaternityLeaveAdditionalStatutoryPaternityPayPayment", "AdditionalPaternityLeave");
            }
            set
            {
                // A null assignment is ignored, so setting this property to null leaves the
                // existing reference in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AdditionalPaternityLeave>("BrightPayModel.AdditionalPaternityLeaveAdditionalStatutoryPaternityPayPayment", "AdditionalPaternityLeave", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [DataMember()]
        [EdmRelationshipNavigationProperty("BrightPayModel", "AdditionalStatutoryPaternityPayPaymentAdditionalStatutoryPaternityPayPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayPaymentDepartmentAssociation")]
        [SoapIgnore]
        public EntityCollection<AdditionalStatutoryPaternityPayPaymentDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdditionalStatutoryPaternityPayPaymentDepartmentAssociation>("BrightPayModel.AdditionalStatutoryPaternityPayPaymentAdditionalStatutoryPaternityPayPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayPaymentDepartmentAssociation");
            }
            set
            {
                // As with the references, assigning null leaves the current collection untouched.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdditionalStatutoryPaternityPayPaymentDepartmentAssociation>("BrightPayModel.AdditionalStatutoryPaternityPayPaymentAdditionalStatutoryPaternityPayPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayPaymentDepartmentAssociation", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [DataMember()]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PayslipAdditionalStatutoryPaternityPayPayment", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAdditionalStatutoryPaternityPayPayment", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAdditionalStatutoryPaternityPayPayment", "Payslip").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [BrowsableAttribute(false)]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAdditionalStatutoryPaternityPayPayment", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipAdditionalStatutoryPaternityPayPayment", "Payslip", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Explicit implementation that passes through the EntityState inherited from EntityObject.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get
            {
                return EntityState;
            }
        }

        public IEnumerable<IDepartmentAssociation> IDepartmentAssociations
        {
            get
            {
                // Exposes the typed collection as IDepartmentAssociation items, which relies on
                // the association entity implementing that interface.
                return DepartmentAssociations;
            }
        }

        public IParentingLeave ParentingLeave
        {
            get
            {
                return AdditionalPaternityLeave;
            }
            set
            {
                // Only an AdditionalPaternityLeave can be assigned; any other IParentingLeave
                // makes this cast throw InvalidCastException, while null passes through.
                AdditionalPaternityLeave = (AdditionalPaternityLeave)value;
            }
        }

        public string Type
        {
            get
            {
                // Fixed label naming this kind of payslip item.
                return "Additional Statutory Paternity Pay";
            }
        }

        partial void OnAmountChanged()
        {
            // While the payment is detached, changing the amount has no effect on any payslip.
            if (EntityState == EntityState.Detached) return;
            // Calculate returns before writing Amount when the amount is overridden, so only edits
            // made while the override flag is set reach Payslip.Calculate; this line needs Payslip
            // to be set.
            if (IsAmountOverridden) Payslip.Calculate();
        }

        public void OnChanged()
        {

        }

        public bool IsChanged()
        {
            // Any state other than Unchanged counts as changed, including Added, Modified, Deleted
            // and Detached.
            return EntityState != EntityState.Unchanged;
        }

        public void CopyPayslipDepartmentAssociations()
        {
            // The existing associations are deleted from the payslip's context first, so the copy
            // replaces the split rather than appending to it.
            DeleteDepartmentAssociations(Payslip.Context);
            // Each copy takes the payslip association's Department and Weighting and is added to
            // this payment's own collection.
            foreach (var pda in Payslip.DepartmentAssociations) DepartmentAssociations.Add(new AdditionalStatutoryPaternityPayPaymentDepartmentAssociation { Department = pda.Department, Weighting = pda.Weighting });
            if (DepartmentsChanged != null) DepartmentsChanged(this, EventArgs.Empty);
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            // ToList takes a snapshot first, because DeleteObject removes each item from
            // DepartmentAssociations while the loop runs.
            foreach (AdditionalStatutoryPaternityPayPaymentDepartmentAssociation departmentAssociation in DepartmentAssociations.ToList()) context.DeleteObject(departmentAssociation);
        }

        /// <summary>
        /// By default a payment on a scheduled payslip is zeroed rather than calculated; pass true
        /// to calculate it anyway.
        /// </summary>
        public void Calculate(bool calculateIfInScheduledPayslip = false)
        {
            // Verify payment period dates

            StartDate = DateTimeUtilities.Max(AdditionalPaternityLeave.StartDate, Payslip.Period.StartDate);
            // Dates are clipped to the overlap: a leave from day 10 to day 200 and a period from
            // day 1 to day 31 give day 10 to day 31. If there is no overlap, StartDate ends up
            // later than EndDate.
            EndDate = DateTimeUtilities.Min(AdditionalPaternityLeave.EndDate, Payslip.Period.EndDate);

            // Calculate payment amount

            if (IsAmountOverridden) return;
            // For a scheduled payslip the amount is set to zero and the description is left
            // unchanged.
            if (!calculateIfInScheduledPayslip && Payslip.IsScheduled) { Amount = 0; return; }

            // 25 * 7 = 175 days after the start date is the first day of the 26th week of
            // employment, and that day must not fall after the qualifying week's last day
            // (QualifyingWeek + 6). With a start on day 0, the 26th week begins on day 175. A
            // qualifying week starting on day 169 ends on day 175 and passes, but one starting on
            // day 168 ends on day 174 and fails. An employee with no start date skips this check.
            if (AdditionalPaternityLeave.Employee.StartDate.HasValue && AdditionalPaternityLeave.Employee.StartDate.Value.AddDays(25 * 7) > AdditionalPaternityLeave.QualifyingWeek.AddDays(6)) { Description = string.Format("The employee is not entitled to ASPP because {0} has not been in employment for long enough (the 26th week of employment must be in or before the qualifying week).", Payslip.Employee.GetHeOrShe()); Amount = 0; return; }
            // Fails when the leave date falls earlier than six days before the Saturday that
            // GetSaturdayBeforeStatutoryPayPeriod returns; an employee with no leave date passes.
            if (AdditionalPaternityLeave.Employee.LeaveDate != null && AdditionalPaternityLeave.Employee.LeaveDate.Value < AdditionalPaternityLeave.GetSaturdayBeforeStatutoryPayPeriod().AddDays(-6)) { Description = string.Format("The employee is not entitled to ASPP because {0} employment ceased in the week before ASPP was due to start.", Payslip.Employee.GetHisOrHer()); Amount = 0; return; }

            // The same earnings figure feeds both the qualifying test and the 90% weekly cap
            // below.
            var usedAverageWeeklyEarnings = AdditionalPaternityLeave.GetUsedAverageWeeklyEarnings();
            if (!AdditionalPaternityLeave.IsQualifyingAverageWeeklyEarnings(usedAverageWeeklyEarnings, AdditionalPaternityLeave.BirthDate)) { Description = string.Format("The employee is not entitled to ASPP because {0} average weekly earnings are not high enough (sufficient historical data to calculate average weekly earnings may not be available).", Payslip.Employee.GetHisOrHer()); Amount = 0; return; }

            // Only the pay-weeks method is calculated here. With any other method, Amount and
            // Description keep their previous values once the dates and eligibility checks have
            // run.
            if (ParentingLeave.StatutoryPaymentMethodId == Data.StatutoryPaymentMethodId.UsePayWeeks)
            {
                // The weekly cap is 90% of average weekly earnings passed through RoundUpPenny:
                // for example, earnings of 200.00 give a cap of 180.00.
                var maximumWeeklyAmount = (usedAverageWeeklyEarnings * 0.9m).RoundUpPenny();

                // The date marks the last day of each pay week, starting six days after the leave
                // starts, and moves forward in whole weeks until it reaches the period start. With
                // a leave starting on day 3 and a period starting on day 20, the date goes 9, 16,
                // 23.
                var date = ParentingLeave.StartDate.AddDays(6);
                while (date < Payslip.Period.StartDate) date = date.AddDays(7);

                var weeks = 0;
                var sspClashes = 0;
                var keepInTouchWeeksAbove10 = 0;
                var isPartWeek = false;
                decimal amount = 0;

                // A week is included only if its last day lies within both the period and the
                // leave, and its first day (date - 6) is on or before LastDayOfMpp.
                while (date <= Payslip.Period.EndDate && date <= ParentingLeave.EndDate && date.AddDays(-6) <= AdditionalPaternityLeave.LastDayOfMpp)
                {
                    // Uses the rate of the latest entry whose key is on or before the week's first
                    // day. First throws if no entry is that early.
                    var rate = Constants.Aspp.WeeklyRates.OrderByDescending(e => e.Key).First(e => e.Key <= date.AddDays(-6)).Value;
                    // Each week pays the lower of the standard rate and the cap based on the
                    // employee's earnings.
                    var weeklyAmount = Math.Min(rate, maximumWeeklyAmount);
                    // The checks are exclusive and run in order: a week that clashes with SSP is
                    // counted only as an SSP clash, even if it also exceeds the keep-in-touch
                    // allowance. Neither kind of week is paid.
                    if (AdditionalPaternityLeave.IsClashingWithSspPayDays(date)) sspClashes++;
                    else if (AdditionalPaternityLeave.IsOverKeepInTouchAllowance(date)) keepInTouchWeeksAbove10++;
                    else
                    {
                        // A part week still counts as one whole week in the description.
                        weeks++;
                        // A week that runs past LastDayOfMpp is paid pro rata for its days up to
                        // that day, inclusive. With the week starting on day 100 and LastDayOfMpp
                        // on day 102, that is 3 days, so a weekly amount of 140.98 gives 140.98 *
                        // 3 / 7 = 60.42.
                        if (date > AdditionalPaternityLeave.LastDayOfMpp) { amount += (weeklyAmount * (decimal)(AdditionalPaternityLeave.LastDayOfMpp.Subtract(date.AddDays(-6)).Days + 1) / 7).RoundUpPenny(); isPartWeek = true; }
                        else amount += weeklyAmount;
                    }
                    // Steps to the last day of the next pay week.
                    date = date.AddDays(7);
                }

                // The singular form is used only for exactly one week, so zero weeks takes the
                // plural.
                Description = string.Format("{0} pay week{1}", weeks.ToWordString(true), weeks == 1 ? "" : "s");
                if (isPartWeek) Description += " (includes a part week payment due to end date of the Maternity Pay Period)";
                if (sspClashes > 0) Description += string.Format(" (employee was not entitled to ASPP in {0} week{1} due to receiving SSP in the same week)", sspClashes.ToWordString(false), sspClashes == 1 ? "" : "s");
                if (keepInTouchWeeksAbove10 > 0) Description += string.Format(" (employee was not entitled to ASPP in {0} week{1} due to having taken more than 10 Keep In Touch days by then)", keepInTouchWeeksAbove10.ToWordString(false), keepInTouchWeeksAbove10 == 1 ? "" : "s");

                // IsAmountOverridden is false at this point, so the OnAmountChanged body does not
                // trigger a payslip recalculation from here.
                Amount = amount;
            }
        }

        #endregion
	
    }
}
    #endregion
