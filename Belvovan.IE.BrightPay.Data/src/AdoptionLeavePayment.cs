/*
 * Holds one adoption leave benefit payment on a payslip as an Entity Framework entity, and works
 * out the benefit and top-up amounts for that payslip's period. Each scalar setter does nothing
 * for an equal value; otherwise it runs the partial changing hook, reports the change to the
 * change tracker, stores the value and runs the partial changed hook. Calculate reads the linked
 * AdoptionLeave and Payslip, so both must be set before it is called. CalculateTopUpAmount reads
 * only the leave's top-up settings and the sums passed in by its caller.
 * CopyPayslipDepartmentAssociations replaces this payment's department split with the payslip's
 * and then raises DepartmentsChanged.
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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="AdoptionLeavePayment")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class AdoptionLeavePayment : EntityObject, IParentingLeavePayment, IDspBenefitPayment, IPayslipItem, IEntity, IPayslipItemWithDepartmentAssociations, IEntityWithDepartmentAssociations
    {
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Assigning an equal value returns at once, so no hooks run and the change tracker
                // is not told; only a real change reaches ReportPropertyChanged and can mark an
                // attached entity as modified.
                if (_Id != value)
                {
                    // The Changing hook runs before the tracker is told and the Changed hook runs
                    // after the new value is stored. Both are partial methods, so they compile
                    // away when no other part of the class defines them.
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 AdoptionLeaveId
        {
            get
            {
                return _AdoptionLeaveId;
            }
            set
            {
                if (_AdoptionLeaveId != value)
                {
                    OnAdoptionLeaveIdChanging(value);
                    ReportPropertyChanging("AdoptionLeaveId");
                    _AdoptionLeaveId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdoptionLeaveId");
                    OnAdoptionLeaveIdChanged();
                }
            }
        }
        private global::System.Int64 _AdoptionLeaveId;
        partial void OnAdoptionLeaveIdChanging(global::System.Int64 value);
        partial void OnAdoptionLeaveIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> PayslipId
        {
            get
            {
                return _PayslipId;
            }
            set
            {
                // Nullable, so a payment can exist with no payslip key; two nulls compare equal,
                // so assigning null again raises nothing.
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
        private Nullable<global::System.Int64> _PayslipId;
        partial void OnPayslipIdChanging(Nullable<global::System.Int64> value);
        partial void OnPayslipIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                // Calculate overwrites this with the later of the leave start and the payslip
                // period start, so a value set by a caller lasts only until the next calculation.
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
            get
            {
                return _EndDate;
            }
            set
            {
                // Calculate overwrites this with the earlier of the leave end and the payslip
                // period end.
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
        public global::System.Boolean IsEmployerPayingBenefit
        {
            get
            {
                return _IsEmployerPayingBenefit;
            }
            set
            {
                // Calculate decides whether a benefit is due from the flag on the linked
                // AdoptionLeave, not from this property.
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
        private global::System.Boolean _IsEmployerPayingBenefit;
        partial void OnIsEmployerPayingBenefitChanging(global::System.Boolean value);
        partial void OnIsEmployerPayingBenefitChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal BenefitAmount
        {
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
                    // Written by Calculate: zero for a scheduled payslip or when no benefit is
                    // due, otherwise the sum of full and pro rata weekly amounts.
                    _BenefitAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BenefitAmount");
                    OnBenefitAmountChanged();
                }
            }
        }
        private global::System.Decimal _BenefitAmount;
        partial void OnBenefitAmountChanging(global::System.Decimal value);
        partial void OnBenefitAmountChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String BenefitDescription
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
                    // The true argument lets null through. Calculate stores an empty string or
                    // text here, while CalculateTopUpAmount stores null in TopUpDescription.
                    _BenefitDescription = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BenefitDescription");
                    OnBenefitDescriptionChanged();
                }
            }
        }
        private global::System.String _BenefitDescription;
        partial void OnBenefitDescriptionChanging(global::System.String value);
        partial void OnBenefitDescriptionChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::Belvovan.IE.BrightPay.Data.TopUpMethod TopUpMethod
        {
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
                    // The enum is validated as its underlying int and then cast back to the enum
                    // type.
                    _TopUpMethod = (global::Belvovan.IE.BrightPay.Data.TopUpMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("TopUpMethod");
                    OnTopUpMethodChanged();
                }
            }
        }
        private global::Belvovan.IE.BrightPay.Data.TopUpMethod _TopUpMethod;
        partial void OnTopUpMethodChanging(global::Belvovan.IE.BrightPay.Data.TopUpMethod value);
        partial void OnTopUpMethodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal TopUp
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
                    // CalculateTopUpAmount reads AdoptionLeave.TopUp, not this stored value.
                    _TopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TopUp");
                    OnTopUpChanged();
                }
            }
        }
        private global::System.Decimal _TopUp;
        partial void OnTopUpChanging(global::System.Decimal value);
        partial void OnTopUpChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal TopUpAmount
        {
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
                    // Set by CalculateTopUpAmount. It is never negative under the gross pay
                    // method.
                    _TopUpAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TopUpAmount");
                    OnTopUpAmountChanged();
                }
            }
        }
        private global::System.Decimal _TopUpAmount;
        partial void OnTopUpAmountChanging(global::System.Decimal value);
        partial void OnTopUpAmountChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String TopUpDescription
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
        private global::System.String _TopUpDescription;
        partial void OnTopUpDescriptionChanging(global::System.String value);
        partial void OnTopUpDescriptionChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AdoptionLeaveAdoptionLeavePayment", "AdoptionLeave")]
        public AdoptionLeave AdoptionLeave
        {
            get
            {
                // Resolved through the relationship manager on each access rather than from a
                // field, so it reflects the context's current relationship.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdoptionLeave>("BrightPayModel.AdoptionLeaveAdoptionLeavePayment", "AdoptionLeave").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdoptionLeave>("BrightPayModel.AdoptionLeaveAdoptionLeavePayment", "AdoptionLeave").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<AdoptionLeave> AdoptionLeaveReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdoptionLeave>("BrightPayModel.AdoptionLeaveAdoptionLeavePayment", "AdoptionLeave");
            }
            set
            {
                // A null assignment is ignored, so the existing relationship end is kept.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AdoptionLeave>("BrightPayModel.AdoptionLeaveAdoptionLeavePayment", "AdoptionLeave", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAdoptionLeavePayment", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAdoptionLeavePayment", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAdoptionLeavePayment", "Payslip").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAdoptionLeavePayment", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipAdoptionLeavePayment", "Payslip", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AdoptionLeavePaymentAdoptionLeavePaymentDepartmentAssociation", "AdoptionLeavePaymentDepartmentAssociation")]
        public EntityCollection<AdoptionLeavePaymentDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdoptionLeavePaymentDepartmentAssociation>("BrightPayModel.AdoptionLeavePaymentAdoptionLeavePaymentDepartmentAssociation", "AdoptionLeavePaymentDepartmentAssociation");
            }
            set
            {
                // A null assignment is ignored, so the existing collection stays in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdoptionLeavePaymentDepartmentAssociation>("BrightPayModel.AdoptionLeavePaymentAdoptionLeavePaymentDepartmentAssociation", "AdoptionLeavePaymentDepartmentAssociation", value);
                }
            }
        }
        
        #endregion

        /// <summary>
        /// Raised when the Department associations have been copied from the parent Payslip
        /// </summary>
        public event EventHandler DepartmentsChanged;

        /// <summary>
        /// Explicit interface view over the same EntityCollection, so shared code can enumerate
        /// associations without knowing the concrete type.
        /// </summary>
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations
        {
            get { return this.DepartmentAssociations; }
        }

        public IParentingLeave ParentingLeave
        {
            get { return this.AdoptionLeave; }
            // The cast means assigning any IParentingLeave that is not an AdoptionLeave throws
            // InvalidCastException; null passes through and clears the reference.
            set { this.AdoptionLeave = (AdoptionLeave)value; }
        }

        public string Type { get { return "Adoption Benefit"; } }

        public void OnChanged()
        {
        }

        /// <summary>
        /// Determines if this entity has pending changes, i.e. if its EntityState is not unchanged.
        /// </summary>
        /// <returns>Whether the EntityState is not unchanged.</returns>
        public bool IsChanged()
        {
            // Detached, Added, Modified and Deleted all count as changed.
            return EntityState != EntityState.Unchanged;
        }

        /// <summary>
        /// Copies the Payslip's Department associations to the AdoptionLeavePayment's Department associations
        /// </summary>
        public void CopyPayslipDepartmentAssociations()
        {
            // Deleting first means repeated calls replace the associations rather than append to
            // them. The context is taken from Payslip, so Payslip must be non-null.
            DeleteDepartmentAssociations(Payslip.Context);

            foreach (PayslipDepartmentAssociation payslipAssociation in Payslip.DepartmentAssociations)
            {
                // Department and Weighting are set before Add, while the new association is still
                // detached. Its OnWeightingChanged therefore returns early and does not rebalance
                // other weightings.
                DepartmentAssociations.Add(new AdoptionLeavePaymentDepartmentAssociation
                {
                    Department = payslipAssociation.Department,
                    Weighting = payslipAssociation.Weighting
                });
            }

            // Raised only after all copies are added, so handlers see the complete new set. The
            // null check skips the call when nobody has subscribed.
            if (DepartmentsChanged != null)
            {
                DepartmentsChanged(this, EventArgs.Empty);
            }
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            // ToList takes a snapshot first, because deleting an association removes it from this
            // collection and would otherwise change the sequence being enumerated.
            foreach (AdoptionLeavePaymentDepartmentAssociation association in DepartmentAssociations.ToList())
            {
                context.DeleteObject(association);
            }
        }

        /// <summary>
        /// Calculates the benefit payment amount for AdoptionLeave payments
        /// </summary>
        public void Calculate(bool calculateIfInScheduledPayslip = false)
        {
            // Payment start date is the later of the AdoptionLeave.StartDate and the Payslip.Period.Start
            StartDate = DateTimeUtilities.Max(AdoptionLeave.StartDate, Payslip.Period.StartDate);
            // Both dates are set before the scheduled check, so they update even when the amounts
            // are zeroed. Example: leave from day 10 to day 100 and a period from day 1 to day 31
            // give day 10 to day 31.
            EndDate = DateTimeUtilities.Min(AdoptionLeave.EndDate, Payslip.Period.EndDate);

            // A scheduled payslip gets a zero benefit and an empty description unless the caller
            // passes true.
            if (!calculateIfInScheduledPayslip && Payslip.IsScheduled)
            {
                BenefitAmount = decimal.Zero;
                BenefitDescription = String.Empty;
                return;
            }

            // The leave needs both the employer-pays flag and a non-zero weekly amount; otherwise
            // the else branch writes zero and "Not applicable".
            if (AdoptionLeave.IsEmployerPayingBenefit && AdoptionLeave.BenefitAmount != decimal.Zero)
            {
                // Steps the first benefit payment date forward in whole weeks until it is on or
                // after the period start, which keeps it on the same weekday. Example: a first
                // payment on day 3 with a period starting on day 15 moves to day 10 and then to
                // day 17.
                DateTime firstPaymentDate = ParentingLeave.BenefitFirstPaymentDate;
                while (firstPaymentDate < Payslip.Period.StartDate) firstPaymentDate = firstPaymentDate.AddDays(7);

                decimal paymentAmount = 0;

                int numberOfPayments = 0;
                int numberOfProratePayments = 0;

                // The trailing pro rata case measures against this cap, the leave start plus 167
                // days or the leave end if that is earlier. The loop itself stops at
                // BenefitLastPaymentDate.
                DateTime estimatedBenefitLastPaymentDate = DateTimeUtilities.Min(AdoptionLeave.EndDate, AdoptionLeave.StartDate.AddDays(167));

                // Visits each weekly payment date inside the period, up to BenefitLastPaymentDate.
                // If there are none, the amount stays zero and no payments are counted.
                for (; firstPaymentDate <= Payslip.Period.EndDate && firstPaymentDate <= ParentingLeave.BenefitLastPaymentDate; firstPaymentDate = firstPaymentDate.AddDays(7))
                {
                    // Leading partial week: days is 6 minus the gap to the leave start. Example: a
                    // start 2 days after the payment date gives 4 days and pays 4/6 of the weekly
                    // rate. A gap of 6 gives 0, and that week is skipped without being counted.
                    if (AdoptionLeave.StartDate > firstPaymentDate)
                    {
                        // The adoption start date is in a previous week
                        int days = 7 - AdoptionLeave.StartDate.Subtract(firstPaymentDate).Days - 1;

                        if (days == 0) continue;

                        paymentAmount += AdoptionLeave.BenefitAmount * (days / new decimal(6));

                        // Only weeks of fewer than six days count as pro rata.
                        if (days < 6) numberOfProratePayments++;
                    }
                    else if (estimatedBenefitLastPaymentDate < firstPaymentDate.AddDays(6))
                    {
                        // The parent end date is in a following week
                        int days = Math.Min(6, estimatedBenefitLastPaymentDate.Subtract(firstPaymentDate).Days + 1);

                        // Trailing partial week: days is the gap to the capped last day plus one,
                        // at most 6. Example: a cap 2 days after the payment date gives 3 days and
                        // pays 3/6 of the weekly rate. A cap on the day before the payment date
                        // gives 0, and that week is skipped.
                        if (days == 0) continue;

                        paymentAmount += AdoptionLeave.BenefitAmount * (days / new decimal(6));

                        if (days < 6) numberOfProratePayments++;
                    }
                    else
                    {
                        // A full weeks payment
                        paymentAmount += AdoptionLeave.BenefitAmount;
                    }

                    // Full and pro rata weeks are counted alike; weeks skipped for zero days are
                    // not.
                    numberOfPayments++;
                }

                // A hack, stop two prorate payments
                if (numberOfProratePayments == 2)
                {
                    // With exactly two pro rata weeks, the description reports one fewer week and
                    // no pro rata note, while paymentAmount keeps both parts. Example: 4 and 2
                    // days give 4/6 + 2/6, exactly one weekly rate.
                    numberOfPayments--;
                    numberOfProratePayments = 0;
                }

                BenefitAmount = paymentAmount;
                // Builds the count in words, "week" or "weeks", and the weekly rate to two
                // decimals. The suffix is "(pro rata)" for a single pro rata payment and "(one
                // week pro rata)" when there are several payments; appending null adds nothing.
                BenefitDescription = Int32Utilities.ToWordString(numberOfPayments, true) + " week" + (numberOfPayments == 1 ? "" : "s") + " at €" + AdoptionLeave.BenefitAmount.ToString("N02") + " per week" + ((numberOfProratePayments > 0) ? (numberOfPayments == 1 ? " (pro rata)" : " (one week pro rata)") : null);
            }
            else
            {
                // This is reached when the employer does not pay the benefit or the weekly amount
                // is zero.
                BenefitAmount = decimal.Zero;
                BenefitDescription = "Not applicable";
            }
        }

        /// <summary>
        /// Works independently of Calculate. The caller supplies the sums of the payslip's other
        /// payments and DSP benefit payments, and only the gross pay method uses them.
        /// </summary>
        public void CalculateTopUpAmount(decimal sumOfPayments, decimal sumOfDspBenefitPayments, bool calculateIfInScheduledPayslip = false)
        {
            // calculate the top up amount - deducting the sum of current payments and the benefit amount from the gross top up
            if (!calculateIfInScheduledPayslip && Payslip.IsScheduled)
            {
                TopUpAmount = decimal.Zero;
                TopUpDescription = null;
                return;
            }

            // No top-up method, or a zero top-up, clears both fields.
            if (AdoptionLeave.TopUpMethod == TopUpMethod.None || AdoptionLeave.TopUp == decimal.Zero)
            {
                TopUpAmount = decimal.Zero;
                TopUpDescription = null;
                return;
            }

            // A TopUpMethod other than None, FixedAmount or GrossPay matches no branch, so
            // TopUpAmount and TopUpDescription keep their previous values.
            if (AdoptionLeave.TopUpMethod == TopUpMethod.FixedAmount)
            {
                // A fixed top-up is paid in full, whatever the other payments are.
                TopUpAmount = AdoptionLeave.TopUp;
                TopUpDescription = String.Format("Fixed amount of {0}{1}.", "€", TopUpAmount.ToString("N02"));
            }
            else if (AdoptionLeave.TopUpMethod == TopUpMethod.GrossPay)
            {
                // topup gross equal to desired gross minus the sum of payments and dsp benefit payments, never negative value is acceptable
                TopUpAmount = Math.Max(decimal.Zero, (AdoptionLeave.TopUp) - (sumOfPayments + sumOfDspBenefitPayments));
                // Example: a target of 600 with other payments of 300 and benefits of 200 gives
                // 100; if they sum to 650, the result is clamped to 0.
                TopUpDescription = String.Format("To achieve gross earnings of {0}{1}", "€", AdoptionLeave.TopUp.ToString("N02"));
            }
        }

        /// <summary>
        /// Explicit IEntity member that exposes the EntityObject's own tracking state.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get { return base.EntityState; }
        }
    }
}
