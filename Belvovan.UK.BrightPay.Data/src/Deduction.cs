/*
 * Represents one deduction line as an Entity Framework entity that belongs to either a Payslip or
 * a SubcontractorPayslip, reached through the shared Statement property. Scalar setters report
 * changes to the object context, and the setters for amounts, the calculation method and the
 * before-tax flags call hooks that ask the owning statement to recalculate, but only once the
 * entity is attached. Changing the calculation method on an attached entity turns the current
 * fixed Amount into an equivalent percentage and resets the before-tax flags in one step, with
 * recalculation held back until the end. Calculate then turns PercentageAmount back into a penny
 * Amount from the statement's pay figures. The file also handles department associations (copy,
 * delete and reload) and cloning of repeated deductions.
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
using Belvovan.Utilities.Importing;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// IsReference = true makes the data contract serializer keep object identity, so a Deduction
    /// reached through several relationships is written once and referenced afterwards.
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable]
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "Deduction")]
    public class Deduction : EntityObject, IHasCollectionTracking, IRepeatablePayslipItem, ISchedulablePayslipItem, IPayslipItem, IStatementItem, IEntity, IImportablePayslipItem, IPostProcessImport, ISubcontractorPayslipItem, IImportableSubcontractorPayslipItem, IStatementItemWithDepartmentAssociations, IEntityWithDepartmentAssociations
    {
        /// <summary>
        /// While true, the DepartmentAssociations getter returns the raw collection and skips its
        /// reload branch, so any access made during the reload cannot start a nested reload.
        /// </summary>
        private bool _isReloadingEntityCollection;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // The setter reports only real changes, so assigning the current value records
                // nothing in the context and runs no hooks; every scalar property below follows
                // this pattern.
                if (_Id != value)
                {
                    // ReportPropertyChanging must come before the field write and
                    // ReportPropertyChanged after it, so the context can capture the old value and
                    // then mark the property modified.
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> PayslipId
        {
            get
            {
                return _PayslipId;
            }
            set
            {
                if (_PayslipId != value)
                {
                    ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                }
            }
        }
        private Nullable<long> _PayslipId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> SubcontractorPayslipId
        {
            get
            {
                return _SubcontractorPayslipId;
            }
            set
            {
                if (_SubcontractorPayslipId != value)
                {
                    ReportPropertyChanging("SubcontractorPayslipId");
                    _SubcontractorPayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SubcontractorPayslipId");
                }
            }
        }
        private Nullable<long> _SubcontractorPayslipId;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    ReportPropertyChanging("Description");
                    // The second argument allows null, so a deduction can have no description
                    // without SetValidValue throwing.
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private string _Description;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public DeductionCalculationMethod CalculationMethod
        {
            get
            {
                return _CalculationMethod;
            }
            set
            {
                if (_CalculationMethod != value)
                {
                    ReportPropertyChanging("CalculationMethod");
                    // The enum goes through the int overload of SetValidValue and is cast back,
                    // which stores the same enum value.
                    _CalculationMethod = (DeductionCalculationMethod)StructuralObject.SetValidValue((int) value);
                    ReportPropertyChanged("CalculationMethod");
                    // The hook runs after ReportPropertyChanged, so it sees the new method in
                    // CalculationMethod while _previousCalculationMethod still holds the old one.
                    OnCalculationMethodChanged();
                }
            }
        }
        private DeductionCalculationMethod _CalculationMethod;
        /// <summary>
        /// Set while OnCalculationMethodChanged rewrites PercentageAmount and the before-tax flags,
        /// so their hooks do not each recalculate the statement; one OnChanged follows at the end.
        /// </summary>
        private bool _isChangingCalculationMethod;
        /// <summary>
        /// Holds the method as it stood before the latest change. It is updated at the end of every
        /// OnCalculationMethodChanged call, attached or not, and decides whether an amount is
        /// converted or the flags are reset.
        /// </summary>
        private DeductionCalculationMethod _previousCalculationMethod;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal PercentageAmount
        {
            get
            {
                return _PercentageAmount;
            }
            set
            {
                if (_PercentageAmount != value)
                {
                    ReportPropertyChanging("PercentageAmount");
                    _PercentageAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PercentageAmount");
                    // This hook ignores changes while the method is BasicAmount, because Amount is
                    // then the value in use and the percentage is unused.
                    OnPercentageAmountChanged();
                }
            }
        }
        private decimal _PercentageAmount;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                if (_Amount != value)
                {
                    ReportPropertyChanging("Amount");
                    _Amount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Amount");
                    // Amount changes trigger recalculation for every method, including the writes
                    // made by Calculate.
                    OnAmountChanged();
                }
            }
        }
        private decimal _Amount;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsDeductedBeforePaye
        {
            get
            {
                return _IsDeductedBeforePaye;
            }
            set
            {
                if (_IsDeductedBeforePaye != value)
                {
                    ReportPropertyChanging("IsDeductedBeforePaye");
                    _IsDeductedBeforePaye = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforePaye");
                    // This and the four flag setters below each call a hook that recalculates the
                    // statement when the entity is attached, because the flags change which totals
                    // the deduction is taken before.
                    OnIsDeductedBeforePayeChanged();
                }
            }
        }
        private bool _IsDeductedBeforePaye;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsDeductedBeforeNationalInsurance
        {
            get
            {
                return _IsDeductedBeforeNationalInsurance;
            }
            set
            {
                if (_IsDeductedBeforeNationalInsurance != value)
                {
                    ReportPropertyChanging("IsDeductedBeforeNationalInsurance");
                    _IsDeductedBeforeNationalInsurance = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeNationalInsurance");
                    OnIsDeductedBeforeNationalInsuranceChanged();
                }
            }
        }
        private bool _IsDeductedBeforeNationalInsurance;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsDeductedBeforeEmployeePension
        {
            get
            {
                return _IsDeductedBeforeEmployeePension;
            }
            set
            {
                if (_IsDeductedBeforeEmployeePension != value)
                {
                    ReportPropertyChanging("IsDeductedBeforeEmployeePension");
                    _IsDeductedBeforeEmployeePension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeEmployeePension");
                    OnIsDeductedBeforeEmployeePensionChanged();
                }
            }
        }
        private bool _IsDeductedBeforeEmployeePension;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsDeductedBeforeEmployerPension
        {
            get
            {
                return _IsDeductedBeforeEmployerPension;
            }
            set
            {
                if (_IsDeductedBeforeEmployerPension != value)
                {
                    ReportPropertyChanging("IsDeductedBeforeEmployerPension");
                    _IsDeductedBeforeEmployerPension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeEmployerPension");
                    OnIsDeductedBeforeEmployerPensionChanged();
                }
            }
        }
        private bool _IsDeductedBeforeEmployerPension;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsDeductedBeforeCisDeduction
        {
            get
            {
                return _IsDeductedBeforeCisDeduction;
            }
            set
            {
                if (_IsDeductedBeforeCisDeduction != value)
                {
                    ReportPropertyChanging("IsDeductedBeforeCisDeduction");
                    _IsDeductedBeforeCisDeduction = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeCisDeduction");
                    OnIsDeductedBeforeCisDeductionChanged();
                }
            }
        }
        private bool _IsDeductedBeforeCisDeduction;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsVisibleOnPayslip
        {
            get
            {
                return _IsVisibleOnPayslip;
            }
            set
            {
                if (_IsVisibleOnPayslip != value)
                {
                    ReportPropertyChanging("IsVisibleOnPayslip");
                    _IsVisibleOnPayslip = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsVisibleOnPayslip");
                }
            }
        }
        /// <summary>
        /// New deductions start visible on the payslip; Clone copies the current value, so a hidden
        /// deduction stays hidden when repeated.
        /// </summary>
        private bool _IsVisibleOnPayslip = true;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string DescriptionOnPayslip
        {
            get
            {
                return _DescriptionOnPayslip;
            }
            set
            {
                if (_DescriptionOnPayslip != value)
                {
                    ReportPropertyChanging("DescriptionOnPayslip");
                    _DescriptionOnPayslip = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DescriptionOnPayslip");
                }
            }
        }
        private string _DescriptionOnPayslip;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public RepetitionMethod RepetitionMethod
        {
            get
            {
                return _RepetitionMethod;
            }
            set
            {
                if (_RepetitionMethod != value)
                {
                    ReportPropertyChanging("RepetitionMethod");
                    _RepetitionMethod = (RepetitionMethod)StructuralObject.SetValidValue((int) value);
                    ReportPropertyChanged("RepetitionMethod");
                }
            }
        }
        private RepetitionMethod _RepetitionMethod;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<DateTime> RepeatToDate
        {
            get
            {
                return _RepeatToDate;
            }
            set
            {
                if (_RepeatToDate != value)
                {
                    ReportPropertyChanging("RepeatToDate");
                    _RepeatToDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RepeatToDate");
                }
            }
        }
        private Nullable<DateTime> _RepeatToDate;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsZeroisedWhenRepeated
        {
            get
            {
                return _IsZeroisedWhenRepeated;
            }
            set
            {
                if (_IsZeroisedWhenRepeated != value)
                {
                    ReportPropertyChanging("IsZeroisedWhenRepeated");
                    _IsZeroisedWhenRepeated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsZeroisedWhenRepeated");
                }
            }
        }
        /// <summary>
        /// Read by Clone: when true, the repeated copy starts with Amount and PercentageAmount both
        /// 0 but keeps every other setting.
        /// </summary>
        private bool _IsZeroisedWhenRepeated;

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
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
        /// <summary>
        /// Position among the statement's deductions; the statement constructor sets it to one more
        /// than the largest existing order for this type.
        /// </summary>
        private int _Order;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DeductionDeductionDepartmentAssociation", "DeductionDepartmentAssociation")]
        public EntityCollection<DeductionDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                // The collection is fetched from the relationship manager on every access, not
                // cached in a field.
                var collection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DeductionDepartmentAssociation>("BrightPayModel.DeductionDeductionDepartmentAssociation", "DeductionDepartmentAssociation");
                // During a reload started below, the current collection is returned at once so the
                // reload cannot re-enter itself.
                if (_isReloadingEntityCollection)
                {
                    return collection;
                }
                // When the collection is flagged invalid, it is refreshed only if it was already
                // loaded, because an unloaded collection holds nothing in memory to refresh.
                if (_isDepartmentAssociationsInvalid)
                {
                    if (collection.IsLoaded)
                    {
                        // The context comes from the entity itself when it implements
                        // IEntityWithContext; otherwise it is taken from the collection's source
                        // query.
                        ObjectContext context = (this is IEntityWithContext) ? ((IEntityWithContext) this).Context : collection.CreateSourceQuery().Context;
                        _isReloadingEntityCollection = true;
                        // OverwriteChanges replaces the tracked associations with the values in
                        // the store, so local unsaved edits to these associations are discarded.
                        context.LoadProperty(this, e => e.DepartmentAssociations, MergeOption.OverwriteChanges);
                        _isReloadingEntityCollection = false;
                        _isDepartmentAssociationsInvalid = false;
                        // The collection is looked up again after the reload instead of returning
                        // the earlier reference.
                        return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DeductionDepartmentAssociation>("BrightPayModel.DeductionDeductionDepartmentAssociation", "DeductionDepartmentAssociation");
                    }
                    else
                    {
                        // The flag is cleared without loading, so the invalid state does not cause
                        // a later load to be overwritten.
                        _isDepartmentAssociationsInvalid = false;
                    }
                }
                return collection;
            }
            set
            {
                // A null assignment, for example from a serializer with no collection data, is
                // ignored and leaves the existing related collection in place.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DeductionDepartmentAssociation>("BrightPayModel.DeductionDeductionDepartmentAssociation", "DeductionDepartmentAssociation", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipDeduction", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                // Reads and writes go through the PayslipDeduction relationship; setting this to a
                // tracked payslip links the deduction to it in the object context.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipDeduction", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipDeduction", "Payslip").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipDeduction", "Payslip");
            }
            set
            {
                // As with DepartmentAssociations, null is ignored so the relationship manager
                // keeps its existing reference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipDeduction", "Payslip", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorPayslipDeduction", "SubcontractorPayslip")]
        public SubcontractorPayslip SubcontractorPayslip
        {
            get
            {
                // The second possible owner: the subcontractor payslip relationship works like
                // Payslip, and Statement picks whichever one is set.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipDeduction", "SubcontractorPayslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipDeduction", "SubcontractorPayslip").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<SubcontractorPayslip> SubcontractorPayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipDeduction", "SubcontractorPayslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipDeduction", "SubcontractorPayslip", value);
                }
            }
        }

        /// <summary>
        /// ReportPropertyChanged covers only scalar properties, so these handlers raise
        /// PropertyChanged for the two owner navigation properties whenever their associations
        /// change.
        /// </summary>
        void IHasCollectionTracking.InitializeCollectionTracking()
        {
            PayslipReference.AssociationChanged += (s, e) => OnPropertyChanged("Payslip");
            SubcontractorPayslipReference.AssociationChanged += (s, e) => OnPropertyChanged("SubcontractorPayslip");
        }

        /// <summary>
        /// Exposes the typed entity collection through the interface as a plain sequence of
        /// IDepartmentAssociation.
        /// </summary>
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

        /// <inheritdoc />
        public IStatement Statement => _statement ?? (_statement = Payslip as IStatement ?? SubcontractorPayslip);

        /// <summary>
        /// Refreshed from nothing in this file: the getter above only clears it, and the reload in
        /// DepartmentAssociations runs only while it is true.
        /// </summary>
        private bool _isDepartmentAssociationsInvalid;
        /// <summary>
        /// Caches the first non-null owner. Payslip wins when both are set; while neither is set
        /// nothing is cached and both are checked again on each access. After caching, later
        /// changes to Payslip or SubcontractorPayslip are not reflected.
        /// </summary>
        private IStatement _statement;

        /// <summary>
        /// A new EntityObject is detached here, so the defaults set in OnConstructed go through the
        /// setters without converting amounts or recalculating, although _previousCalculationMethod
        /// is still recorded.
        /// </summary>
        public Deduction()
        {
            OnConstructed();
            ((IHasCollectionTracking)this).InitializeCollectionTracking();
        }

        /// <summary>
        /// Every deduction starts as a fixed amount that applies to this period only, before any
        /// deduction type or cloned values are applied.
        /// </summary>
        private void OnConstructed()
        {
            CalculationMethod = DeductionCalculationMethod.BasicAmount;
            this.RepetitionMethod = RepetitionMethod.ThisPeriodOnly;
        }

        /// <summary>
        /// Creates a deduction for a statement, optionally based on a deduction type. With no type,
        /// all before-tax flags are cleared and the defaults from OnConstructed stay; with a type,
        /// its settings are copied and overridingAmount replaces the type's amount.
        /// </summary>
        public Deduction(IStatement statement, DeductionType deductionType, decimal? overridingAmount = null) : this()
        {
            if (deductionType == null)
            {
                IsDeductedBeforePaye = false;
                IsDeductedBeforeNationalInsurance = false;
                IsDeductedBeforeEmployeePension = false;
                IsDeductedBeforeEmployerPension = false;
                IsDeductedBeforeCisDeduction = false;
            }
            else
            {
                this.UseDeductionType(deductionType, overridingAmount);
            }
            // The order is taken before the deduction is linked to the statement. For example, if
            // the statement's largest order for Deduction items is 3, this one gets 4. GetType()
            // gives the runtime type, so a derived type is counted separately.
            Order = statement.GetItemsMaxOrder(GetType()) + 1;

            // Only the matching owner is set; a statement that is neither type leaves both unset,
            // and Statement then stays null.
            switch (statement)
            {
                case Payslip payslip:
                    Payslip = payslip;
                    break;
                case SubcontractorPayslip subcontractorPayslip:
                    SubcontractorPayslip = subcontractorPayslip;
                    break;
            }
        }

        /// <summary>
        /// Copies a deduction type's settings onto this deduction. CalculationMethod is set before
        /// the two amounts, so on an attached entity any conversion done by
        /// OnCalculationMethodChanged is then overwritten by the explicit assignments below.
        /// </summary>
        internal void UseDeductionType(DeductionType deductionType, decimal? overridingAmount = null)
        {
            Description = deductionType.Name;
            IsDeductedBeforePaye = deductionType.IsDeductedBeforePaye;
            IsDeductedBeforeNationalInsurance = deductionType.IsDeductedBeforeNationalInsurance;
            IsDeductedBeforeEmployeePension = deductionType.IsDeductedBeforeEmployeePension;
            IsDeductedBeforeEmployerPension = deductionType.IsDeductedBeforeEmployerPension;
            IsDeductedBeforeCisDeduction = deductionType.IsDeductedBeforeCisDeduction;
            CalculationMethod = deductionType.CalculationMethod;
            // The override goes into whichever field the method uses and the other is zeroed. For
            // example, BasicAmount with a type amount of 50 and override 30 gives Amount 30 and
            // PercentageAmount 0; PercentageOfGrossPay with a type amount of 5 and no override
            // gives PercentageAmount 5 and Amount 0.
            PercentageAmount = deductionType.CalculationMethod == DeductionCalculationMethod.BasicAmount ? 0 : overridingAmount ?? deductionType.Amount;
            Amount = deductionType.CalculationMethod == DeductionCalculationMethod.BasicAmount ? overridingAmount ?? deductionType.Amount : 0;
            RepetitionMethod = deductionType.RepetitionMethod;
        }

        /// <summary>
        /// Runs only for attached entities moving to a percentage method. Moving to BasicAmount
        /// just records the method and keeps the last calculated Amount as the fixed value.
        /// </summary>
        private void OnCalculationMethodChanged()
        {
            if (EntityState != EntityState.Detached && CalculationMethod != DeductionCalculationMethod.BasicAmount)
            {
                _isChangingCalculationMethod = true;
                // Only a change from BasicAmount converts the fixed Amount into the percentage
                // that reproduces it; a change between two percentage methods keeps
                // PercentageAmount as it is.
                if (_previousCalculationMethod == DeductionCalculationMethod.BasicAmount)
                {
                    if (CalculationMethod == DeductionCalculationMethod.PercentageOfBasicPay)
                    {
                        // For example, Amount 25 with BasicPay 500 gives 25 / 500 * 100 = 5. A
                        // zero basic pay gives 0 instead of dividing by zero.
                        PercentageAmount = Statement.BasicPay == 0 ? 0 : (Amount / Statement.BasicPay * 100).RoundToNearestHundredthPenny();
                    }
                    else if (CalculationMethod == DeductionCalculationMethod.PercentageOfGrossPay)
                    {
                        // This deduction's Amount is added back to GrossPay when it is taken
                        // before PAYE or NI. For example, GrossPay 950 and Amount 50 give a base
                        // of 1000 and a percentage of 5.
                        var totalGrossPay = IsDeductedBeforePaye || IsDeductedBeforeNationalInsurance ? Statement.GrossPay + Amount : Statement.GrossPay;
                        // The guard is <= 0 here rather than == 0, so a zero or negative base
                        // gives 0 instead of a negative or undefined percentage.
                        PercentageAmount = totalGrossPay <= 0 ? 0 : (Amount / totalGrossPay * 100).RoundToNearestHundredthPenny();
                    }
                    else if (CalculationMethod == DeductionCalculationMethod.PercentageOfAeQualifyingEarnings)
                    {
                        var totalGrossPay = IsDeductedBeforePaye || IsDeductedBeforeNationalInsurance ? Statement.GrossPay + Amount : Statement.GrossPay;
                        // Uses the same gross base, limited by the auto-enrolment qualifying
                        // earnings band for the period; the period type is read from Payslip, not
                        // from Statement.
                        var qualifyingEarningsForPeriod = Constants.AutoEnrolment.ApplyQualifyingEarningsBand(totalGrossPay, ((IPayslip)Payslip).PeriodType);
                        PercentageAmount = qualifyingEarningsForPeriod <= 0 ? 0 : (Amount / qualifyingEarningsForPeriod * 100).RoundToNearestHundredthPenny();
                    }
                    else if (CalculationMethod == DeductionCalculationMethod.PercentageOfNetPay)
                    {
                        PercentageAmount = Statement.NetPay == 0 ? 0 : (Amount / Statement.NetPay * 100).RoundToNearestHundredthPenny();
                    }
                }

                // A net pay deduction is taken after everything else, so all five before-tax flags
                // are cleared.
                if (CalculationMethod == DeductionCalculationMethod.PercentageOfNetPay)
                {
                    IsDeductedBeforePaye = false;
                    IsDeductedBeforeNationalInsurance = false;
                    IsDeductedBeforeEmployeePension = false;
                    IsDeductedBeforeEmployerPension = false;
                    IsDeductedBeforeCisDeduction = false;
                }
                else if (_previousCalculationMethod == DeductionCalculationMethod.PercentageOfNetPay)
                {
                    IsDeductedBeforePaye = true;
                    IsDeductedBeforeNationalInsurance = true;
                    IsDeductedBeforeEmployeePension = true;
                    IsDeductedBeforeEmployerPension = true;
                    IsDeductedBeforeCisDeduction = true;
                }
                // The guard is cleared before OnChanged, otherwise OnChanged would return at once
                // and the statement would not recalculate.
                _isChangingCalculationMethod = false;
                OnChanged();
            }

            // Recorded on every call, including detached entities and changes to BasicAmount, so
            // the next change compares against the true previous method.
            _previousCalculationMethod = CalculationMethod;
        }

        /// <summary>
        /// Derives Amount from PercentageAmount for the percentage methods; fixed amounts and
        /// ownerless deductions are left unchanged. Amount is assigned through its setter, so on an
        /// attached entity a changed value also calls OnChanged.
        /// </summary>
        internal void Calculate()
        {
            if (Statement == null || CalculationMethod == DeductionCalculationMethod.BasicAmount) return;

            if (CalculationMethod == DeductionCalculationMethod.PercentageOfBasicPay)
            {
                // For example, BasicPay 500 at 5 percent gives 500 * 5 * 0.01 = 25.
                Amount = (Statement.BasicPay * PercentageAmount * 0.01M).RoundToNearestPenny();
            }
            else if (CalculationMethod == DeductionCalculationMethod.PercentageOfGrossPay)
            {
                // This uses GrossPayForPercentageAdditions, whereas the conversion in
                // OnCalculationMethodChanged uses GrossPay with this Amount added back. For
                // example, 1234.56 at 5 percent gives 61.728 before RoundToNearestPenny.
                Amount = (Statement.GrossPayForPercentageAdditions * PercentageAmount * 0.01M).RoundToNearestPenny();
            }
            else if (CalculationMethod == DeductionCalculationMethod.PercentageOfAeQualifyingEarnings)
            {
                // The gross base is passed through the qualifying earnings band for the payslip's
                // period type before the percentage is applied.
                var qualifyingEarningsForPeriod = Constants.AutoEnrolment.ApplyQualifyingEarningsBand(Statement.GrossPayForPercentageAdditions, ((IPayslip)Payslip).PeriodType);
                Amount = (qualifyingEarningsForPeriod * PercentageAmount * 0.01M).RoundToNearestPenny();
            }
            else if (CalculationMethod == DeductionCalculationMethod.PercentageOfNetPay)
            {
                Amount = (Statement.NetPay * PercentageAmount * 0.01M).RoundToNearestPenny();
            }
        }

        /// <summary>
        /// Percentage edits matter only for percentage methods and attached entities; otherwise
        /// nothing is recalculated.
        /// </summary>
        private void OnPercentageAmountChanged()
        {
            if (EntityState == EntityState.Detached || CalculationMethod == DeductionCalculationMethod.BasicAmount) return;
            OnChanged();
        }

        private void OnAmountChanged()
        {
            // The early return for detached entities lets constructors, Clone and deserialization
            // set values without calling the statement.
            if (EntityState == EntityState.Detached) return;
            OnChanged();
        }

        private void OnIsDeductedBeforePayeChanged()
        {
            if (EntityState == EntityState.Detached) return;
            OnChanged();
        }

        private void OnIsDeductedBeforeNationalInsuranceChanged()
        {
            if (EntityState == EntityState.Detached) return;
            OnChanged();
        }

        private void OnIsDeductedBeforeEmployeePensionChanged()
        {
            if (EntityState == EntityState.Detached) return;
            OnChanged();
        }

        private void OnIsDeductedBeforeEmployerPensionChanged()
        {
            if (EntityState == EntityState.Detached) return;
            OnChanged();
        }

        private void OnIsDeductedBeforeCisDeductionChanged()
        {
            if (EntityState == EntityState.Detached) return;
            OnChanged();
        }

        /// <summary>
        /// Recalculates the owning statement unless a calculation method change is in progress.
        /// With no owner it does nothing.
        /// </summary>
        public void OnChanged()
        {
            if (_isChangingCalculationMethod) return;
            Statement?.Calculate();
        }

        /// <summary>
        /// Checks to see if this <see cref="EntityObject"/> has changed state.
        /// </summary>
        public bool IsChanged()
        {
            // Added, Modified, Deleted and Detached all count as changed; only Unchanged returns
            // false.
            return EntityState != EntityState.Unchanged;
        }

        /// <summary>
        /// Replaces this deduction's department split with a copy of its statement's split. The old
        /// associations are deleted through the statement's context first, then each statement
        /// association is copied as a new object with the same department and weighting.
        /// </summary>
        public void CopyStatementDepartmentAssociations()
        {
            DeleteDepartmentAssociations(Statement.Context);
            foreach (var departmentAssociation in Statement.DepartmentAssociations)
            {
                DepartmentAssociations.Add(new DeductionDepartmentAssociation
                {
                    Department = departmentAssociation.Department,
                    Weighting = departmentAssociation.Weighting
                });
            }
        }

        /// <summary>
        /// Works like CopyStatementDepartmentAssociations but takes the context and the source
        /// entity from the caller, so the split can come from any entity with department
        /// associations.
        /// </summary>
        internal void CopyDepartmentAssociations(Entities context, IEntityWithDepartmentAssociations entity)
        {
            DeleteDepartmentAssociations(context);
            foreach (var departmentAssociation in entity.DepartmentAssociations)
            {
                DepartmentAssociations.Add(new DeductionDepartmentAssociation
                {
                    Department = departmentAssociation.Department,
                    Weighting = departmentAssociation.Weighting
                });
            }
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            // The associations are copied to a list first, because DeleteObject removes each one
            // from the related collection and would change the live collection during the loop.
            foreach (var departmentAssociation in DepartmentAssociations.ToList())
            {
                context.DeleteObject(departmentAssociation);
            }
        }

        /// <summary>
        /// Builds a detached copy for a repeated period, with no Id, no owner and no department
        /// associations. Because it is detached, the setters in the initializer run no conversion
        /// or recalculation. For example, Amount 40 with IsZeroisedWhenRepeated true gives a clone
        /// with Amount 0 and PercentageAmount 0.
        /// </summary>
        public IRepeatablePayslipItem Clone()
        {
            var newDeduction = new Deduction
            {
                Description = Description,
                IsDeductedBeforePaye = IsDeductedBeforePaye,
                IsDeductedBeforeNationalInsurance = IsDeductedBeforeNationalInsurance,
                IsDeductedBeforeEmployeePension = IsDeductedBeforeEmployeePension,
                IsDeductedBeforeEmployerPension = IsDeductedBeforeEmployerPension,
                IsDeductedBeforeCisDeduction = IsDeductedBeforeCisDeduction,
                CalculationMethod = CalculationMethod,
                PercentageAmount = IsZeroisedWhenRepeated ? 0 : PercentageAmount,
                Amount = IsZeroisedWhenRepeated ? 0 : Amount,
                Order = Order,
                RepetitionMethod = RepetitionMethod,
                RepeatToDate = RepeatToDate,
                IsZeroisedWhenRepeated = IsZeroisedWhenRepeated,
                IsVisibleOnPayslip = IsVisibleOnPayslip,
                DescriptionOnPayslip = DescriptionOnPayslip
            };
            return newDeduction;
        }

        /// <summary>
        /// Explicit implementation, so the import line number is visible only through
        /// IPostProcessImport.
        /// </summary>
        long IPostProcessImport.ImportLineNumber { get; set; }
        public Dictionary<string, object> ImportValues { get; set; }

        /// <summary>
        /// Exposes the EntityObject state through the IEntity interface.
        /// </summary>
        EntityState IEntity.EntityState => EntityState;
    }
}
