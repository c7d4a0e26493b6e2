/*
 * Holds one paternity benefit line on a payslip as an Entity Framework entity and works out its
 * amounts. Each scalar property setter raises the context's change notifications only when the
 * value differs, so the object context can track edits. Navigation properties reach the owning
 * PaternityLeave, the Payslip and the per-department split through the RelationshipManager, so
 * their values depend on what the object context has loaded. Calculate clips the leave to the
 * payslip period and sums the weekly benefit. CalculateTopUpAmount adds an employer top up from
 * totals the caller supplies, and CopyPayslipDepartmentAssociations replaces the department split
 * with a copy of the payslip's.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Belvovan.Utilities;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PaternityLeavePayment")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PaternityLeavePayment : EntityObject, IParentingLeavePayment, IDspBenefitPayment, IPayslipItemWithDepartmentAssociations
    {
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            // Entity key of the payment; the setter below shows the pattern every scalar property
            // in this class follows.
            get
            {
                return _Id;
            }
            set
            {
                // Assigning the current value does nothing: no hooks run and the entity is not
                // reported as changed, so writing identical values back leaves EntityState
                // untouched.
                if (_Id != value)
                {
                    // The order matters: the Changing hook still sees the old field,
                    // ReportPropertyChanging lets the context keep the original value, the field
                    // is stored, ReportPropertyChanged marks the property modified, and the
                    // Changed hook runs last with the new value in place.
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    // For a non-nullable value type SetValidValue returns the value as given; the
                    // nullable and string overloads further down are where it matters.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// Backing store read by the getter; assigning it directly skips the change reports, so the
        /// context would not see the edit.
        /// </summary>
        private long _Id;
        /// <summary>
        /// These partial hooks do nothing unless another part of this partial class supplies a
        /// body.
        /// </summary>
        partial void OnIdChanging(long value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long PaternityLeaveId
        {
            // Calculate and CalculateTopUpAmount reach the leave through the PaternityLeave
            // navigation property, not through this id.
            get
            {
                return _PaternityLeaveId;
            }
            set
            {
                if (_PaternityLeaveId != value)
                {
                    OnPaternityLeaveIdChanging(value);
                    ReportPropertyChanging("PaternityLeaveId");
                    _PaternityLeaveId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PaternityLeaveId");
                    OnPaternityLeaveIdChanged();
                }
            }
        }
        private long _PaternityLeaveId;
        partial void OnPaternityLeaveIdChanging(long value);
        partial void OnPaternityLeaveIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> PayslipId
        {
            // Nullable, so a payment row can exist without a payslip, but Calculate,
            // CalculateTopUpAmount and CopyPayslipDepartmentAssociations all dereference Payslip
            // and need one linked.
            get
            {
                return _PayslipId;
            }
            set
            {
                if (_PayslipId != value)
                {
                    OnPayslipIdChanging(value);
                    ReportPropertyChanging("PayslipId");
                    // The nullable overload accepts null and stores it as is.
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                    OnPayslipIdChanged();
                }
            }
        }
        private Nullable<long> _PayslipId;
        partial void OnPayslipIdChanging(Nullable<long> value);
        partial void OnPayslipIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime StartDate
        {
            // Set by Calculate to the later of the leave start and the payslip period start; a
            // leave from day 3 in a period from day 1 gives day 3.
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime EndDate
        {
            // Set by Calculate to the earlier of the leave end and the period end; a leave to day
            // 20 in a period ending day 14 gives day 14.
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsEmployerPayingBenefit
        {
            // Calculate decides whether benefit is paid from the flag on the linked
            // PaternityLeave, not from this copy.
            get
            {
                return _IsEmployerPayingBenefit;
            }
            set
            {
                if (_IsEmployerPayingBenefit != value)
                {
                    OnIsEmployerPayingBenefitChanging(value);
                    ReportPropertyChanging("IsEmployerPayingBenefit");
                    _IsEmployerPayingBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployerPayingBenefit");
                    OnIsEmployerPayingBenefitChanged();
                }
            }
        }
        private bool _IsEmployerPayingBenefit;
        partial void OnIsEmployerPayingBenefitChanging(bool value);
        partial void OnIsEmployerPayingBenefitChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal BenefitAmount
        {
            // Written by Calculate: the summed weekly benefit for the period, left unrounded, or 0
            // when no benefit applies or the payslip is scheduled.
            get
            {
                return _BenefitAmount;
            }
            set
            {
                if (_BenefitAmount != value)
                {
                    OnBenefitAmountChanging(value);
                    ReportPropertyChanging("BenefitAmount");
                    _BenefitAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BenefitAmount");
                    OnBenefitAmountChanged();
                }
            }
        }
        private decimal _BenefitAmount;
        partial void OnBenefitAmountChanging(decimal value);
        partial void OnBenefitAmountChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string BenefitDescription
        {
            get
            {
                return _BenefitDescription;
            }
            set
            {
                if (_BenefitDescription != value)
                {
                    OnBenefitDescriptionChanging(value);
                    ReportPropertyChanging("BenefitDescription");
                    // The true argument allows null, so a null description is stored as null and
                    // any other string passes through.
                    _BenefitDescription = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BenefitDescription");
                    OnBenefitDescriptionChanged();
                }
            }
        }
        private string _BenefitDescription;
        partial void OnBenefitDescriptionChanging(string value);
        partial void OnBenefitDescriptionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public Belvovan.IE.BrightPay.Data.TopUpMethod TopUpMethod
        {
            // CalculateTopUpAmount reads the method and the TopUp figure from the linked
            // PaternityLeave rather than from this property and TopUp.
            get
            {
                return _TopUpMethod;
            }
            set
            {
                if (_TopUpMethod != value)
                {
                    OnTopUpMethodChanging(value);
                    ReportPropertyChanging("TopUpMethod");
                    // The enum goes through the int overload and is cast back, so whatever integer
                    // the enum holds, named or not, is stored.
                    _TopUpMethod = (Belvovan.IE.BrightPay.Data.TopUpMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("TopUpMethod");
                    OnTopUpMethodChanged();
                }
            }
        }
        private Belvovan.IE.BrightPay.Data.TopUpMethod _TopUpMethod;
        partial void OnTopUpMethodChanging(Belvovan.IE.BrightPay.Data.TopUpMethod value);
        partial void OnTopUpMethodChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal TopUp
        {
            get
            {
                return _TopUp;
            }
            set
            {
                if (_TopUp != value)
                {
                    OnTopUpChanging(value);
                    ReportPropertyChanging("TopUp");
                    _TopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TopUp");
                    OnTopUpChanged();
                }
            }
        }
        private decimal _TopUp;
        partial void OnTopUpChanging(decimal value);
        partial void OnTopUpChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal TopUpAmount
        {
            // Written by CalculateTopUpAmount: a fixed sum, the gap up to a gross target, or 0.
            get
            {
                return _TopUpAmount;
            }
            set
            {
                if (_TopUpAmount != value)
                {
                    OnTopUpAmountChanging(value);
                    ReportPropertyChanging("TopUpAmount");
                    _TopUpAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TopUpAmount");
                    OnTopUpAmountChanged();
                }
            }
        }
        private decimal _TopUpAmount;
        partial void OnTopUpAmountChanging(decimal value);
        partial void OnTopUpAmountChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string TopUpDescription
        {
            get
            {
                return _TopUpDescription;
            }
            set
            {
                if (_TopUpDescription != value)
                {
                    OnTopUpDescriptionChanging(value);
                    ReportPropertyChanging("TopUpDescription");
                    _TopUpDescription = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TopUpDescription");
                    OnTopUpDescriptionChanged();
                }
            }
        }
        private string _TopUpDescription;
        partial void OnTopUpDescriptionChanging(string value);
        partial void OnTopUpDescriptionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int Order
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
        private int _Order;
        partial void OnOrderChanging(int value);
        partial void OnOrderChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PaternityLeavePaymentPaternityLeavePaymentDepartmentAssociation", "PaternityLeavePaymentDepartmentAssociation")]
        public EntityCollection<PaternityLeavePaymentDepartmentAssociation> DepartmentAssociations
        {
            // Fetches the live collection from the RelationshipManager on every call; adding to it
            // links the association to this payment, and CopyPayslipDepartmentAssociations fills
            // it this way.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PaternityLeavePaymentDepartmentAssociation>("BrightPayModel.PaternityLeavePaymentPaternityLeavePaymentDepartmentAssociation", "PaternityLeavePaymentDepartmentAssociation");
            }
            set
            {
                // Null is ignored, so the existing collection stays in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PaternityLeavePaymentDepartmentAssociation>("BrightPayModel.PaternityLeavePaymentPaternityLeavePaymentDepartmentAssociation", "PaternityLeavePaymentDepartmentAssociation", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PaternityLeavePaternityLeavePayment", "PaternityLeave")]
        public Belvovan.IE.BrightPay.Data.PaternityLeave PaternityLeave
        {
            get
            {
                // Value is null when no leave is linked or the reference has not been loaded;
                // Calculate and CalculateTopUpAmount need it non-null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.PaternityLeave>("BrightPayModel.PaternityLeavePaternityLeavePayment", "PaternityLeave").Value;
            }
            // Assigning through Value relinks this payment to another leave, and null removes the
            // link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.PaternityLeave>("BrightPayModel.PaternityLeavePaternityLeavePayment", "PaternityLeave").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Belvovan.IE.BrightPay.Data.PaternityLeave> PaternityLeaveReference
        {
            // Exposes the EntityReference itself, for Load or its EntityKey, rather than the
            // related object; the setter ignores null.
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.PaternityLeave>("BrightPayModel.PaternityLeavePaternityLeavePayment", "PaternityLeave");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Belvovan.IE.BrightPay.Data.PaternityLeave>("BrightPayModel.PaternityLeavePaternityLeavePayment", "PaternityLeave", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPaternityLeavePayment", "Payslip")]
        public Belvovan.IE.BrightPay.Data.Payslip Payslip
        {
            get
            {
                // Calculate reads Period and IsScheduled from this payslip, so it must be linked
                // before any calculation.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.PayslipPaternityLeavePayment", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.PayslipPaternityLeavePayment", "Payslip").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Belvovan.IE.BrightPay.Data.Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.PayslipPaternityLeavePayment", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.PayslipPaternityLeavePayment", "Payslip", value);
                }
            }
        }
        #endregion

        #region Extensibility Method Definitions
        #endregion

        #region Events

        /// <summary>
        /// Raised by CopyPayslipDepartmentAssociations once the copy is done;
        /// DeleteDepartmentAssociations on its own does not raise it.
        /// </summary>
        public event EventHandler DepartmentsChanged;

        #endregion

        #region IEntityWithDepartmentAssociations Members

        /// <summary>
        /// Exposes the typed collection as IEnumerable&lt;IDepartmentAssociation&gt;, which works
        /// through interface covariance because each element implements IDepartmentAssociation.
        /// </summary>
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations
        {
            get { return DepartmentAssociations; }
        }

        #endregion

        #region IEntity Members

        /// <summary>
        /// Forwards the state the object context tracks, so callers holding only IEntity see Added,
        /// Modified, Deleted, Unchanged or Detached.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get { return base.EntityState; }
        }

        #endregion

        #region IParentingLeavePayment Members

        /// <summary>
        /// Gets and sets the parent leave being paid for by this payment.
        /// </summary>
        public IParentingLeave ParentingLeave
        {
            // Presents the PaternityLeave navigation property under the interface; Calculate reads
            // the first and last benefit payment dates through it.
            get
            {
                return this.PaternityLeave;
            }
            set
            {
                // The cast throws InvalidCastException for an IParentingLeave that is not a
                // PaternityLeave; null passes through and unlinks the leave.
                this.PaternityLeave = (PaternityLeave)value;
            }
        }

        #endregion

        #region IPayslipItem Members

        /// <summary>
        /// Gets the type of the BenefitPayment.
        /// </summary>
        public string Type
        {
            // Fixed label, the same for every instance.
            get { return "Paternity Benefit"; }
        }

        /// <summary>
        /// Called when this item is changed.
        /// </summary>
        public void OnChanged()
        {
        }

        /// <summary>
        /// Gets whether this item has been changed since it was last updated from the database.
        /// </summary>
        public bool IsChanged()
        {
            // Any state other than Unchanged counts, so Added, Modified, Deleted and Detached
            // instances all report true.
            return (EntityState != EntityState.Unchanged);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copy department associations from thepayslip.
        /// </summary>
        public void CopyPayslipDepartmentAssociations()
        {
            // Deleting first means only the copied split remains afterwards; the deletes go
            // through the context object taken from the payslip.
            this.DeleteDepartmentAssociations(this.Payslip.Context);

            // Department and Weighting are set before Add, while the new association is still
            // detached, so its OnWeightingChanged returns early and sibling weightings are not
            // touched during the copy. A payslip split 60/40 over two departments yields two new
            // associations weighted 60 and 40.
            foreach (var item in this.Payslip.DepartmentAssociations)
                this.DepartmentAssociations.Add(new PaternityLeavePaymentDepartmentAssociation
                    { Department = item.Department, Weighting = item.Weighting });

            // Listeners are told once, after every association has been added; the null check
            // skips raising when nothing is subscribed.
            if (this.DepartmentsChanged != null)
                this.DepartmentsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Delete all department associations from this instance.
        /// </summary>
        public void DeleteDepartmentAssociations(Entities context)
        {
            // ToList takes a snapshot because DeleteObject takes each item out of the live
            // collection, which would otherwise break the enumeration partway through.
            foreach (var item in this.DepartmentAssociations.ToList())
                context.DeleteObject(item);
        }

        /// <summary>
        /// Calculate the value of this paternity leave benefit payment on the payslip.
        /// </summary>
        /// <param name="calculateIfInScheduledPayslip">If the payslip this item belongs to is marked as scheduled, a value of false will result in no calculation being done (the property will be left unchanged).</param>
        public void Calculate(bool calculateIfInScheduledPayslip = false)
        {
            // The dates are clipped before the scheduled check, so even a scheduled payslip gets
            // StartDate and EndDate updated. A leave from day 3 to day 20 in a period of day 1 to
            // day 14 gives day 3 to day 14.
            this.StartDate = DateTimeUtilities.Max(PaternityLeave.StartDate, this.Payslip.Period.StartDate);
            this.EndDate = DateTimeUtilities.Min(PaternityLeave.EndDate, this.Payslip.Period.EndDate);

            // Unless the caller forces it, a scheduled payslip gets a zero amount and an empty
            // description and the weekly loop never runs.
            if (!calculateIfInScheduledPayslip && this.Payslip.IsScheduled)
            {
                this.BenefitAmount = 0m;
                this.BenefitDescription = string.Empty;
                return;
            }

            // Both conditions come from the linked leave; a zero weekly rate goes to the else
            // branch and gives "Not applicable".
            if (this.PaternityLeave.IsEmployerPayingBenefit && this.PaternityLeave.BenefitAmount != 0m)
            {
                // Start off with the first payment date.
                var date = this.ParentingLeave.BenefitFirstPaymentDate;

                // If the first payment date is before this period, move the date forward to the first possible payment date in this period.
                while (date < this.Payslip.Period.StartDate)
                    date = date.AddDays(7);

                // Calculate the payment for each week.
                var benefitNetPay = 0m;
                // daysCounted counts paid weeks, not days, and feeds the description;
                // daysPaidProRata counts the weeks paid for fewer than six days.
                var daysCounted = 0;
                var daysPaidProRata = 0;
                // The day 13 days after the leave start, or the leave end if that comes sooner; a
                // week in which this day falls early is pro-rated by the second branch. A leave
                // starting on day 1 gives day 14 unless it ends earlier.
                var secondPayDate = DateTimeUtilities.Min(this.PaternityLeave.EndDate, this.PaternityLeave.StartDate.AddDays(13));

                // Steps a week at a time from the first payment date inside the period and stops
                // at the period end or the last benefit payment date, whichever comes first; a
                // skipped week still moves the date on through the increment.
                for (; date <= this.Payslip.Period.EndDate && date <= this.ParentingLeave.BenefitLastPaymentDate; date = date.AddDays(7))
                {
                    // If the paternity leave began after the payment start date, they have to be paid for the previous week as well.
                    if (this.PaternityLeave.StartDate > date)
                    {
                        // Days from the payment date up to and including the leave start go
                        // unpaid, and the rest of the seven are paid at one sixth of the weekly
                        // rate each. With the payment date on day 1 and the leave starting on day
                        // 3 the difference is 2, so daysPaid is 7 - 3 = 4, and a rate of 240 pays
                        // 240 × 4 / 6 = 160.
                        var daysPaid = 7 - (this.PaternityLeave.StartDate.Subtract(date).Days + 1);

                        // A leave starting six days after the payment date leaves nothing to pay,
                        // so the week is skipped and not counted.
                        if (daysPaid == 0)
                            continue;

                        // Casting to decimal before dividing keeps the fraction; integer division
                        // would give 0 for any daysPaid under 6.
                        benefitNetPay += this.PaternityLeave.BenefitAmount * ((decimal)daysPaid / 6);

                        if (daysPaid < 6)
                            daysPaidProRata++;
                    }
                    else if (secondPayDate < date.AddDays(6))
                    {
                        // Pay runs from the payment date through secondPayDate, capped at six
                        // days. With the payment date on day 15 and secondPayDate on day 17 this
                        // gives 17 - 15 + 1 = 3 days, which is half the weekly rate.
                        var daysPaid = Math.Min(6, secondPayDate.Subtract(date).Days + 1);

                        // Zero when secondPayDate is the day before the payment date; that week is
                        // skipped and not counted.
                        if (daysPaid == 0)
                            continue;

                        benefitNetPay += this.PaternityLeave.BenefitAmount * ((decimal)daysPaid / 6);

                        if (daysPaid < 6)
                            daysPaidProRata++;
                    }
                    else
                        benefitNetPay += this.PaternityLeave.BenefitAmount;

                    // Reached by all three branches, except when a week with no days to pay has
                    // already gone to the next iteration.
                    daysCounted++;
                }

                // If two 'pro rata' weeks, adjust the count so that it includes one full week and one 'pro rata' week.
                if (daysPaidProRata == 2)
                {
                    // Two partial weeks of 4 and 2 days give 240 × 4/6 + 240 × 2/6 = 240 and a
                    // count of 2. The count drops to 1 and the pro-rata marker is cleared, so the
                    // description reads as one plain week while the amount stays 240.
                    daysCounted--;
                    daysPaidProRata = 0;
                }

                // Stored unrounded; the description shows the weekly rate, not this total.
                this.BenefitAmount = benefitNetPay;

                // Joins the count as rendered by ToWordString, "week" or "weeks", the weekly rate
                // formatted with N02 in the current culture, and a pro-rata note picked by the
                // count. When no week was pro rata, the appended null adds nothing. Three counted
                // weeks with one partial week end in " weeks at €240.00 per week (one week pro
                // rata)".
                this.BenefitDescription = daysCounted.ToWordString(true) + " week" + (daysCounted == 1 ? "" : "s") + " at €" + this.PaternityLeave.BenefitAmount.ToString("N02") + " per week"
                    + (daysPaidProRata > 0 ? (daysCounted == 1 ? " (pro rata)" : " (one week pro rata)") : null);
            }
            else
            {
                // Written explicitly rather than left alone, so a leave no longer paid by the
                // employer clears an earlier amount.
                this.BenefitAmount = 0m;
                this.BenefitDescription = "Not applicable";
            }
        }

        /// <summary>
        /// Calculate the top up amount for this parenting leave benefit payment.
        /// </summary>
        /// <param name="sumOfPayments">The total sum of payments (including top ups, where applicable).</param>
        /// <param name="sumOfDspBenefitPayments">The total sum of DSP payments.</param>
        /// <param name="calculateIfInScheduledPayslip">If the payslip this item belongs to is marked as scheduled, a value of false will result in no calculation being done (the property will be left unchanged).</param>
        public void CalculateTopUpAmount(decimal sumOfPayments, decimal sumOfDspBenefitPayments, bool calculateIfInScheduledPayslip = false)
        {
            // As in Calculate, a scheduled payslip gets a zero top up unless forced, but here the
            // description becomes null rather than empty.
            if (!calculateIfInScheduledPayslip && this.Payslip.IsScheduled)
            {
                this.TopUpAmount = 0m;
                this.TopUpDescription = null;
                return;
            }

            // A zero TopUp on the leave means no top up, whatever the method. A method value that
            // matches none of the three branches leaves both properties as they were.
            if (this.PaternityLeave.TopUpMethod == Data.TopUpMethod.None || this.PaternityLeave.TopUp == 0.00m)
            {
                this.TopUpAmount = 0m;
                this.TopUpDescription = null;
            }
            else if (this.PaternityLeave.TopUpMethod == Data.TopUpMethod.FixedAmount)
            {
                // The whole fixed sum is set each time this runs, whatever totals are passed in.
                this.TopUpAmount = this.PaternityLeave.TopUp;
                this.TopUpDescription = string.Format("Fixed amount of {0}{1}.", "€", this.TopUpAmount.ToString("N02"));
            }
            else if (this.PaternityLeave.TopUpMethod == Data.TopUpMethod.GrossPay)
            {
                // Only the gap to the target gross is topped up. A target of 800 with
                // sumOfPayments 300 and sumOfDspBenefitPayments 245 gives 255, and once the two
                // sums reach 800 or more the result is 0, never negative.
                this.TopUpAmount = Math.Max(0m, this.PaternityLeave.TopUp - sumOfPayments - sumOfDspBenefitPayments);
                // The description names the target, not the computed top up.
                this.TopUpDescription = string.Format("To achieve gross earnings of {0}{1}", "€", this.PaternityLeave.TopUp.ToString("N02"));
            }
        }

        #endregion
    }
}
