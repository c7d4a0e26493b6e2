/*
 * Models an auto-enrolment pension scheme as an Entity Framework object that can stand alone or
 * belong to an account, and keeps the scheme deductions on an employee's open payslips in step
 * with that employee's enrolment. OnChanged walks the employee's open payslips from the earliest
 * period end onwards. It adds a deduction where the payslip's enrolment in this scheme is active,
 * removes one where it is not, and then recalculates from the earliest payslip. OnSaving refreshes
 * each deduction's amounts before a save, but only while no closed payslip uses the scheme. The
 * constructor seeds default rates and limits directly. The change hooks on the contribution level
 * and earnings basis reset those values only once the entity is attached. The Deductions,
 * Enrolments and Contributions getters can reload themselves from the context, and a single shared
 * flag stops them re-entering that reload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightPayModel", Name = "AeQualifyingScheme")]
    [DataContract(IsReference = true)]
    public class AeQualifyingScheme : EntityObject, IAeAccountItem, IEntity, IPensionScheme, IOnSaving, IEntityWithGuid, IHasCollectionTracking, INotifyAfterAdded, INotifyAfterDeleted
    {
        /// <summary>
        /// One flag shared by the Deductions, Enrolments and Contributions getters. While any one
        /// of them is reloading from the context, every getter returns its raw related collection
        /// instead of starting another reload.
        /// </summary>
        private bool _isReloadingEntityCollection;
        private long _Id;
        private string _Guid;
        private long? _AeAccountId;
        private string _Name;
        private string _Reference;
        private AeContributionLevel _AeContributionLevel;
        private AeEarningsBasis _AeEarningsBasis;
        private decimal _Phase1EmployerContributionRate;
        private decimal _Phase1EmployeeContributionRate;
        private decimal _Phase2EmployerContributionRate;
        private decimal _Phase2EmployeeContributionRate;
        private decimal _Phase3EmployerContributionRate;
        private decimal _Phase3EmployeeContributionRate;
        private decimal? _OverridingQualifyingEarningsLowerLimit;
        private decimal? _OverridingQualifyingEarningsUpperLimit;
        private decimal? _DefaultEmployeeContributionFixedAmount;
        private decimal? _DefaultEmployerContributionFixedAmount;
        private string _Nest_PaymentInstructions;
        private long? _ImportedId;
        /// <summary>
        /// When set, the Deductions getter reloads that collection from the context, overwriting
        /// local changes, the next time it is read. The enrolment and contribution flags below do
        /// the same for their own collections.
        /// </summary>
        private bool _isDeductionsInvalid;
        private bool _isEnrolmentsInvalid;
        private bool _isContributionsInvalid;

        /// <summary>
        /// Builds the display text as "Name (AccountName)", for example "Main (Acct)", or just the
        /// scheme name when the scheme has no account. The standalone check keeps this from reading
        /// Account.Name on a null account.
        /// </summary>
        public string Description
        {
            get { return IsStandalone ? Name : $"{Name} ({Account.Name})"; }
        }

        /// <summary>
        /// Works from the AeAccount navigation reference, so a scheme that is not yet linked, or
        /// has been unlinked, counts as standalone.
        /// </summary>
        public bool IsStandalone
        {
            get { return Account == null; }
        }

        /// <summary>
        /// Attached to the Enrolments collection by OnInitializeCollectionTracking. Adding or
        /// removing an enrolment makes the owning account's enrolment submission status out of
        /// date, so the account is told to invalidate it.
        /// </summary>
        void Enrolment_AssociationChanged(object sender, CollectionChangeEventArgs args)
        {
            switch (args.Action)
            {
                case CollectionChangeAction.Add:
                        
                    AeEnrolment addedEnrolment = args.Element as AeEnrolment;

                    // Only enrolments in the Added state count, so enrolments that are merely
                    // loaded or attached into the collection from the store do not mark the
                    // account as changed.
                    if (addedEnrolment == null || addedEnrolment.EntityState != EntityState.Added) break;
                        
                    if(Account != null) 
                    { 
                        Account.InvalidateEnrolmentSubmissionStatus();
                    }

                    break;

                case CollectionChangeAction.Remove:

                    // While the account's context is detaching entities, the removals are part of
                    // the teardown rather than user edits, so they are ignored.
                    if (Account != null && Account.Context.IsDetaching) break;

                    AeEnrolment removedEnrolment = args.Element as AeEnrolment;

                    // Bug 10318 - AE enrolment added to a schme, then a new payslip created in Wizard despatch and removed (without saving)
                    // causing an exception
                    // This fix also handles the case when the scheme in the session state and the current scheme are different because
                    // a wizard run has resulted in a change to the scheme.  The enrolment has already been removed because 
                    // different employees are sometimes enrolled in different schemes. We don't want to dirty the account.                    
                    if (removedEnrolment == null || removedEnrolment.EntityState == EntityState.Detached ||
                        removedEnrolment.EntityState == EntityState.Deleted) break;
                    
                    // A standalone scheme has no account status to invalidate, so removals and
                    // additions on it have no further effect here.
                    if (Account != null)
                    {
                        Account.InvalidateEnrolmentSubmissionStatus();
                    }

                    break;
            }
        }

        /// <summary>
        /// Resets all six phased percentage rates to the fixed defaults, overwriting any rates
        /// already entered. The constructor calls it, and OnAeContributionLevelChanged calls it
        /// whenever the level changes on an attached entity, whatever the new level is.
        /// </summary>
        private void UpdateContributionRates()
        {
            this.Phase1EmployerContributionRate = 1;
            this.Phase1EmployeeContributionRate = 1;
            this.Phase2EmployerContributionRate = 2;
            this.Phase2EmployeeContributionRate = 3;
            this.Phase3EmployerContributionRate = 3;
            this.Phase3EmployeeContributionRate = 5;
        }

        /// <summary>
        /// Called from the constructor and from OnAeEarningsBasisChanged. A qualifying-earnings
        /// scheme clears both override limits, so later reads fall back to whatever non-overridden
        /// limits the callers use.
        /// </summary>
        private void UpdateEarningsLimits()
        {
            // By setting these to NULL, calculations will be correct.  Default values will be used for rendering forms.
            if (AeEarningsBasis == AeEarningsBasis.QualifyingEarnings)
            {
                OverridingQualifyingEarningsLowerLimit = null;
                OverridingQualifyingEarningsUpperLimit = null;
            }
            else
            {
                // For whole pay, let's use existing limits as a starting point.  
                // NOTE: These will only be used for subsequent calcultions if the user used the dialogue 
                // associated with this type of AE scheme configuration to set the limits BEFORE this event 
                // handler is called (and sets the limits to NULL).
                OverridingQualifyingEarningsLowerLimit = Constants.AutoEnrolment.QualifyingEarningsLowerLimit[Belvovan.UK.Workings.PeriodType.Month];
                OverridingQualifyingEarningsUpperLimit = Constants.AutoEnrolment.QualifyingEarningsUpperLimit[Belvovan.UK.Workings.PeriodType.Month];
            }
        }

        /// <summary>
        /// Picks the rate by date. A date before Phase3StartDate gets the phase 2 rate, and any
        /// later date, or a date equal to it, gets the phase 3 rate. With the constructor defaults,
        /// this gives 3 before that date and 5 from it onwards. The phase 1 rates are not consulted
        /// here.
        /// </summary>
        internal decimal GetEmployeeContributionRate(DateTime date)
        {
            return date < Constants.AutoEnrolment.Phase3StartDate ? Phase2EmployeeContributionRate : Phase3EmployeeContributionRate;
        }
    
        /// <summary>
        /// Uses the same date split as the employee rate. With the constructor defaults, it returns
        /// 2 before Phase3StartDate and 3 from that date onwards.
        /// </summary>
        internal decimal GetEmployerContributionRate(DateTime date)
        {
            return date < Constants.AutoEnrolment.Phase3StartDate ? Phase2EmployerContributionRate : Phase3EmployerContributionRate;
        }

        public bool HasEnrolments()
        {
            // Reading Enrolments goes through its getter, so a pending invalidation reloads the
            // collection before it is counted.
            return Enrolments.Any();
        }

        /// <summary>
        /// Answers true when any deduction for this scheme sits on a payslip that is no longer
        /// open. OnSaving uses it to leave paid figures untouched.
        /// </summary>
        public bool IsReferencedInClosedPayslips()
        {
            // A scheme attached to an account queries the context's deduction set by this scheme's
            // Id. A standalone scheme only checks its own Deductions collection, so the answer
            // depends on which deductions are present there.
            return Account != null
                ? Account.Context.AeQualifyingSchemeDeductions.Any(e => e.AeQualifyingSchemeId == Id && !e.Payslip.IsOpen)
                : Deductions.Any(e => !e.Payslip.IsOpen);
        }

        /// <summary>
        /// Marks the scheme and all of its dependants for deletion in the given context. The
        /// deletes take effect only when the context saves.
        /// </summary>
        public void Delete(Data.Entities context)
        {
            // Each loop iterates over a ToList snapshot, because deleting an entity removes it
            // from these relationship collections and would otherwise change them while they are
            // being enumerated.
            foreach (var enrolment in Enrolments.ToList())
            {
                enrolment.Delete(context);
            }

            foreach (var contribution in Contributions.ToList())
            {
                contribution.Delete(context);
            }

            // Deductions have no Delete method of their own here, so their department associations
            // are removed first and the deduction object itself is then deleted from the context.
            foreach (var deduction in Deductions.ToList())
            {
                deduction.DeleteDepartmentAssociations(context);

                context.DeleteObject(deduction);
            }

            // The scheme is deleted last, after every dependant has already been marked for
            // deletion.
            context.DeleteObject(this);
        }

        /// <summary>
        /// Event handler for when to add / remove a contribution deduction to a payslip.
        /// </summary>
        /// <param name="employee">Employee affected by change.</param>
        /// <param name="taxReliefMethod">Company's tax relief method. Can be null if not required.</param>
        internal void OnChanged(Employee employee, TaxReliefMethod taxReliefMethod)
        {
            // The cast picks the list overload. Passing a null list makes that overload check all
            // of the employee's payslips.
            OnChanged((List<Payslip>)null, employee, taxReliefMethod);
        }

        /// <summary>
        /// Event handler for when to add / remove a contribution deduction to a payslip.
        /// </summary>
        /// <param name="payslip">Payslips that require checking for a contribution deduction and calculation of its value.</param>
        /// <param name="employee">Employee affected by change.</param>
        /// <param name="taxReliefMethod">Company's tax relief method. Can be null if not required.</param>
        internal void OnChanged(Payslip payslip, Employee employee, TaxReliefMethod taxReliefMethod)
        {
            // Wraps a single payslip in a one-item list. A null payslip would therefore end up as
            // a null entry in that list, not as a null list.
            OnChanged(new List<Payslip> { payslip }, employee, taxReliefMethod);
        }

        /// <summary>
        /// Event handler for when to add / remove a contribution deduction to a payslip.
        /// </summary>
        /// <param name="payslips">Payslips that require checking for a contribution deduction and calculation of its value.</param>
        /// <param name="employee">Employee affected by change.</param>
        /// <param name="taxReliefMethod">Company's tax relief method. Can be null if not required.</param>
        internal void OnChanged(List<Payslip> payslips,Employee employee, TaxReliefMethod taxReliefMethod)
        {
            // With no employee there are no payslips to check and no context to delete through, so
            // nothing is done.
            if (employee == null) return;

            // Keeps only open payslips that either already carry a deduction for this scheme or
            // now qualify for one, ordered by period end date. For example, open payslips ending
            // in March, January and February, each with an active enrolment here, are processed
            // January, February, March.
            payslips = (payslips ?? employee.Payslips.ToList())
                .Where(e => e.IsOpen && (IsAppliedTo(e) || IsRelevantTo(e)))
                .OrderBy(e => e.Period.EndDate)
                .ToList();

            // Without this check, First() below would throw when nothing qualifies.
            if (!payslips.Any()) return;
            
            foreach (var payslip in payslips)
            {
                bool isRelevant = IsRelevantTo(payslip);

                // Holds the payslip's existing deduction for this scheme, or null when there is
                // none. If duplicates exist, only the first is added or removed in this pass.
                var deduction = payslip.AeQualifyingSchemeDeductions.FirstOrDefault(e => e.Scheme == this);

                // Calculation is switched off while the payslip's deductions change, so the
                // payslip does not recalculate on each edit. The original setting is remembered so
                // a caller's own disabled state is kept and not switched back on.
                var isDisabled = payslip.IsCalculationDisabled;

                if (!isDisabled)
                {
                    payslip.IsCalculationDisabled = true;
                }

                // Add when the enrolment is active and no deduction exists, and delete when the
                // enrolment is no longer active and one does exist. A payslip that already matches
                // its enrolment state is left as it is.
                if (isRelevant && deduction == null)
                {
                    deduction = new AeQualifyingSchemeDeduction(this, taxReliefMethod, payslip);
                   
                    // Places the new deduction after every other addition and deduction on the
                    // payslip. For example, existing orders 0, 1 and 4 give 5, and a payslip with
                    // none gives 0. The Max is read after the constructor runs, which takes the
                    // payslip as an argument.
                    deduction.Order = payslip.AdditionsAndDeductions.Any() ? payslip.AdditionsAndDeductions.Max(e => e.Order) + 1 : 0;
                }
                else if (!isRelevant && deduction != null)
                {
                    // Department associations are removed before the deduction itself is deleted,
                    // through the employee's context, the same way Delete does it.
                    deduction.DeleteDepartmentAssociations(employee.Context);

                    employee.Context.DeleteObject(deduction);
                }

                // Calculation is switched back on only if this method was the one that switched it
                // off.
                if (!isDisabled)
                {
                    payslip.IsCalculationDisabled = false;
                }
            }

            // Only the earliest affected payslip is calculated explicitly. Calculation was already
            // restored on each payslip in the loop.
            payslips.First().Calculate();
        }

        /// <summary>
        /// Is the payslip relevant to this scheme.
        /// </summary>
        /// <param name="payslip">Payslip.</param>
        /// <returns>True or false whether the payslip is relevant.</returns>
        bool IsRelevantTo(Payslip payslip)
        {
            // A payslip qualifies only when its enrolment belongs to this scheme and its AE status
            // is Enrolled, OptedIn or Joined. Any other status, or a missing enrolment, means no
            // deduction.
            return payslip.AeEnrolment != null &&
                   payslip.AeEnrolment.Scheme == this &&
                   (payslip.AeStatus == AeStatus.Enrolled || payslip.AeStatus == AeStatus.OptedIn || payslip.AeStatus == AeStatus.Joined);
        }

        /// <summary>
        /// Is this scheme applied to the payslip.
        /// </summary>
        /// <param name="payslip">Payslip.</param>
        /// <returns>True or false whether the payslip holds a deduction for this scheme.</returns>
        bool IsAppliedTo(Payslip payslip)
        {
            // Compares by reference to this instance, so a deduction linked to another copy of the
            // same scheme is not matched.
            return payslip.AeQualifyingSchemeDeductions.Any(e => e.Scheme == this);
        }

        /// <summary>
        /// Save-time hook that refreshes the amounts on every deduction of this scheme, so they
        /// match the scheme's settings.
        /// </summary>
        public void OnSaving(Entities entities, System.Data.Entity.Core.Objects.ObjectStateEntry entry)
        {
            // When even one closed payslip uses the scheme, the deductions on open payslips are
            // skipped too. The whole refresh is all or nothing.
            if (IsReferencedInClosedPayslips())
            {
                // Do not alter deductions associated with payslips that have been paid and are now closed.
                return;
            }
            
            // Keep the values up to date for open payslips.
            if (AeContributionLevel == AeContributionLevel.FixedAmountCustom)
            {
                foreach (var deduction in Deductions)
                {
                    deduction.UseFixedAmounts();
                }
            }
            else
            {
                foreach (var deduction in Deductions)
                {
                    deduction.ApplyMinimumContributionRates();
                }
            }
        }

        /// <summary>
        /// OnConstructed runs before collection tracking is wired up, so setting the defaults does
        /// not fire the Account or enrolment handlers.
        /// </summary>
        public AeQualifyingScheme()
        {
            OnConstructed();
            ((IHasCollectionTracking)this).InitializeCollectionTracking();
        }

        /// <summary>
        /// A new entity is still detached, so the AeContributionLevel and AeEarningsBasis setters
        /// return from their change hooks without doing anything. The default rates and limits are
        /// therefore set by direct calls here.
        /// </summary>
        private void OnConstructed()
        {
            AeContributionLevel = AeContributionLevel.PercentagePhased;
            AeEarningsBasis = AeEarningsBasis.QualifyingEarnings;
            UpdateContributionRates();
            UpdateEarningsLimits();
        }

        /// <summary>
        /// Entity key. Each setter follows the same pattern: it returns early on an equal value, so
        /// no change notification fires and the state tracker does not mark the entity modified,
        /// and it then reports changing, stores, and reports changed.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                if (_Id == value) return;
                ReportPropertyChanging("Id");
                _Id = SetValidValue(value);
                ReportPropertyChanged("Id");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Guid
        {
            get { return _Guid; }
            set
            {
                if (_Guid == value) return;
                ReportPropertyChanging("Guid");
                // The true argument lets SetValidValue accept a null Guid, matching IsNullable =
                // true on the column.
                _Guid = SetValidValue(value, true);
                ReportPropertyChanged("Guid");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public long? AeAccountId
        {
            get { return _AeAccountId; }
            set
            {
                if (_AeAccountId == value) return;
                ReportPropertyChanging("AeAccountId");
                _AeAccountId = SetValidValue(value);
                ReportPropertyChanged("AeAccountId");
            }
        }

        /// <summary>
        /// Name is declared non-nullable, and SetValidValue with false throws on a null string.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name == value) return;
                ReportPropertyChanging("Name");
                _Name = SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Reference
        {
            get { return _Reference; }
            set
            {
                if (_Reference == value) return;
                ReportPropertyChanging("Reference");
                _Reference = SetValidValue(value, true);
                ReportPropertyChanged("Reference");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public AeContributionLevel AeContributionLevel
        {
            get { return _AeContributionLevel; }
            set
            {
                if (_AeContributionLevel == value) return;
                ReportPropertyChanging("AeContributionLevel");
                // The enum is passed through SetValidValue as its int value and cast back. The
                // change hook runs only after ReportPropertyChanged, so the new level is already
                // stored when the rates are reset.
                _AeContributionLevel = (AeContributionLevel)SetValidValue((int)value);
                ReportPropertyChanged("AeContributionLevel");
                OnAeContributionLevelChanged();
            }
        }

        /// <summary>
        /// Applies only to attached entities. Any level change on such an entity resets the phased
        /// rates to the defaults, including a change to FixedAmountCustom.
        /// </summary>
        private void OnAeContributionLevelChanged()
        {
            if (base.EntityState == EntityState.Detached) return;

            UpdateContributionRates();
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public AeEarningsBasis AeEarningsBasis
        {
            get { return _AeEarningsBasis; }
            set
            {
                if (_AeEarningsBasis == value) return;
                ReportPropertyChanging("AeEarningsBasis");
                _AeEarningsBasis = (AeEarningsBasis)SetValidValue((int)value);
                ReportPropertyChanged("AeEarningsBasis");
                OnAeEarningsBasisChanged();
            }
        }

        /// <summary>
        /// Also skips detached entities. An attached scheme switching to a basis other than
        /// qualifying earnings has its override limits filled from the monthly defaults.
        /// </summary>
        private void OnAeEarningsBasisChanged()
        {
            if (base.EntityState == EntityState.Detached) return;

            UpdateEarningsLimits();
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Phase1EmployerContributionRate
        {
            get { return _Phase1EmployerContributionRate; }
            set
            {
                if (_Phase1EmployerContributionRate == value) return;
                ReportPropertyChanging("Phase1EmployerContributionRate");
                _Phase1EmployerContributionRate = SetValidValue(value);
                ReportPropertyChanged("Phase1EmployerContributionRate");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Phase1EmployeeContributionRate
        {
            get { return _Phase1EmployeeContributionRate; }
            set
            {
                if (_Phase1EmployeeContributionRate == value) return;
                ReportPropertyChanging("Phase1EmployeeContributionRate");
                _Phase1EmployeeContributionRate = SetValidValue(value);
                ReportPropertyChanged("Phase1EmployeeContributionRate");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Phase2EmployerContributionRate
        {
            get { return _Phase2EmployerContributionRate; }
            set
            {
                if (_Phase2EmployerContributionRate == value) return;
                ReportPropertyChanging("Phase2EmployerContributionRate");
                _Phase2EmployerContributionRate = SetValidValue(value);
                ReportPropertyChanged("Phase2EmployerContributionRate");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Phase2EmployeeContributionRate
        {
            get { return _Phase2EmployeeContributionRate; }
            set
            {
                if (_Phase2EmployeeContributionRate == value) return;
                ReportPropertyChanging("Phase2EmployeeContributionRate");
                _Phase2EmployeeContributionRate = SetValidValue(value);
                ReportPropertyChanged("Phase2EmployeeContributionRate");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Phase3EmployerContributionRate
        {
            get { return _Phase3EmployerContributionRate; }
            set
            {
                if (_Phase3EmployerContributionRate == value) return;
                ReportPropertyChanging("Phase3EmployerContributionRate");
                _Phase3EmployerContributionRate = SetValidValue(value);
                ReportPropertyChanged("Phase3EmployerContributionRate");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Phase3EmployeeContributionRate
        {
            get { return _Phase3EmployeeContributionRate; }
            set
            {
                if (_Phase3EmployeeContributionRate == value) return;
                ReportPropertyChanging("Phase3EmployeeContributionRate");
                _Phase3EmployeeContributionRate = SetValidValue(value);
                ReportPropertyChanged("Phase3EmployeeContributionRate");
            }
        }

        /// <summary>
        /// Set to null by UpdateEarningsLimits for the qualifying-earnings basis. Otherwise it
        /// holds the lower limit for the other bases, starting at the monthly default.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? OverridingQualifyingEarningsLowerLimit
        {
            get { return _OverridingQualifyingEarningsLowerLimit; }
            set
            {
                if (_OverridingQualifyingEarningsLowerLimit == value) return;
                ReportPropertyChanging("OverridingQualifyingEarningsLowerLimit");
                _OverridingQualifyingEarningsLowerLimit = SetValidValue(value);
                ReportPropertyChanged("OverridingQualifyingEarningsLowerLimit");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? OverridingQualifyingEarningsUpperLimit
        {
            get { return _OverridingQualifyingEarningsUpperLimit; }
            set
            {
                if (_OverridingQualifyingEarningsUpperLimit == value) return;
                ReportPropertyChanging("OverridingQualifyingEarningsUpperLimit");
                _OverridingQualifyingEarningsUpperLimit = SetValidValue(value);
                ReportPropertyChanged("OverridingQualifyingEarningsUpperLimit");
            }
        }

        /// <summary>
        /// Fixed default amounts that, together with the employer amount below, sit alongside the
        /// FixedAmountCustom level, whose deductions OnSaving refreshes through UseFixedAmounts.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? DefaultEmployeeContributionFixedAmount
        {
            get { return _DefaultEmployeeContributionFixedAmount; }
            set
            {
                if (_DefaultEmployeeContributionFixedAmount == value) return;
                ReportPropertyChanging("DefaultEmployeeContributionFixedAmount");
                _DefaultEmployeeContributionFixedAmount = SetValidValue(value);
                ReportPropertyChanged("DefaultEmployeeContributionFixedAmount");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public decimal? DefaultEmployerContributionFixedAmount
        {
            get { return _DefaultEmployerContributionFixedAmount; }
            set
            {
                if (_DefaultEmployerContributionFixedAmount == value) return;
                ReportPropertyChanging("DefaultEmployerContributionFixedAmount");
                _DefaultEmployerContributionFixedAmount = SetValidValue(value);
                ReportPropertyChanged("DefaultEmployerContributionFixedAmount");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Nest_PaymentInstructions
        {
            get { return _Nest_PaymentInstructions; }
            set
            {
                if (_Nest_PaymentInstructions == value) return;
                ReportPropertyChanging("Nest_PaymentInstructions");
                _Nest_PaymentInstructions = SetValidValue(value, true);
                ReportPropertyChanged("Nest_PaymentInstructions");
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public long? ImportedId
        {
            get { return _ImportedId; }
            set
            {
                if (_ImportedId == value) return;
                ReportPropertyChanging("ImportedId");
                _ImportedId = SetValidValue(value);
                ReportPropertyChanged("ImportedId");
            }
        }

        /// <summary>
        /// Navigation to the owning account, resolved through the relationship manager on each
        /// access. Assigning null makes the scheme standalone, which raises the "Account"
        /// notification wired in InitializeCollectionTracking.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "AeAccountAeQualifyingScheme", "AeAccount")]
        public AeAccount Account
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeAccount>("BrightPayModel.AeAccountAeQualifyingScheme", "AeAccount").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeAccount>("BrightPayModel.AeAccountAeQualifyingScheme", "AeAccount").Value = value; }
        }

        /// <summary>
        /// The setter attaches the supplied reference object only when it is not null. A null
        /// assignment is ignored and leaves the existing reference in place.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<AeAccount> AccountReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeAccount>("BrightPayModel.AeAccountAeQualifyingScheme", "AeAccount"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AeAccount>("BrightPayModel.AeAccountAeQualifyingScheme", "AeAccount", value);
                }
            }
        }

        /// <summary>
        /// Deductions of this scheme on payslips. The getter may replace the cached collection with
        /// a fresh load, as described on the flag fields.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "AeQualifyingSchemeAeQualifyingSchemeDeduction", "AeQualifyingSchemeDeduction")]
        public EntityCollection<AeQualifyingSchemeDeduction> Deductions
        {
            get
            {
                var deductions = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeQualifyingSchemeDeduction>("BrightPayModel.AeQualifyingSchemeAeQualifyingSchemeDeduction", "AeQualifyingSchemeDeduction");

                // During a reload, LoadProperty may read this property again. Returning the raw
                // collection here stops that read from starting a nested reload.
                if (_isReloadingEntityCollection) return deductions;

                if (_isDeductionsInvalid)
                {
                    // Only a collection that has already been loaded can hold stale entries. An
                    // unloaded one has nothing cached to refresh, so its flag is simply cleared.
                    if (deductions.IsLoaded)
                    {
                        // The context is taken from the entity when it exposes one, and otherwise
                        // from the collection's source query.
                        ObjectContext context = this is IEntityWithContext ? ((IEntityWithContext)this).Context : ((ObjectQuery)deductions.CreateSourceQuery()).Context;

                        // The shared flag is raised only for the duration of LoadProperty.
                        // OverwriteChanges replaces local edits to the related deductions with the
                        // stored values.
                        _isReloadingEntityCollection = true;
                        context.LoadProperty(this, e => e.Deductions, MergeOption.OverwriteChanges);
                        _isReloadingEntityCollection = false;
                        _isDeductionsInvalid = false;

                        // The collection is fetched again after the load instead of returning the
                        // earlier local reference.
                        return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeQualifyingSchemeDeduction>("BrightPayModel.AeQualifyingSchemeAeQualifyingSchemeDeduction", "AeQualifyingSchemeDeduction");
                    }

                    _isDeductionsInvalid = false;
                }

                return deductions;
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AeQualifyingSchemeDeduction>("BrightPayModel.AeQualifyingSchemeAeQualifyingSchemeDeduction", "AeQualifyingSchemeDeduction", value);
                }
            }
        }

        /// <summary>
        /// Enrolments linked to this scheme. Its AssociationChanged event drives
        /// Enrolment_AssociationChanged, and its getter follows the same reload rules as
        /// Deductions.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "AeQualifyingSchemeAeEnrolment", "AeEnrolment")]
        public EntityCollection<AeEnrolment> Enrolments
        {
            get
            {
                var enrolments = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeEnrolment>("BrightPayModel.AeQualifyingSchemeAeEnrolment", "AeEnrolment");

                if (_isReloadingEntityCollection) return enrolments;

                if (_isEnrolmentsInvalid)
                {
                    if (enrolments.IsLoaded)
                    {
                        ObjectContext context = this is IEntityWithContext ? ((IEntityWithContext)this).Context : ((ObjectQuery)enrolments.CreateSourceQuery()).Context;

                        _isReloadingEntityCollection = true;
                        context.LoadProperty(this, e => e.Enrolments, MergeOption.OverwriteChanges);
                        _isReloadingEntityCollection = false;
                        _isEnrolmentsInvalid = false;

                        return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeEnrolment>("BrightPayModel.AeQualifyingSchemeAeEnrolment", "AeEnrolment");
                    }

                    _isEnrolmentsInvalid = false;
                }

                return enrolments;
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AeEnrolment>("BrightPayModel.AeQualifyingSchemeAeEnrolment", "AeEnrolment", value);
                }
            }
        }

        /// <summary>
        /// Contributions linked to this scheme, reloaded on demand the same way as Deductions.
        /// Delete removes each of them through its own Delete method.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "AeQualifyingSchemeAeContribution", "AeContribution")]
        public EntityCollection<AeContribution> Contributions
        {
            get
            {
                var contributions = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeContribution>("BrightPayModel.AeQualifyingSchemeAeContribution", "AeContribution");

                if (_isReloadingEntityCollection) return contributions;

                if (_isContributionsInvalid)
                {
                    if (contributions.IsLoaded)
                    {
                        ObjectContext context = this is IEntityWithContext ? ((IEntityWithContext)this).Context : ((ObjectQuery)contributions.CreateSourceQuery()).Context;

                        _isReloadingEntityCollection = true;
                        context.LoadProperty(this, e => e.Contributions, MergeOption.OverwriteChanges);
                        _isReloadingEntityCollection = false;
                        _isContributionsInvalid = false;

                        return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeContribution>("BrightPayModel.AeQualifyingSchemeAeContribution", "AeContribution");
                    }

                    _isContributionsInvalid = false;
                }

                return contributions;
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AeContribution>("BrightPayModel.AeQualifyingSchemeAeContribution", "AeContribution", value);
                }
            }
        }

        /// <summary>
        /// Called once from the constructor. It wires change notification for the account link and
        /// then the enrolment handler.
        /// </summary>
        void IHasCollectionTracking.InitializeCollectionTracking()
        {
            // Changes to the account reference raise a property change for "Account", so anything
            // bound to it, or to values derived from it such as Description, hears about
            // relinking.
            AccountReference.AssociationChanged += (s, a) => OnPropertyChanged("Account");

            OnInitializeCollectionTracking();
        }

        private void OnInitializeCollectionTracking()
        {
            // The handler is attached to the collection returned at construction time.
            Enrolments.AssociationChanged += Enrolment_AssociationChanged;
        }

        /// <summary>
        /// Exposes the framework's entity state through the IEntity interface without adding
        /// another public member.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get { return base.EntityState; }
        }
    }
}
