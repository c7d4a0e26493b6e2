/*
 * Holds one savings scheme transaction for one payslip as an Entity Framework entity: the employee
 * and employer contribution settings, the computed contribution amounts, withdrawals, and the
 * starting and running balances. Every mapped setter reports the change to the change tracker.
 * Some setters also run hooks, but only once the object is attached. These hooks convert a
 * contribution between amount and percentage, clamp percentages, copy starting balances to the
 * employee's other transactions in the same scheme, and recalculate the owning payslip through
 * OnChanged. Calculate(fundablePay) turns the contribution settings into penny-rounded amounts. It
 * adds them to the balance of the employee's latest earlier transaction in the scheme, chosen by
 * period end date. Department associations can be rebuilt from the payslip's own associations.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// There are no comments for SavingsSchemeTransaction in the schema.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="SavingsSchemeTransaction")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class SavingsSchemeTransaction : EntityObject, IPayslipItemWithDepartmentAssociations
    {

        
        /// <summary>
        /// Backing field of the entity key.
        /// </summary>
        private long _Id;

        private long _SavingsSchemeId;

        /// <summary>
        /// Nullable, so a transaction can exist without a payslip foreign key value.
        /// </summary>
        private Nullable<long> _PayslipId;

        /// <summary>
        /// Decides how _EmployeeContribution is read in Calculate: as a fixed amount when Amount,
        /// otherwise as a percentage of fundable pay.
        /// </summary>
        private ContributionType _EmployeeContributionType;

        /// <summary>
        /// The entered rate or fixed amount; when the type is Percentage, the hook keeps it within
        /// 0 to 100 while attached.
        /// </summary>
        private decimal _EmployeeContribution;

        /// <summary>
        /// Money value produced by Calculate and rounded to the nearest penny; it is also the
        /// source when the type is switched.
        /// </summary>
        private decimal _EmployeeContributionAmount;

        /// <summary>
        /// Kept equal across all of the employee's transactions in the scheme by
        /// OnStartingEmployeeBalanceChanged.
        /// </summary>
        private decimal _StartingEmployeeBalance;

        /// <summary>
        /// Running balance set by Calculate: the previous transaction's balance, plus this
        /// contribution amount, minus this withdrawal.
        /// </summary>
        private decimal _EmployeeBalance;

        /// <summary>
        /// Subtracted from the balance in Calculate; changing it triggers a payslip recalculation.
        /// </summary>
        private decimal _EmployeeWithdrawl;

        private ContributionType _EmployerContributionType;

        private decimal _EmployerContribution;

        private decimal _EmployerContributionAmount;

        private decimal _StartingEmployerBalance;

        private decimal _EmployerBalance;

        private decimal _EmployerWithdrawl;

        private int _Order;

        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // The equality check skips notifications for an unchanged value. It also stops
                // hooks that assign their own property from re-entering indefinitely.
                if ((this._Id != value))
                {
                    // Changing is reported before the field is written and Changed after it, so
                    // the tracker sees both the old and the new value.
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property SavingsSchemeId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long SavingsSchemeId
        {
            get
            {
                return this._SavingsSchemeId;
            }
            set
            {
                if ((this._SavingsSchemeId != value))
                {
                    this.ReportPropertyChanging("SavingsSchemeId");
                    this._SavingsSchemeId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("SavingsSchemeId");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property PayslipId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> PayslipId
        {
            get
            {
                return this._PayslipId;
            }
            set
            {
                if ((this._PayslipId != value))
                {
                    this.ReportPropertyChanging("PayslipId");
                    this._PayslipId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipId");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property EmployeeContributionType in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public ContributionType EmployeeContributionType
        {
            get
            {
                return this._EmployeeContributionType;
            }
            set
            {
                if ((this._EmployeeContributionType != value))
                {
                    this.ReportPropertyChanging("EmployeeContributionType");
                    // The enum goes through the int overload of SetValidValue and is cast back, so
                    // the stored value is the same enum value.
                    this._EmployeeContributionType = (ContributionType)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("EmployeeContributionType");
                    // The hook runs after the field is written and reported, so it reads the new
                    // type when it converts the contribution.
                    this.OnEmployeeContributionTypeChanged();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property EmployeeContribution in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal EmployeeContribution
        {
            get
            {
                return this._EmployeeContribution;
            }
            set
            {
                if ((this._EmployeeContribution != value))
                {
                    this.ReportPropertyChanging("EmployeeContribution");
                    this._EmployeeContribution = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeContribution");
                    // The hook may assign this property again to clamp it, which re-enters this
                    // setter with the clamped value.
                    this.OnEmployeeContributionChanged();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property EmployeeContributionAmount in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal EmployeeContributionAmount
        {
            get
            {
                return this._EmployeeContributionAmount;
            }
            set
            {
                if ((this._EmployeeContributionAmount != value))
                {
                    this.ReportPropertyChanging("EmployeeContributionAmount");
                    this._EmployeeContributionAmount = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeContributionAmount");
                }
            }
        }

        /// <summary>
        /// True only while CopyStartingEmployeeBalance runs, so a transaction receiving a copied
        /// balance does not copy it on to the others again.
        /// </summary>
        private bool _disableStartingEmployeeBalanceCollation;

        /// <summary>
        /// There are no comments for Property StartingEmployeeBalance in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal StartingEmployeeBalance
        {
            get
            {
                return this._StartingEmployeeBalance;
            }
            set
            {
                if ((this._StartingEmployeeBalance != value))
                {
                    this.ReportPropertyChanging("StartingEmployeeBalance");
                    this._StartingEmployeeBalance = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingEmployeeBalance");
                    // Spreads the new starting balance to the employee's other transactions in the
                    // scheme, unless the collation flag is set.
                    this.OnStartingEmployeeBalanceChanged();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property EmployeeBalance in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal EmployeeBalance
        {
            get
            {
                return this._EmployeeBalance;
            }
            set
            {
                if ((this._EmployeeBalance != value))
                {
                    this.ReportPropertyChanging("EmployeeBalance");
                    this._EmployeeBalance = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeBalance");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property EmployeeWithdrawl in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal EmployeeWithdrawl
        {
            get
            {
                return this._EmployeeWithdrawl;
            }
            set
            {
                if ((this._EmployeeWithdrawl != value))
                {
                    this.ReportPropertyChanging("EmployeeWithdrawl");
                    this._EmployeeWithdrawl = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeWithdrawl");
                    // A withdrawal change only needs a recalculation, which updates the balance
                    // through Calculate.
                    this.OnEmployeeWithdrawlChanged();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property EmployerContributionType in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public ContributionType EmployerContributionType
        {
            get
            {
                return this._EmployerContributionType;
            }
            set
            {
                if ((this._EmployerContributionType != value))
                {
                    this.ReportPropertyChanging("EmployerContributionType");
                    this._EmployerContributionType = (ContributionType)StructuralObject.SetValidValue((int)value);
                    this.ReportPropertyChanged("EmployerContributionType");
                    // Mirrors the employee type hook: converts the employer contribution and then
                    // recalculates.
                    this.OnEmployerContributionTypeChanged();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property EmployerContribution in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal EmployerContribution
        {
            get
            {
                return this._EmployerContribution;
            }
            set
            {
                if ((this._EmployerContribution != value))
                {
                    this.ReportPropertyChanging("EmployerContribution");
                    this._EmployerContribution = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployerContribution");
                    // Mirrors the employee hook: clamps a percentage and then recalculates.
                    this.OnEmployerContributionChanged();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property EmployerContributionAmount in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal EmployerContributionAmount
        {
            get
            {
                return this._EmployerContributionAmount;
            }
            set
            {
                if ((this._EmployerContributionAmount != value))
                {
                    this.ReportPropertyChanging("EmployerContributionAmount");
                    this._EmployerContributionAmount = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployerContributionAmount");
                }
            }
        }

        /// <summary>
        /// Employer counterpart of _disableStartingEmployeeBalanceCollation, set only inside
        /// CopyStartingEmployerBalance.
        /// </summary>
        private bool _disableStartingEmployerBalanceCollation;

        /// <summary>
        /// There are no comments for Property StartingEmployerBalance in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal StartingEmployerBalance
        {
            get
            {
                return this._StartingEmployerBalance;
            }
            set
            {
                if ((this._StartingEmployerBalance != value))
                {
                    this.ReportPropertyChanging("StartingEmployerBalance");
                    this._StartingEmployerBalance = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("StartingEmployerBalance");
                    // Spreads the employer starting balance in the same way as the employee one.
                    this.OnStartingEmployerBalanceChanged();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property EmployerBalance in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal EmployerBalance
        {
            get
            {
                return this._EmployerBalance;
            }
            set
            {
                if ((this._EmployerBalance != value))
                {
                    this.ReportPropertyChanging("EmployerBalance");
                    this._EmployerBalance = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployerBalance");
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property EmployerWithdrawl in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal EmployerWithdrawl
        {
            get
            {
                return this._EmployerWithdrawl;
            }
            set
            {
                if ((this._EmployerWithdrawl != value))
                {
                    this.ReportPropertyChanging("EmployerWithdrawl");
                    this._EmployerWithdrawl = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployerWithdrawl");
                    // Triggers a payslip recalculation, which recomputes EmployerBalance.
                    this.OnEmployerWithdrawlChanged();
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Property Order in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int Order
        {
            get
            {
                return this._Order;
            }
            set
            {
                if ((this._Order != value))
                {
                    this.ReportPropertyChanging("Order");
                    this._Order = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Order");
                }
            }
        }

        /// <summary>
        /// There are no comments for DepartmentAssociations in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransactionDepartmentAssociation")]
        public EntityCollection<SavingsSchemeTransactionDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                // Resolves the collection through the relationship manager on each read.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<SavingsSchemeTransactionDepartmentAssociation>("BrightPayModel.SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransactionDepartmentAssociation");
            }
            set
            {
                // Assigning null is ignored, so this setter cannot detach the collection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<SavingsSchemeTransactionDepartmentAssociation>("BrightPayModel.SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransactionDepartmentAssociation", value);
                }
            }
        }
        
        /// <summary>
        /// Recomputes EmployeeContribution after a type switch, so that the same money amount is
        /// kept under the new type.
        /// </summary>
        private void OnEmployeeContributionTypeChanged()
        {
            // A detached object, such as one still being built by the constructor, skips
            // conversion and recalculation.
            if (EntityState == EntityState.Detached)
            {
                return;
            }

            if (EmployeeContributionType == ContributionType.Amount)
            {   // flip EmployeeContribution from EmployeeContributionAmount
                // Switching to Amount makes the last computed money amount the new fixed
                // contribution.
                EmployeeContribution = EmployeeContributionAmount;
            }
            else
            {   // flip EmployeeContribution from EmployeeContributionAmount and EmployeeContributionType
                // Without a nonzero fundable pay from an earlier Calculate, no percentage can be
                // derived, so the contribution keeps its old value. Example: an amount of 50 with
                // fundable pay of 2000 gives 50 / (0.01 × 2000) = 2.5 percent, passed through
                // RoundToNearestHundredthPenny.
                if (_lastUsedFundablePay.HasValue && _lastUsedFundablePay.Value != 0)
                {
                    EmployeeContribution = Workings.Extensions.RoundToNearestHundredthPenny(EmployeeContributionAmount / (0.01m /*percentage*/ * _lastUsedFundablePay.Value));
                }
            }
            // Recalculates the payslip, which refreshes the amounts from the converted
            // contribution.
            OnChanged();
        }

        /// <summary>
        /// Keeps a percentage contribution within 0 to 100 and then recalculates. For example, 120
        /// is reassigned as 100; re-entry then finds 100 in range.
        /// </summary>
        private void OnEmployeeContributionChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }

            // validate
            if (EmployeeContributionType == ContributionType.Percentage)
            {
                // Amount-type contributions are not clamped here, so any decimal value is kept.
                if (EmployeeContribution < 0)
                {
                    EmployeeContribution = 0;
                }
                else if (EmployeeContribution > 100)
                {
                    EmployeeContribution = 100;
                }
            }
            OnChanged();
        }
        
        /// <summary>
        /// Copies this transaction's starting employee balance to every other transaction of the
        /// same employee in this scheme.
        /// </summary>
        private void OnStartingEmployeeBalanceChanged()
        {
            if (EntityState == EntityState.Detached || _disableStartingEmployeeBalanceCollation)
            {
                return;
            }

            // Without a payslip there is no employee to match the other transactions against.
            if (Payslip == null)
                return;

            // The list is built before the loop, so the assignments made inside the loop do not
            // change the sequence being enumerated.
            var savingsSchemeTransactions = SavingsScheme.Transactions.Where(e => e.Id != Id && e.Payslip.EmployeeId == Payslip.EmployeeId).ToList();
            foreach (var transaction in savingsSchemeTransactions)
                transaction.CopyStartingEmployeeBalance(this);
        }
        
        /// <summary>
        /// Only recalculates; it does not validate the withdrawal value.
        /// </summary>
        private void OnEmployeeWithdrawlChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            OnChanged();
        }
        
        /// <summary>
        /// Employer version of OnEmployeeContributionTypeChanged, converting with the same formula
        /// and the same remembered fundable pay.
        /// </summary>
        private void OnEmployerContributionTypeChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }

            if (EmployerContributionType == ContributionType.Amount)
            {   // flip EmployerContribution from EmployerContributionAmount
                EmployerContribution = EmployerContributionAmount;
            }
            else
            {   // flip EmployerContribution from EmployerContributionAmount and EmployerContributionType
                // Without a nonzero fundable pay from Calculate, the contribution is left
                // unchanged.
                if (_lastUsedFundablePay.HasValue && _lastUsedFundablePay.Value != 0)
                {
                    EmployerContribution = Workings.Extensions.RoundToNearestHundredthPenny(EmployerContributionAmount / (0.01m /*percentage*/ * _lastUsedFundablePay.Value));
                }
            }
            OnChanged();
        }

        /// <summary>
        /// Employer version of the percentage clamp, followed by a recalculation.
        /// </summary>
        private void OnEmployerContributionChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            // validate
            if (EmployerContributionType == ContributionType.Percentage)
            {
                if (EmployerContribution < 0)
                {
                    EmployerContribution = 0;
                }
                else if (EmployerContribution > 100)
                {
                    EmployerContribution = 100;
                }
            }
            OnChanged();
        }
        
        /// <summary>
        /// Copies the starting employer balance to the employee's other transactions in this
        /// scheme, except while this transaction is itself receiving a copy.
        /// </summary>
        private void OnStartingEmployerBalanceChanged()
        {
            if (EntityState == EntityState.Detached || _disableStartingEmployerBalanceCollation)
            {
                return;
            }

            if (Payslip == null)
                return;

            // Matched by the employee of each transaction's payslip, excluding this transaction by
            // Id.
            var savingsSchemeTransactions = SavingsScheme.Transactions.Where(e => e.Id != Id && e.Payslip.EmployeeId == Payslip.EmployeeId).ToList();
            foreach (var transaction in savingsSchemeTransactions)
                transaction.CopyStartingEmployerBalance(this);
        }
        
        /// <summary>
        /// Only recalculates, so EmployerBalance reflects the new withdrawal.
        /// </summary>
        private void OnEmployerWithdrawlChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            OnChanged();
        }

        /// <summary>
        /// Raised by CopyPayslipDepartmentAssociations after the associations have been rebuilt.
        /// </summary>
        public event EventHandler DepartmentsChanged;

        /// <summary>
        /// Exposes the typed collection through the interface by casting it to a sequence of
        /// IDepartmentAssociation.
        /// </summary>
        System.Collections.Generic.IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations { get { return (System.Collections.Generic.IEnumerable<IDepartmentAssociation>)DepartmentAssociations; } }

        /// <summary>
        /// There are no comments for PayslipReference in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                // Gives access to the reference object itself, for example to check or load it,
                // rather than only the related payslip.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipSavingsSchemeTransaction", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipSavingsSchemeTransaction", "Payslip", value);
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Payslip in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipSavingsSchemeTransaction", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                // Returns null when no payslip is related or loaded; OnChanged and the balance
                // hooks check for this.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipSavingsSchemeTransaction", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipSavingsSchemeTransaction", "Payslip").Value = value;
            }
        }
        
        /// <summary>
        /// There are no comments for SavingsSchemeReference in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<SavingsScheme> SavingsSchemeReference
        {
            get
            {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<SavingsScheme>("BrightPayModel.SavingsSchemeSavingsSchemeTransaction", "SavingsScheme");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<SavingsScheme>("BrightPayModel.SavingsSchemeSavingsSchemeTransaction", "SavingsScheme", value);
                }
            }
        }
        
        /// <summary>
        /// There are no comments for SavingsScheme in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SavingsSchemeSavingsSchemeTransaction", "SavingsScheme")]
        public SavingsScheme SavingsScheme
        {
            get
            {
                // The scheme whose Transactions collection the balance hooks, the constructor and
                // Calculate search.
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<SavingsScheme>("BrightPayModel.SavingsSchemeSavingsSchemeTransaction", "SavingsScheme").Value;
            }
            set
            {
                ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<SavingsScheme>("BrightPayModel.SavingsSchemeSavingsSchemeTransaction", "SavingsScheme").Value = value;
            }
        }

        /// <summary>
        /// Sum of the two computed amounts, so it reflects the most recent Calculate.
        /// </summary>
        public decimal TotalContributionAmount
        { 
            get 
            {
                return EmployeeContributionAmount + EmployerContributionAmount; 
            }
        }

        /// <summary>
        /// Sum of the employee and employer withdrawals as they are currently stored.
        /// </summary>
        public decimal TotalWithdrawl
        {
            get
            {
                return EmployeeWithdrawl + EmployerWithdrawl;
            }
        }

        /// <summary>
        /// Sum of the two running balances as computed by Calculate.
        /// </summary>
        public decimal TotalBalance
        {
            get
            {
                return EmployeeBalance + EmployerBalance;
            }
        }

        /// <summary>
        /// Leaves every value at its default: zero amounts and balances, and no relationships.
        /// </summary>
        public SavingsSchemeTransaction()
        {
        }

        /// <summary>
        /// Seeds a new transaction from the employee's latest earlier transaction in the scheme, or
        /// from the scheme defaults when there is none.
        /// </summary>
        public SavingsSchemeTransaction(SavingsScheme savingsScheme, Payslip payslip)
        {
            // Only transactions whose period ends strictly before this payslip's count, so one for
            // the same period is never the source.
            var lastSavingsSchemeTransaction = savingsScheme.Transactions
                .Where(e => e.Payslip.EmployeeId == payslip.EmployeeId && e.Payslip.Period.EndDate < payslip.Period.EndDate)
                .OrderByDescending(e => e.Payslip.Period.EndDate)
                .FirstOrDefault();
            if (lastSavingsSchemeTransaction != null)
            {
                // The object is still detached here, so these setters run none of the conversion,
                // clamping, propagation or recalculation hooks.
                StartingEmployeeBalance = lastSavingsSchemeTransaction.StartingEmployeeBalance;
                StartingEmployerBalance = lastSavingsSchemeTransaction.StartingEmployerBalance;
                EmployeeContributionType = lastSavingsSchemeTransaction.EmployeeContributionType;
                EmployeeContribution = lastSavingsSchemeTransaction.EmployeeContribution;
                EmployerContributionType = lastSavingsSchemeTransaction.EmployerContributionType;
                EmployerContribution = lastSavingsSchemeTransaction.EmployerContribution;
            }
            else
            {
                EmployeeContributionType = savingsScheme.DefaultEmployeeContributionType;
                // A scheme default of null becomes 0.
                EmployeeContribution = savingsScheme.DefaultEmployeeContribution.GetValueOrDefault();
                EmployerContributionType = savingsScheme.DefaultEmployerContributionType;
                EmployerContribution = savingsScheme.DefaultEmployerContribution.GetValueOrDefault();
            }
            // The relationships are set only after all the values, while the object is still
            // detached, so the earlier assignments ran no hooks.
            SavingsScheme = savingsScheme;
            Payslip = payslip;
        }

        /// <summary>
        /// Receives a starting balance from another transaction with propagation switched off.
        /// Otherwise each receiver would copy the balance out to all the others again.
        /// </summary>
        internal void CopyStartingEmployeeBalance(SavingsSchemeTransaction savingsSchemeTransaction)
        {
            _disableStartingEmployeeBalanceCollation = true;
            StartingEmployeeBalance = savingsSchemeTransaction.StartingEmployeeBalance;
            _disableStartingEmployeeBalanceCollation = false;
        }

        /// <summary>
        /// Employer counterpart; the flag is cleared again right after the assignment.
        /// </summary>
        internal void CopyStartingEmployerBalance(SavingsSchemeTransaction savingsSchemeTransaction)
        {
            _disableStartingEmployerBalanceCollation = true;
            StartingEmployerBalance = savingsSchemeTransaction.StartingEmployerBalance;
            _disableStartingEmployerBalanceCollation = false;
        }

        /// <summary>
        /// Runs the owning payslip's full calculation, which can call Calculate here; nothing
        /// happens when there is no payslip.
        /// </summary>
        public void OnChanged()
        {
            if (Payslip != null)
                Payslip.Calculate(false, false, false);
        }

        /// <summary>
        /// Any state other than Unchanged counts as changed, including Added, Modified, Deleted and
        /// Detached.
        /// </summary>
        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        /// <summary>
        /// Remembered from the last Calculate so that the type hooks can convert between amount and
        /// percentage. It is null until Calculate has run on this instance.
        /// </summary>
        private decimal? _lastUsedFundablePay;
        /// <summary>
        /// Derives both contribution amounts and running balances from the given fundable pay. The
        /// amount and balance setters it uses have no hooks, so it never triggers OnChanged itself.
        /// </summary>
        internal void Calculate(decimal fundablePay)
        {
            _lastUsedFundablePay = fundablePay;

            // The same search as in the constructor: the latest transaction of this employee in
            // the scheme whose period ends strictly before this one.
            var lastSavingsSchemeTransaction = SavingsScheme.Transactions
                .Where(e => e.Payslip.EmployeeId == Payslip.EmployeeId && e.Payslip.Period.EndDate < Payslip.Period.EndDate)
                .OrderByDescending(e => e.Payslip.Period.EndDate)
                .FirstOrDefault();

            // Employee contribution
            EmployeeContributionAmount = Workings.Extensions.RoundToNearestPenny((EmployeeContributionType == ContributionType.Amount) ? EmployeeContribution : (EmployeeContribution * 0.01m /*percentage*/ * fundablePay));
            // Example: a 5 percent type with fundable pay of 2000 gives an amount of 100.00. With
            // a previous balance of 1000 and a withdrawal of 20, the balance becomes 1080. With no
            // previous transaction, it starts from 0.
            EmployeeBalance = (lastSavingsSchemeTransaction != null ? lastSavingsSchemeTransaction.EmployeeBalance : 0) + EmployeeContributionAmount - EmployeeWithdrawl;
            // Employer contribution
            EmployerContributionAmount = Workings.Extensions.RoundToNearestPenny((EmployerContributionType == ContributionType.Amount) ? EmployerContribution : (EmployerContribution * 0.01m /*percentage*/ * fundablePay));
            // Same rule for the employer side, using the employer amount and withdrawal.
            EmployerBalance = (lastSavingsSchemeTransaction != null ? lastSavingsSchemeTransaction.EmployerBalance : 0) + EmployerContributionAmount - EmployerWithdrawl;
        }

        /// <summary>
        /// Replaces this transaction's department split with copies of the payslip's, keeping each
        /// department and weighting. It requires a related payslip.
        /// </summary>
        public void CopyPayslipDepartmentAssociations()
        {
            // The old associations are deleted first, through the payslip's context, so the copies
            // are not added alongside them.
            DeleteDepartmentAssociations(Payslip.Context);
            foreach (var departmentAssociation in Payslip.DepartmentAssociations)
                DepartmentAssociations.Add(new SavingsSchemeTransactionDepartmentAssociation
                {
                    Department = departmentAssociation.Department,
                    Weighting = departmentAssociation.Weighting
                });
            // Subscribers are told only after all the copies have been added.
            if (DepartmentsChanged != null)
                DepartmentsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Marks every current association for deletion in the given context.
        /// </summary>
        public void DeleteDepartmentAssociations(Entities context)
        {
            // A copy of the collection is iterated, since deleting an association can remove it
            // from the collection being enumerated.
            foreach (var savingsSchemeTransactionDepartmentAssociation in DepartmentAssociations.ToList())
                context.DeleteObject(savingsSchemeTransactionDepartmentAssociation);
        }

        /// <summary>
        /// Exposes the Entity Framework state through the IEntity interface.
        /// </summary>
        EntityState IEntity.EntityState => EntityState;
    }
}
