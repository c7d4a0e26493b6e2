/*
 * An Entity Framework entity for one statutory parental bereavement pay payment. It holds scalar
 * columns that report every real change to the object context, plus navigation properties to its
 * payslip, its leave block and its department associations. Calculate clips the payment's dates to
 * the overlap of the block and the payslip period. Unless the amount is overridden, it then pays
 * each 7-day week of the block that ends inside the period and writes a readable description.
 * Setting an overridden Amount on an attached entity makes the owning payslip recalculate, so
 * Calculate never sets Amount when the amount is overridden.
 */
namespace Belvovan.UK.BrightPay.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Belvovan.UK.BrightPay;
    using Belvovan.UK.BrightPay.Data;
    using Belvovan.UK.Workings;
    using Belvovan.Utilities;

    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="StatutoryParentalBereavementPayPayment")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class StatutoryParentalBereavementPayPayment : EntityObject, IHasCollectionTracking, IStatutoryParentingPayPayment
    {
        #region Factory Method
    
        ///  <summary>
        /// Create a new StatutoryParentalBereavementPayPayment object.
        ///  </summary>
        
        public StatutoryParentalBereavementPayPayment()
        	: base()
        {
            ((IHasCollectionTracking)this).InitializeCollectionTracking();
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// Entity key column; EF identifies the object by this value, so changing it on an attached
        /// entity is not an ordinary edit.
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
                // The comparison keeps the entity from being marked modified, and from raising
                // change events, when the same value is assigned again.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long ParentalBereavementLeaveBlockId
        {
            get
            {
                return _ParentalBereavementLeaveBlockId;
            }
            set
            {
                if (_ParentalBereavementLeaveBlockId != value)
                {
                    ReportPropertyChanging("ParentalBereavementLeaveBlockId");
                    _ParentalBereavementLeaveBlockId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ParentalBereavementLeaveBlockId");
                }
            }
        }
        /// <summary>
        /// Foreign key behind the Block navigation property; it is non-nullable, so every payment
        /// belongs to a leave block.
        /// </summary>
        private long _ParentalBereavementLeaveBlockId;
    
        /// <summary>
        /// Nullable foreign key behind Payslip, so the model allows a payment that is not linked to
        /// any payslip.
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
                if (_StartDate != value)
                {
                    ReportPropertyChanging("StartDate");
                    _StartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartDate");
                }
            }
        }
        private global::System.DateTime _StartDate;
    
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
                if (_EndDate != value)
                {
                    ReportPropertyChanging("EndDate");
                    _EndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EndDate");
                }
            }
        }
        private global::System.DateTime _EndDate;
    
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
                    // Runs only after the change has been reported, so a payslip recalculation
                    // triggered here already sees the new amount.
                    OnAmountChanged();                    
                }
            }
        }
        private decimal _Amount;
        /// <summary>
        /// A detached entity is skipped, because its Payslip navigation cannot be resolved through
        /// a context. An attached, overridden payment makes its payslip recalculate so totals
        /// include the manual figure. Calculate returns before assigning Amount when the amount is
        /// overridden, so this hook does not call back into the payslip from there.
        /// </summary>
        private void OnAmountChanged()
        {
            if (EntityState == EntityState.Detached)
                return;

            if (IsAmountOverridden)
            {
                Payslip.Calculate();
            }
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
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
                    ReportPropertyChanging("Description");
                    // The second argument marks the column as nullable, so null is accepted here,
                    // unlike the other string-free columns.
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private global::System.String _Description;
    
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
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
        private global::System.Int32 _Order;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsAmountOverridden
        {
            get
            {
                return _IsAmountOverridden;
            }
            set
            {
                if (_IsAmountOverridden != value)
                {
                    ReportPropertyChanging("IsAmountOverridden");
                    _IsAmountOverridden = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAmountOverridden");
                }
            }
        }
        private bool _IsAmountOverridden;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "StatutoryParentalBereavementPayPaymentStatutoryParentalBereavementPayPaymentDepartmentAssociation", "StatutoryParentalBereavementPayPaymentDepartmentAssociation")]
        public EntityCollection<StatutoryParentalBereavementPayPaymentDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                // The collection is resolved fresh on every get through the relationship manager;
                // nothing is cached on the entity itself.
                var collection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryParentalBereavementPayPaymentDepartmentAssociation>("BrightPayModel.StatutoryParentalBereavementPayPaymentStatutoryParentalBereavementPayPaymentDepartmentAssociation", "StatutoryParentalBereavementPayPaymentDepartmentAssociation");
                // While LoadProperty below is running, any nested read of this property returns
                // the raw collection, which keeps the reload from re-entering itself.
                if (_isReloadingEntityCollection)
                    return collection;
                // A reload happens only when the flag is set and the collection was already
                // loaded; an unloaded collection is left for normal lazy or explicit loading.
                if (_isDepartmentAssociationsInvalid && collection.IsLoaded)
                {
                    // The context comes from IEntityWithContext when the entity implements it;
                    // otherwise it is taken from the collection's source query.
                    ObjectContext context = this is IEntityWithContext
                        ? ((IEntityWithContext) this).Context
                        : collection.CreateSourceQuery().Context;
                    _isReloadingEntityCollection = true;
                    // OverwriteChanges replaces the in-memory association entities with store
                    // values, so unsaved edits to them are discarded by a reload.
                    context.LoadProperty(this, e => e.DepartmentAssociations, MergeOption.OverwriteChanges);
                    _isReloadingEntityCollection = false;
                    _isDepartmentAssociationsInvalid = false;
                    return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryParentalBereavementPayPaymentDepartmentAssociation>("BrightPayModel.StatutoryParentalBereavementPayPaymentStatutoryParentalBereavementPayPaymentDepartmentAssociation", "StatutoryParentalBereavementPayPaymentDepartmentAssociation");
                }
                // The flag is cleared even when no reload took place, for example when the
                // collection was not loaded.
                _isDepartmentAssociationsInvalid = false;
                return collection;

            }
            set
            {
                // A null assignment is silently ignored instead of clearing the relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<StatutoryParentalBereavementPayPaymentDepartmentAssociation>("BrightPayModel.StatutoryParentalBereavementPayPaymentStatutoryParentalBereavementPayPaymentDepartmentAssociation", "StatutoryParentalBereavementPayPaymentDepartmentAssociation", value);
                }
            }
        }
        private bool _isReloadingEntityCollection = false;
        private bool _isDepartmentAssociationsInvalid = false;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipStatutoryParentalBereavementPayPayment", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                // Returns the related payslip through the relationship manager; it is null when no
                // payslip is related or loaded. Calculate and the copy and change hooks below
                // dereference it directly.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipStatutoryParentalBereavementPayPayment", "Payslip").Value;
            }
            set
            {
               ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipStatutoryParentalBereavementPayPayment", "Payslip").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipStatutoryParentalBereavementPayPayment", "Payslip");
            }
            set
            {
                // As with the collection setter, null leaves the existing reference in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipStatutoryParentalBereavementPayPayment", "Payslip", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "ParentalBereavementLeaveBlockStatutoryParentalBereavementPayPayment", "ParentalBereavementLeaveBlock")]
        public ParentalBereavementLeaveBlock Block
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ParentalBereavementLeaveBlock>("BrightPayModel.ParentalBereavementLeaveBlockStatutoryParentalBereavementPayPayment", "ParentalBereavementLeaveBlock").Value;
            }
            set
            {
               ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ParentalBereavementLeaveBlock>("BrightPayModel.ParentalBereavementLeaveBlockStatutoryParentalBereavementPayPayment", "ParentalBereavementLeaveBlock").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<ParentalBereavementLeaveBlock> BlockReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ParentalBereavementLeaveBlock>("BrightPayModel.ParentalBereavementLeaveBlockStatutoryParentalBereavementPayPayment", "ParentalBereavementLeaveBlock");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ParentalBereavementLeaveBlock>("BrightPayModel.ParentalBereavementLeaveBlockStatutoryParentalBereavementPayPayment", "ParentalBereavementLeaveBlock", value);
                }
            }
        }

        /// <summary>
        /// Called from the constructor, so every instance forwards reference swaps on Payslip and
        /// Block as property-changed notifications for those navigation properties. Assigning
        /// PayslipReference or BlockReference later installs a new reference object without these
        /// handlers.
        /// </summary>
        void IHasCollectionTracking.InitializeCollectionTracking()
        {
            PayslipReference.AssociationChanged += (s, __) => OnPropertyChanged(nameof(Payslip));
            BlockReference.AssociationChanged += (s, __) => OnPropertyChanged(nameof(Block));
        }

        #endregion

        /// <summary>
        /// Exposes the payslip under the IStatement abstraction used by the interfaces this class
        /// implements.
        /// </summary>
        public IStatement Statement
        {
            get { return Payslip; }
        }

        /// <summary>
        /// Goes through the public getter, so the reload logic above also applies to callers that
        /// use the interface.
        /// </summary>
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations
        {
            get { return DepartmentAssociations; }
        }

        /// <summary>
        /// Requires Block to be loaded; the leave record is reached only through the block.
        /// </summary>
        public IParentingLeave ParentingLeave => Block.ParentalBereavementLeave;

        /// <summary>
        /// Fixed label for this payment kind.
        /// </summary>
        public string Type => "Statutory Parental Bereavement Pay";

        public void OnChanged()
        {
        }

        /// <summary>
        /// True for Added, Modified, Deleted and Detached states alike; only an attached, unchanged
        /// entity reports false.
        /// </summary>
        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        /// <summary>
        /// Makes this payment's department split match the payslip's. Existing associations are
        /// deleted first; without that step the copies would be added alongside the old rows. Each
        /// copy takes only Department and Weighting from the payslip's association.
        /// </summary>
        public void CopyStatementDepartmentAssociations()
        {
            DeleteDepartmentAssociations(Payslip.Context);

            foreach (var association in Payslip.DepartmentAssociations)
                DepartmentAssociations.Add(new StatutoryParentalBereavementPayPaymentDepartmentAssociation
                {
                    Department = association.Department,
                    Weighting = association.Weighting
                });
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            // ToList takes a snapshot, because DeleteObject detaches each association from the
            // collection that is being enumerated.
            foreach (var association in DepartmentAssociations.ToList())
            {
                context.DeleteObject(association);
            }
        }

        /// <summary>
        /// StartDate takes Max of the block and period starts, and EndDate takes Min of their ends.
        /// Example: block 3–16 Mar with period 1–31 Mar gives 3–16 Mar. The dates are updated even
        /// when the amount is overridden.
        /// </summary>
        public void Calculate()
        {
            StartDate = Block.StartDate.Max(Payslip.Period.StartDate);
            EndDate = Block.EndDate.Min(Payslip.Period.EndDate);

            // An overridden payment keeps its manual Amount and Description; only the dates above
            // are refreshed.
            if (IsAmountOverridden)
                return;

            var reason = Block.ParentalBereavementLeave.GetNonEntitlementReason();

            // Any non-empty reason from the leave record zeroes the payment and becomes the whole
            // description, and no weeks are examined.
            if (!string.IsNullOrEmpty(reason))
            {
                Description = reason;
                Amount = decimal.Zero;
                return;
            }

            // The weekly figure is 90% of average weekly earnings before the cap below is applied;
            // for example, earnings of 200.00 give 180.00.
            var weeklyAmount = (Block.ParentalBereavementLeave.AverageWeeklyEarnings * 0.9m).RoundUpPenny();

            // Despite its name, weekStartDate holds the last day of each 7-day week counted from
            // Block.StartDate. With a block starting on 3 Mar, the weeks end on 9 Mar, 16 Mar and
            // so on.
            var weekStartDate = Block.StartDate.AddDays(6);

            // Weeks ending before the period starts are skipped, so each week is paid on the
            // payslip whose period contains its last day. Example: with a period starting 10 Mar,
            // 9 Mar moves on to 16 Mar.
            while (weekStartDate < Payslip.Period.StartDate)
            {
                weekStartDate = weekStartDate.AddDays(7);
            }
            var numberOfWeeksPaid = 0;
            var numberOfWeeksNotEntitledDueToReturnToWork = 0;
            var numberOfWeeksNotEntitledDueToSsp = 0;
            var amount = decimal.Zero;

            // A trailing part-week is never paid. With a block of 3–12 Mar, the week ending 9 Mar
            // is counted, and 16 Mar falls past Block.EndDate, so the loop stops.
            while (weekStartDate <= Payslip.Period.EndDate && weekStartDate <= Block.EndDate)
            {
                // The capped rate is the WeeklyRates entry with the latest key on or before the
                // week's first day (its last day minus 6), and the lesser of that rate and the 90%
                // figure is paid. If no key is that early, First throws InvalidOperationException.
                var weekAmount = Math.Min(global::Belvovan.UK.Workings.Constants.ParentingLeave.WeeklyRates.OrderByDescending(e => e.Key).First(e => e.Key <= weekStartDate.AddDays(-6)).Value, weeklyAmount);

                // The checks run in order, so a week that fails both the keep-in-touch check and
                // the SSP check is counted only under return to work.
                if (Block.ParentalBereavementLeave.IsOverKeepInTouchAllowance(weekStartDate))
                {
                    numberOfWeeksNotEntitledDueToReturnToWork++;
                }
                else if (Block.ParentalBereavementLeave.IsClashingWithSspPayDays(weekStartDate))
                {
                    numberOfWeeksNotEntitledDueToSsp++;
                }
                else
                {
                    numberOfWeeksPaid++;
                    // Only paid weeks add to the total; the weeks not entitled are counted for the
                    // description but add nothing.
                    amount += weekAmount;
                }

                weekStartDate = weekStartDate.AddDays(7);
            }

            // The count goes through ToWordString and the plural "s" is dropped only for exactly
            // one, so zero reads as "weeks".
            Description = $"{numberOfWeeksPaid.ToWordString(true)} pay week{(numberOfWeeksPaid == 1 ? "" : "s")}.";

            // When some weeks are paid, the SSP note is appended to the count; when none are paid,
            // it replaces the whole description.
            if (numberOfWeeksNotEntitledDueToSsp > 0)
            {
                if (numberOfWeeksPaid > 0)
                {
                    Description += $" {Payslip.Employee.FullName} is not entitled to SPBP in {numberOfWeeksNotEntitledDueToSsp.ToWordString()} week{(numberOfWeeksNotEntitledDueToSsp == 1 ? "" : "s")} due to receiving SSP in the same week.";
                }
                else
                {
                    // The period type name is lower-cased so it fits inside the sentence.
                    Description = $"{Payslip.Employee.FullName} is not entitled to SPBP this {Payslip.Period.Type.Name.ToLower()} due to receiving SSP.";
                }
            }

            // Handled after SSP, so when no weeks are paid and both kinds of week occur, the
            // combined message here overwrites the SSP-only text above.
            if (numberOfWeeksNotEntitledDueToReturnToWork > 0)
            {
                if (numberOfWeeksPaid > 0)
                {
                    Description += $" {Payslip.Employee.FullName} is not entitled to SPBP in {numberOfWeeksNotEntitledDueToReturnToWork.ToWordString()} week{(numberOfWeeksNotEntitledDueToReturnToWork == 1 ? "" : "s")} due to having returned to work for one or more days.";
                }
                else if (numberOfWeeksNotEntitledDueToSsp > 0)
                {
                    Description = $"{Payslip.Employee.FullName} is not entitled to SPBP this {Payslip.Period.Type.Name.ToLower()} due to both receiving SSP, and having returned to work for one or more days.";
                }
                else
                {
                    Description = $"{Payslip.Employee.FullName} is not entitled to SPBP this {Payslip.Period.Type.Name.ToLower()} due to having returned to work for one or more days.";
                }
            }

            // Assigned last, after Description. Because this line is reached only when the amount
            // is not overridden, OnAmountChanged does not recalculate the payslip. Example: two
            // paid weeks at 180.00 under a higher cap give 360.00.
            Amount = amount;
        }

        /// <summary>
        /// Forwards the base EntityObject state to the IEntity interface.
        /// </summary>
        EntityState IEntity.EntityState => EntityState;
    }
}
