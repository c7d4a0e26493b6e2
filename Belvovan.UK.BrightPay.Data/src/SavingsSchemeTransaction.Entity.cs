/*
 * Maps a savings scheme transaction entity for one payslip, holding employee and employer
 * contribution settings, computed amounts, running balances, withdrawals and starting balances.
 * Each scalar setter stores a value only when it differs and reports the change to Entity
 * Framework; several setters then call a handler that, on attached entities only, recalculates the
 * owning payslip through OnChanged. Switching a contribution type converts the existing
 * contribution using the amount and nicable pay from the last Calculate, and percentage
 * contributions are clamped to 0 through 100. A change to a starting balance is copied to every
 * other transaction of the same scheme for the same employee, with a flag stopping the copies from
 * spreading again. Navigation properties reach the scheme, the payslip and a department
 * association collection that reloads itself once after being marked invalid, and read-only totals
 * add the starting and running balances.
 */
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data {
    [global::System.Serializable]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "SavingsSchemeTransaction")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference = true)]
    public partial class SavingsSchemeTransaction : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject, IStatementItem, IEntity, IEntityWithDepartmentAssociations {
        #region Primitive Properties

        /// <summary>
        /// Entity key. Every scalar setter below follows the same pattern: it does nothing when the
        /// new value equals the stored one, and otherwise brackets the store with
        /// ReportPropertyChanging and ReportPropertyChanged so the object context records the
        /// change.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Id {
            get { return _Id; }
            set {
                if (_Id != value) {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long SavingsSchemeId {
            get { return _SavingsSchemeId; }
            set {
                if (_SavingsSchemeId != value) {
                    ReportPropertyChanging("SavingsSchemeId");
                    _SavingsSchemeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SavingsSchemeId");
                }
            }
        }
        private long _SavingsSchemeId;

        /// <summary>
        /// Nullable, unlike SavingsSchemeId, so a transaction can hold no payslip id; the handlers
        /// below test the Payslip navigation property rather than this value.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Nullable<long> PayslipId {
            get { return _PayslipId; }
            set {
                if (_PayslipId != value) {
                    ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                }
            }
        }
        private global::System.Nullable<long> _PayslipId;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ContributionType EmployeeContributionType {
            get { return _EmployeeContributionType; }
            set {
                if (_EmployeeContributionType != value) {
                    ReportPropertyChanging("EmployeeContributionType");
                    // The enum is validated as its int value and cast back.
                    _EmployeeContributionType = (ContributionType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("EmployeeContributionType");
                    // Runs after ReportPropertyChanged, so the handler already sees the new type.
                    OnEmployeeContributionTypeChanged();
                }
            }
        }
        private ContributionType _EmployeeContributionType;
        /// <summary>
        /// Converts the existing contribution to the new type. Switching to Amount copies the last
        /// computed EmployeeContributionAmount; switching to Percentage divides that amount by one
        /// percent of the nicable pay last given to Calculate, for example 100 / (0.01 × 2000) = 5.
        /// If Calculate has not run on this instance, the percentage case leaves the contribution
        /// unchanged. Detached entities skip all of this, including the recalculation.
        /// </summary>
        private void OnEmployeeContributionTypeChanged() {
            if (EntityState == global::System.Data.Entity.EntityState.Detached) return;
            if (EmployeeContributionType == ContributionType.Amount)
                EmployeeContribution = EmployeeContributionAmount;
            else if (_lastUsedNicablePay != null) EmployeeContribution = (EmployeeContributionAmount / (0.01M * _lastUsedNicablePay.Value)).RoundToNearestHundredthPenny();
            // When the contribution changed above, its own handler has already recalculated the
            // payslip, so the payslip can be recalculated twice here.
            OnChanged();
        }

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal EmployeeContribution {
            get { return _EmployeeContribution; }
            set {
                if (_EmployeeContribution != value) {
                    ReportPropertyChanging("EmployeeContribution");
                    _EmployeeContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeContribution");
                    OnEmployeeContributionChanged();
                }
            }
        }
        private decimal _EmployeeContribution;
        /// <summary>
        /// Keeps a percentage contribution within 0 to 100, for example 120 becomes 100 and -3
        /// becomes 0; fixed amounts are not bounded. The clamping assignment re-enters this handler
        /// once with an in-range value before the payslip is recalculated.
        /// </summary>
        private void OnEmployeeContributionChanged() {
            if (EntityState == global::System.Data.Entity.EntityState.Detached) return;
            if (EmployeeContributionType == ContributionType.Percentage) {
                if (EmployeeContribution < 0) EmployeeContribution = 0;
                else if (EmployeeContribution > 100) EmployeeContribution = 100;
            }
            OnChanged();
        }

        /// <summary>
        /// Contribution in money for this period, rounded to the penny by Calculate. It has no
        /// change handler, so assigning it does not recalculate the payslip.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal EmployeeContributionAmount {
            get { return _EmployeeContributionAmount; }
            set {
                if (_EmployeeContributionAmount != value) {
                    ReportPropertyChanging("EmployeeContributionAmount");
                    _EmployeeContributionAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeContributionAmount");
                }
            }
        }
        private decimal _EmployeeContributionAmount;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingEmployeeBalance {
            get { return _StartingEmployeeBalance; }
            set {
                if (_StartingEmployeeBalance != value) {
                    ReportPropertyChanging("StartingEmployeeBalance");
                    _StartingEmployeeBalance = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingEmployeeBalance");
                    OnStartingEmployeeBalanceChanged();
                }
            }
        }
        private decimal _StartingEmployeeBalance;
        /// <summary>
        /// Pushes a new starting balance to the other transactions of this scheme that belong to
        /// the same employee. Nothing happens while detached, without a payslip, or while this
        /// instance is itself receiving a copy; that flag, set by CopyStartingEmployeeBalance on
        /// each receiver, stops every receiving transaction from fanning the value out again. The
        /// matches are taken into a list before the copies are made, and no payslip recalculation
        /// happens here.
        /// </summary>
        private void OnStartingEmployeeBalanceChanged() {
            if (EntityState == global::System.Data.Entity.EntityState.Detached || _disableStartingEmployeeBalanceCollation) return;
            if (Payslip == null) return;
            foreach (var savingsSchemeTransaction in SavingsScheme.Transactions.Where(e => e.Id != Id && e.Payslip.EmployeeId == Payslip.EmployeeId).ToList())
                savingsSchemeTransaction.CopyStartingEmployeeBalance(this);
        }

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal EmployeeBalance {
            get { return _EmployeeBalance; }
            set {
                if (_EmployeeBalance != value) {
                    ReportPropertyChanging("EmployeeBalance");
                    _EmployeeBalance = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeBalance");
                }
            }
        }
        private decimal _EmployeeBalance;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal EmployeeWithdrawl {
            get { return _EmployeeWithdrawl; }
            set {
                if (_EmployeeWithdrawl != value) {
                    ReportPropertyChanging("EmployeeWithdrawl");
                    _EmployeeWithdrawl = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeWithdrawl");
                    OnEmployeeWithdrawlChanged();
                }
            }
        }
        private decimal _EmployeeWithdrawl;
        private void OnEmployeeWithdrawlChanged() {
            if (EntityState == global::System.Data.Entity.EntityState.Detached) return;
            OnChanged();
        }

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ContributionType EmployerContributionType {
            get { return _EmployerContributionType; }
            set {
                if (_EmployerContributionType != value) {
                    ReportPropertyChanging("EmployerContributionType");
                    _EmployerContributionType = (ContributionType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("EmployerContributionType");
                    OnEmployerContributionTypeChanged();
                }
            }
        }
        private ContributionType _EmployerContributionType;
        /// <summary>
        /// Same conversion as the employee handler, applied to the employer contribution and using
        /// the same _lastUsedNicablePay, so both sides depend on one Calculate call.
        /// </summary>
        private void OnEmployerContributionTypeChanged() {
            if (EntityState == global::System.Data.Entity.EntityState.Detached) return;
            if (EmployerContributionType == ContributionType.Amount)
                EmployerContribution = EmployerContributionAmount;
            else if (_lastUsedNicablePay != null) EmployerContribution = (EmployerContributionAmount / (0.01M * _lastUsedNicablePay.Value)).RoundToNearestHundredthPenny();
            OnChanged();
        }

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal EmployerContribution {
            get { return _EmployerContribution; }
            set {
                if (_EmployerContribution != value) {
                    ReportPropertyChanging("EmployerContribution");
                    _EmployerContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerContribution");
                    OnEmployerContributionChanged();
                }
            }
        }
        private decimal _EmployerContribution;
        /// <summary>
        /// Clamps an employer percentage to 0 through 100 in the same way as the employee handler,
        /// then recalculates the payslip.
        /// </summary>
        private void OnEmployerContributionChanged() {
            if (EntityState == global::System.Data.Entity.EntityState.Detached) return;
            if (EmployerContributionType == ContributionType.Percentage) {
                if (EmployerContribution < 0) EmployerContribution = 0;
                else if (EmployerContribution > 100) EmployerContribution = 100;
            }
            OnChanged();
        }

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal EmployerContributionAmount {
            get { return _EmployerContributionAmount; }
            set {
                if (_EmployerContributionAmount != value) {
                    ReportPropertyChanging("EmployerContributionAmount");
                    _EmployerContributionAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerContributionAmount");
                }
            }
        }
        private decimal _EmployerContributionAmount;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal StartingEmployerBalance {
            get { return _StartingEmployerBalance; }
            set {
                if (_StartingEmployerBalance != value) {
                    ReportPropertyChanging("StartingEmployerBalance");
                    _StartingEmployerBalance = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingEmployerBalance");
                    OnStartingEmployerBalanceChanged();
                }
            }
        }
        private decimal _StartingEmployerBalance;
        /// <summary>
        /// Spreads a changed employer starting balance as the employee handler does, guarded by its
        /// own flag so the two balances are copied independently.
        /// </summary>
        private void OnStartingEmployerBalanceChanged() {
            if (EntityState == global::System.Data.Entity.EntityState.Detached || _disableStartingEmployerBalanceCollation) return;
            if (Payslip == null) return;
            foreach (var savingsSchemeTransaction in SavingsScheme.Transactions.Where(e => e.Id != Id && e.Payslip.EmployeeId == Payslip.EmployeeId).ToList())
                savingsSchemeTransaction.CopyStartingEmployerBalance(this);
        }

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal EmployerBalance {
            get { return _EmployerBalance; }
            set {
                if (_EmployerBalance != value) {
                    ReportPropertyChanging("EmployerBalance");
                    _EmployerBalance = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerBalance");
                }
            }
        }
        private decimal _EmployerBalance;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal EmployerWithdrawl {
            get { return _EmployerWithdrawl; }
            set {
                if (_EmployerWithdrawl != value) {
                    ReportPropertyChanging("EmployerWithdrawl");
                    _EmployerWithdrawl = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerWithdrawl");
                    OnEmployerWithdrawlChanged();
                }
            }
        }
        private decimal _EmployerWithdrawl;
        private void OnEmployerWithdrawlChanged() {
            if (EntityState == global::System.Data.Entity.EntityState.Detached) return;
            OnChanged();
        }

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Order {
            get { return _Order; }
            set {
                if (_Order != value) {
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
        private int _Order;

        #endregion

        #region Navigation Properties

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation",
            "SavingsSchemeTransactionDepartmentAssociation")]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityCollection<SavingsSchemeTransactionDepartmentAssociation> DepartmentAssociations {
            // Fetched from the relationship manager on every read rather than cached in a field.
            get {
                var result = ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager
                    .GetRelatedCollection<SavingsSchemeTransactionDepartmentAssociation>("BrightPayModel.SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransactionDepartmentAssociation");
                // While a reload below is under way, reads skip the invalid check, so any read of
                // this property during LoadProperty cannot start a nested reload.
                if (_isReloadingEntityCollection) return result;
                // A collection marked invalid is reloaded from the store only if it is already
                // loaded, and OverwriteChanges discards unsaved edits to it. The flag is cleared
                // by that reload, or on a read where the collection isn't loaded, so each marking
                // causes at most one reload.
                if (_isDepartmentAssociationsInvalid) {
                    if (result.IsLoaded) {
                        // The context comes from IEntityWithContext when the entity implements it,
                        // otherwise from a query built on the collection.
                        var objectContext = this is IEntityWithContext ? ((IEntityWithContext)this).Context : result.CreateSourceQuery().Context;
                        _isReloadingEntityCollection = true;
                        objectContext.LoadProperty(this, e => e.DepartmentAssociations, global::System.Data.Entity.Core.Objects.MergeOption.OverwriteChanges);
                        _isReloadingEntityCollection = false;
                        _isDepartmentAssociationsInvalid = false;
                        // The collection is fetched again after the reload instead of returning
                        // the earlier result.
                        return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager
                            .GetRelatedCollection<SavingsSchemeTransactionDepartmentAssociation>("BrightPayModel.SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransactionDepartmentAssociation");
                    }
                    _isDepartmentAssociationsInvalid = false;
                }
                return result;
            }
            set {
                // A null assignment is ignored; otherwise the given collection is installed as the
                // related collection.
                if (value != null)
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager
                        .InitializeRelatedCollection("BrightPayModel.SavingsSchemeTransactionSavingsSchemeTransactionDepartmentAssociation", "SavingsSchemeTransactionDepartmentAssociation",
                            value);
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SavingsSchemeSavingsSchemeTransaction", "SavingsScheme")]
        public SavingsScheme SavingsScheme {
            // Reads the related scheme through the relationship manager; the starting balance
            // handlers and Calculate use its Transactions.
            get { return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SavingsScheme>("BrightPayModel.SavingsSchemeSavingsSchemeTransaction", "SavingsScheme").Value; }
            set { ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SavingsScheme>("BrightPayModel.SavingsSchemeSavingsSchemeTransaction", "SavingsScheme").Value = value; }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<SavingsScheme> SavingsSchemeReference {
            get { return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SavingsScheme>("BrightPayModel.SavingsSchemeSavingsSchemeTransaction", "SavingsScheme"); }
            set {
                // Null is ignored, so this setter can replace the reference object but never clear
                // it.
                if (value != null) ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager
                    .InitializeRelatedReference("BrightPayModel.SavingsSchemeSavingsSchemeTransaction", "SavingsScheme", value);
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.Xml.Serialization.SoapIgnore]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipSavingsSchemeTransaction", "Payslip")]
        public Payslip Payslip {
            // Null when no payslip is related; OnChanged and the starting balance handlers return
            // early in that case.
            get { return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipSavingsSchemeTransaction", "Payslip").Value; }
            set { ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipSavingsSchemeTransaction", "Payslip").Value = value; }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<Payslip> PayslipReference {
            get { return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipSavingsSchemeTransaction", "Payslip"); }
            set {
                if (value != null) ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference("BrightPayModel.PayslipSavingsSchemeTransaction", "Payslip", value);
            }
        }

        /// <summary>
        /// The navigation setters above raise no notification themselves; these handlers raise
        /// PropertyChanged for SavingsScheme or Payslip whenever either association changes, by
        /// whatever route. The parameterless constructor calls this, so every instance gets them.
        /// </summary>
        void IHasCollectionTracking.InitializeCollectionTracking() {
            SavingsSchemeReference.AssociationChanged += (s, a) => OnPropertyChanged("SavingsScheme");
            PayslipReference.AssociationChanged += (s, a) => OnPropertyChanged("Payslip");
        }

        #endregion

        #region IStatementItem Members

        /// <summary>
        /// The payslip serves as this item's statement; null when no payslip is related.
        /// </summary>
        public IStatement Statement {
            get { return Payslip; }
        }

        #endregion

        #region IEntityWithDepartmentAssociations Members

        System.Collections.Generic.IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations {
            // Exposes the entity collection through the interface as a plain sequence of
            // department associations.
            get { return DepartmentAssociations; }
        }

        #endregion

        #region IPayslipItem Members

        /// <summary>
        /// Starting balance plus running balance, for example 500 + 380 = 880.
        /// </summary>
        public decimal TotalEmployeeBalance {
            get { return StartingEmployeeBalance + EmployeeBalance; }
        }

        public decimal TotalEmployerBalance {
            get { return StartingEmployerBalance + EmployerBalance; }
        }

        /// <summary>
        /// Sum of the rounded amounts from the last Calculate.
        /// </summary>
        public decimal TotalContributionAmount {
            get { return EmployeeContributionAmount + EmployerContributionAmount; }
        }

        public decimal TotalWithdrawl {
            get { return EmployeeWithdrawl + EmployerWithdrawl; }
        }

        /// <summary>
        /// Employee and employer totals together, starting balances included.
        /// </summary>
        public decimal TotalBalance {
            get { return TotalEmployeeBalance + TotalEmployerBalance; }
        }

        #endregion

        #region IEntity Members

        /// <summary>
        /// Explicit interface member forwarding the state held by EntityObject.
        /// </summary>
        global::System.Data.Entity.EntityState IEntity.EntityState {
            get { return base.EntityState; }
        }

        #endregion
    }
}
