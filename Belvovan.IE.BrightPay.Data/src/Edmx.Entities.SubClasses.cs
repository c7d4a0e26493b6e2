/*
 * Defines two Entity Framework ObjectContext entities for payroll benefits: a travel and
 * subsistence benefit that links an expense claim to a payslip, and a company vehicle with one
 * VehicleBenefit row per payslip. Each scalar property setter uses the same change-tracking
 * sequence, and each navigation property reads or writes its related entity through the
 * RelationshipManager by relationship and role name. TravelAndSubsistenceExpenseBenefit derives
 * its one-off benefit amounts from its parent expense and asks its payslip to recalculate when it
 * changes. Vehicle.OnChanged walks the employee's open payslips in period order, creating,
 * carrying forward or deleting VehicleBenefit rows, and then recalculates the earliest payslip it
 * touched.
 */
namespace Belvovan.IE.BrightPay.Data {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Belvovan.IE.Workings;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="TravelAndSubsistenceExpenseBenefit")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class TravelAndSubsistenceExpenseBenefit : EntityObject, IOneOffBenefit, IPayslipItemWithDepartmentAssociations {
        #region Primitive Properties
        
        /// <summary>
        /// Entity key for the benefit row; the attribute marks it as the key property the
        /// ObjectStateManager uses to identify the entity.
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
                // An equal value returns early, so the entity is not marked Modified and no change
                // events fire. ReportPropertyChanging must come before the assignment so the state
                // manager can record the original value, and ReportPropertyChanged after it. The
                // same sequence is repeated in every scalar setter in this file.
                if (_Id != value)
                {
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
        /// These partial hooks run before and after a real change; when no other part of the
        /// partial class implements them, the calls have no effect.
        /// </summary>
        partial void OnIdChanging(long value);
        partial void OnIdChanged();
        
        /// <summary>
        /// Foreign key to the parent expense claim, stored alongside the
        /// TravelAndSubsistenceExpense navigation property.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long TravelAndSubsistenceExpenseId
        {
            get
            {
                return _TravelAndSubsistenceExpenseId;
            }
            set
            {
                if (_TravelAndSubsistenceExpenseId != value)
                {
                    OnTravelAndSubsistenceExpenseIdChanging(value);
                    ReportPropertyChanging("TravelAndSubsistenceExpenseId");
                    _TravelAndSubsistenceExpenseId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TravelAndSubsistenceExpenseId");
                    OnTravelAndSubsistenceExpenseIdChanged();
                }
            }
        }
        private long _TravelAndSubsistenceExpenseId;
        partial void OnTravelAndSubsistenceExpenseIdChanging(long value);
        partial void OnTravelAndSubsistenceExpenseIdChanged();
        
        /// <summary>
        /// Nullable foreign key, so a benefit row can exist without being tied to any payslip.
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
                // Nullable comparison is lifted: null against null counts as equal and skips the
                // update, while null against any value counts as a change.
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
        private Nullable<long> _PayslipId;
        partial void OnPayslipIdChanging(Nullable<long> value);
        partial void OnPayslipIdChanged();

        /// <summary>
        /// A description of the expense.
        /// </summary>
        string IBenefit.Description
        {
            // Read straight from the parent expense, so it throws a NullReferenceException when
            // TravelAndSubsistenceExpense is null.
            get => TravelAndSubsistenceExpense.Description;
        }

        /// <summary>
        /// Stored notional pay amount, held separately from the values exposed through
        /// IOneOffBenefit below.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal NotionalPay
        {
            get
            {
                return _NotionalPay;
            }
            set
            {
                if (_NotionalPay != value)
                {
                    OnNotionalPayChanging(value);
                    ReportPropertyChanging("NotionalPay");
                    _NotionalPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NotionalPay");
                    OnNotionalPayChanged();
                }
            }
        }
        private decimal _NotionalPay;
        partial void OnNotionalPayChanging(decimal value);
        partial void OnNotionalPayChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal NonTaxableNotionalPay
        {
            get
            {
                return _NonTaxableNotionalPay;
            }
            set
            {
                if (_NonTaxableNotionalPay != value)
                {
                    OnNonTaxableNotionalPayChanging(value);
                    ReportPropertyChanging("NonTaxableNotionalPay");
                    _NonTaxableNotionalPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NonTaxableNotionalPay");
                    OnNonTaxableNotionalPayChanged();
                }
            }
        }
        private decimal _NonTaxableNotionalPay;
        partial void OnNonTaxableNotionalPayChanging(decimal value);
        partial void OnNonTaxableNotionalPayChanged();
        
        /// <summary>
        /// Integer stored with the row under the name Order.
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
        /// The parent expense claim.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationProperty("BrightPayModel", "TravelAndSubsistenceExpenseTravelAndSubsistenceExpenseBenefit", "TravelAndSubsistenceExpense")]
        public TravelAndSubsistenceExpense TravelAndSubsistenceExpense
        {
            get
            {
                // Value is null when no related expense is attached or loaded into the context.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TravelAndSubsistenceExpense>("BrightPayModel.TravelAndSubsistenceExpenseTravelAndSubsistenceExpenseBenefit", "TravelAndSubsistenceExpense").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TravelAndSubsistenceExpense>("BrightPayModel.TravelAndSubsistenceExpenseTravelAndSubsistenceExpenseBenefit", "TravelAndSubsistenceExpense").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<TravelAndSubsistenceExpense> TravelAndSubsistenceExpenseReference
        {
            get
            {
                // Exposes the EntityReference itself, which gives access to Load and IsLoaded for
                // the parent expense.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TravelAndSubsistenceExpense>("BrightPayModel.TravelAndSubsistenceExpenseTravelAndSubsistenceExpenseBenefit", "TravelAndSubsistenceExpense");
            }
            set
            {
                // Null assignments are ignored, leaving the existing reference in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<TravelAndSubsistenceExpense>("BrightPayModel.TravelAndSubsistenceExpenseTravelAndSubsistenceExpenseBenefit", "TravelAndSubsistenceExpense", value);
                }
            }
        }
    
        /// <summary>
        /// The payslip the notional pay will first appear on.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PayslipTravelAndSubsistenceExpenseBenefit", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                // Returns null when the benefit has no payslip attached or loaded, which OnChanged
                // relies on through its null-conditional call.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipTravelAndSubsistenceExpenseBenefit", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipTravelAndSubsistenceExpenseBenefit", "Payslip").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipTravelAndSubsistenceExpenseBenefit", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipTravelAndSubsistenceExpenseBenefit", "Payslip", value);
                }
            }
        }

        #endregion

        #region IOneOffBenefit interface

        /// <summary>
        /// Fixed label reported through IBenefit for every travel and subsistence benefit.
        /// </summary>
        string IBenefit.TypeName => "Travel/Subsistence";

        /// <summary>
        /// Always zero. Depending on IsReimbursement, the expense value is reported either as
        /// NonTaxableNotionalValue or as NonTaxableValue.
        /// </summary>
        decimal IOneOffBenefit.NotionalValue => 0m;

        decimal IOneOffBenefit.NonTaxableNotionalValue
        {
            get
            {
                // Exactly one of NonTaxableNotionalValue and NonTaxableValue carries the expense
                // value. When the expense is not a reimbursement, this property returns the value
                // rounded by RoundToNearestPenny and NonTaxableValue returns 0. Both getters
                // dereference the parent expense, so they throw when it is null.
                if (!TravelAndSubsistenceExpense.IsReimbursement)
                    return TravelAndSubsistenceExpense.Value.RoundToNearestPenny();
                return 0m;
            }
        }

        decimal IOneOffBenefit.TaxableValue => 0m;

        decimal IOneOffBenefit.NonTaxableValue
        {
            get
            {
                // This is the mirror of NonTaxableNotionalValue: a reimbursement reports its
                // rounded value here and zero as notional value, and a non-reimbursement reports
                // zero here.
                if (!TravelAndSubsistenceExpense.IsReimbursement)
                    return 0m;
                return TravelAndSubsistenceExpense.Value.RoundToNearestPenny();
            }
        }

        /// <summary>
        /// Every IOneOffBenefit member except the two non-taxable values returns a constant here.
        /// </summary>
        decimal IOneOffBenefit.EmployeeContribution => 0m;

        bool IOneOffBenefit.IsMedicalInsurance => false;

        bool IOneOffBenefit.IsShareBasedRemuneration => false;

        #endregion

        /// <summary>
        /// Determines whether the model object is changed.
        /// </summary>
        /// <returns><c>true</c> if the database object has changed; otherwise, <c>false</c>.</returns>
        public bool IsChanged()
        {
            // Any state other than Unchanged counts as changed, including Added, Modified, Deleted
            // and Detached.
            return EntityState != System.Data.Entity.EntityState.Unchanged;
        }

        public void OnChanged()
        {
            // Recalculates the payslip this benefit sits on. When no payslip is attached, the call
            // is skipped.
            Payslip?.Calculate(false);
        }

        #region IEntityWithDepartmentAssociations interface

        /// <summary>
        /// Declared to satisfy the interface; no department data exists for this type.
        /// </summary>
        public event EventHandler DepartmentsChanged;

        /// <summary>
        /// A new empty array is returned on each read, so callers enumerating it never see any
        /// associations.
        /// </summary>
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => new IDepartmentAssociation[] { };

        public void CopyPayslipDepartmentAssociations()
        {
            // Travel and subsistence benefits do not have department associations.
        }

        /// <summary>
        /// The context parameter is accepted to match the interface, and the method returns without
        /// doing anything.
        /// </summary>
        public void DeleteDepartmentAssociations(Entities context)
        {
            // Travel and subsistence benefits do not have department associations.
        }

        #endregion
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="Vehicle")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Vehicle : EntityObject, IAnnualBenefitableItem {
        #region Primitive Properties
        
        /// <summary>
        /// Entity key for the vehicle row.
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
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private long _Id;
        partial void OnIdChanging(long value);
        partial void OnIdChanged();
        
        /// <summary>
        /// Foreign key to the owning employee, stored alongside the Employee navigation property.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long EmployeeId
        {
            get
            {
                return _EmployeeId;
            }
            set
            {
                if (_EmployeeId != value)
                {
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
                    OnDescriptionChanging(value);
                    ReportPropertyChanging("Description");
                    // The true argument allows null, matching IsNullable=true. A non-nullable
                    // string setter would reject null here.
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                    OnDescriptionChanged();
                }
            }
        }
        private string _Description;
        partial void OnDescriptionChanging(string value);
        partial void OnDescriptionChanged();
        
        /// <summary>
        /// Stored flag named IsVan, persisted as a non-nullable column.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsVan
        {
            get
            {
                return _IsVan;
            }
            set
            {
                if (_IsVan != value)
                {
                    OnIsVanChanging(value);
                    ReportPropertyChanging("IsVan");
                    _IsVan = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsVan");
                    OnIsVanChanged();
                }
            }
        }
        private bool _IsVan;
        partial void OnIsVanChanging(bool value);
        partial void OnIsVanChanged();
        
        /// <summary>
        /// Stored decimal named OriginalMarketValue; it is non-nullable, so it defaults to 0 on a
        /// new vehicle.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal OriginalMarketValue
        {
            get
            {
                return _OriginalMarketValue;
            }
            set
            {
                if (_OriginalMarketValue != value)
                {
                    OnOriginalMarketValueChanging(value);
                    ReportPropertyChanging("OriginalMarketValue");
                    _OriginalMarketValue = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OriginalMarketValue");
                    OnOriginalMarketValueChanged();
                }
            }
        }
        private decimal _OriginalMarketValue;
        partial void OnOriginalMarketValueChanging(decimal value);
        partial void OnOriginalMarketValueChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public VehicleCategory VehicleCategory
        {
            get
            {
                return _VehicleCategory;
            }
            set
            {
                if (_VehicleCategory != value)
                {
                    OnVehicleCategoryChanging(value);
                    ReportPropertyChanging("VehicleCategory");
                    // The enum is validated and stored through the int overload of SetValidValue
                    // and then cast back to VehicleCategory.
                    _VehicleCategory = (VehicleCategory)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("VehicleCategory");
                    OnVehicleCategoryChanged();
                }
            }
        }
        private VehicleCategory _VehicleCategory;
        partial void OnVehicleCategoryChanging(VehicleCategory value);
        partial void OnVehicleCategoryChanged();
        
        /// <summary>
        /// Stored flag named IsReduction, persisted as a non-nullable column.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsReduction
        {
            get
            {
                return _IsReduction;
            }
            set
            {
                if (_IsReduction != value)
                {
                    OnIsReductionChanging(value);
                    ReportPropertyChanging("IsReduction");
                    _IsReduction = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsReduction");
                    OnIsReductionChanged();
                }
            }
        }
        private bool _IsReduction;
        partial void OnIsReductionChanging(bool value);
        partial void OnIsReductionChanged();
        
        /// <summary>
        /// Seed value for kilometres on the first VehicleBenefit created when no benefit exists on
        /// the previous payslip (see OnChanged).
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal StartingPeriodKilometres
        {
            get
            {
                return _StartingPeriodKilometres;
            }
            set
            {
                if (_StartingPeriodKilometres != value)
                {
                    OnStartingPeriodKilometresChanging(value);
                    ReportPropertyChanging("StartingPeriodKilometres");
                    _StartingPeriodKilometres = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingPeriodKilometres");
                    OnStartingPeriodKilometresChanged();
                }
            }
        }
        private decimal _StartingPeriodKilometres;
        partial void OnStartingPeriodKilometresChanging(decimal value);
        partial void OnStartingPeriodKilometresChanged();
        
        /// <summary>
        /// Seed value for the employee contribution, used in the same fallback case as
        /// StartingPeriodKilometres.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal StartingPeriodEmployeeContribution
        {
            get
            {
                return _StartingPeriodEmployeeContribution;
            }
            set
            {
                if (_StartingPeriodEmployeeContribution != value)
                {
                    OnStartingPeriodEmployeeContributionChanging(value);
                    ReportPropertyChanging("StartingPeriodEmployeeContribution");
                    _StartingPeriodEmployeeContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartingPeriodEmployeeContribution");
                    OnStartingPeriodEmployeeContributionChanged();
                }
            }
        }
        private decimal _StartingPeriodEmployeeContribution;
        partial void OnStartingPeriodEmployeeContributionChanging(decimal value);
        partial void OnStartingPeriodEmployeeContributionChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                // Lifted comparison on nullable dates: clearing an already null date is not
                // reported as a change.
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
        private Nullable<global::System.DateTime> _StartDate;
        partial void OnStartDateChanging(Nullable<global::System.DateTime> value);
        partial void OnStartDateChanged();
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                // Same lifted comparison as StartDate, so setting null over null or an equal date
                // changes nothing.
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
        private Nullable<global::System.DateTime> _EndDate;
        partial void OnEndDateChanging(Nullable<global::System.DateTime> value);
        partial void OnEndDateChanged();
    
        #endregion

        #region Navigation Properties

        /// <summary>
        /// A collection of benefits.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationProperty("BrightPayModel", "VehicleVehicleBenefit", "VehicleBenefit")]
        public EntityCollection<VehicleBenefit> Benefits
        {
            get
            {
                // One VehicleBenefit per payslip the vehicle applies to; OnChanged keeps this
                // collection in step with the employee's open payslips.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<VehicleBenefit>("BrightPayModel.VehicleVehicleBenefit", "VehicleBenefit");
            }
            set
            {
                // Null assignments are ignored, so the existing collection stays attached.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<VehicleBenefit>("BrightPayModel.VehicleVehicleBenefit", "VehicleBenefit", value);
                }
            }
        }
    
        /// <summary>
        /// The employee who receives this benefit.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationProperty("BrightPayModel", "EmployeeVehicle", "Employee")]
        public Employee Employee
        {
            get
            {
                // Returns null when no employee is attached or loaded. OnChanged then returns
                // early, while Delete throws.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeVehicle", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeVehicle", "Employee").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeVehicle", "Employee");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeVehicle", "Employee", value);
                }
            }
        }
        #endregion
        /// <summary>
        /// Fixed label reported through IBenefitableItem.
        /// </summary>
        string IBenefitableItem.TypeName => "Vehicle";

        /// <summary>
        /// Gets the cumulative period kilometres.
        /// </summary>
        public decimal CumulativeKilometres => Benefits.Where(e => !e.Payslip.IsScheduled).Sum(e => e.Kilometres);

        /// <summary>
        /// Gets the cumulative employee contribution.
        /// </summary>
        public decimal CumulativeEmployeeContribution => Benefits.Where(e => !e.Payslip.IsScheduled).Sum(e => e.EmployeeContribution);

        /// <summary>
        /// Declared explicitly because adding the Employee constructor removes the implicit
        /// parameterless one, which Entity Framework needs to create entities.
        /// </summary>
        public Vehicle()
        {
        }

        /// <summary>
        /// New vehicles start in category A and are attached to the given employee through the
        /// relationship.
        /// </summary>
        public Vehicle(Employee employee)
        {
            VehicleCategory = VehicleCategory.A;
            Employee = employee;
        }

        /// <summary>
        /// True if any benefit sits on a payslip whose IsOpen is false. It reads each benefit's
        /// Payslip, so every benefit needs one loaded.
        /// </summary>
        public bool HasBenefitsInClosedPayslips() => Benefits.Any(e => !e.Payslip.IsOpen);

        /// <summary>
        /// Default entry point: reconciles benefits and then recalculates.
        /// </summary>
        public void OnChanged() => OnChanged(false);

        /// <summary>
        /// Pass true to skip the final recalculation when the caller will recalculate itself, for
        /// example after changing several vehicles.
        /// </summary>
        public void OnChanged(bool disablePayslipCalculation)
        {
            // Without an employee there are no payslips to reconcile.
            if (Employee == null)
                return;

            // Candidates are open payslips that either already carry a benefit for this vehicle,
            // so it can be removed if no longer relevant, or that IsRelevantTo accepts. Sorting by
            // period end date means an earlier payslip's new benefit already exists when a later
            // payslip looks for its previous benefit.
            var payslips = Employee.Payslips
                .Where(e => e.IsOpen && (IsAppliedTo(e) || this.IsRelevantTo(e)))
                .OrderBy(e => e.Period.EndDate)
                .ToList();
            // Returning here also keeps First() below from throwing on an empty list.
            if (!payslips.Any())
                return;

            foreach (var payslip in payslips)
            {
                bool isRelevant = this.IsRelevantTo(payslip);
                // Looks up an existing benefit by foreign key. Null means this payslip has no row
                // yet for this vehicle.
                var benefit = Benefits.FirstOrDefault(e => e.PayslipId == payslip.Id);

                // Calculation is switched off for this payslip while its benefit changes and
                // switched back on only if this method switched it off. A payslip that an outer
                // caller had already disabled therefore stays disabled.
                bool wasCalculationDisabled = payslip.IsCalculationDisabled;
                if (!wasCalculationDisabled)
                    payslip.IsCalculationDisabled = true;

                // Of the four cases, only two act: relevant without a benefit creates one, and not
                // relevant with a benefit deletes it. A relevant payslip that already has a
                // benefit is left unchanged, as is an irrelevant payslip with none.
                if (isRelevant && benefit == null)
                {
                    // Setting Vehicle adds the new benefit to Benefits through relationship fixup.
                    // A later payslip in this loop can then find it as its previous benefit.
                    benefit = new VehicleBenefit { Vehicle = this };
                    var previousPayslip = payslip.PreviousPayslip;
                    var previousBenefit = previousPayslip != null ? Benefits.FirstOrDefault(e => e.PayslipId == previousPayslip.Id) : null;
                    // When the previous payslip has a benefit, its kilometres and contribution are
                    // carried forward. Calculator.ConvertPeriodAmount converts each from the
                    // previous payslip's period type to this one's, so the amounts follow a change
                    // in pay frequency.
                    if (previousBenefit != null)
                    {
                        benefit.Kilometres = Calculator.ConvertPeriodAmount(previousBenefit.Kilometres, ((Belvovan.IE.Workings.IPayslipOrEmployee)previousPayslip).PeriodType, ((Belvovan.IE.Workings.IPayslipOrEmployee)payslip).PeriodType, false);
                        benefit.EmployeeContribution = Calculator.ConvertPeriodAmount(previousBenefit.EmployeeContribution, ((Belvovan.IE.Workings.IPayslipOrEmployee)previousPayslip).PeriodType, ((Belvovan.IE.Workings.IPayslipOrEmployee)payslip).PeriodType, false);
                    }
                    else
                    {
                        // With no previous benefit to copy, the vehicle's starting values are
                        // used. This is the case for the first payslip and after any gap.
                        benefit.Kilometres = StartingPeriodKilometres;
                        benefit.EmployeeContribution = StartingPeriodEmployeeContribution;
                    }
                    // The payslip is attached last, after the amounts are filled in.
                    benefit.Payslip = payslip;
                }
                else if (!isRelevant && benefit != null)
                {
                    // DeleteObject marks the benefit for deletion in the employee's context; the
                    // row is removed when the context saves.
                    Employee.Context.DeleteObject(benefit);
                }

                if (!wasCalculationDisabled)
                    payslip.IsCalculationDisabled = false;
            }

            // Only the earliest affected payslip by period end date is recalculated here.
            if (!disablePayslipCalculation)
                payslips.First().Calculate(false);
        }

        /// <summary>
        /// Matches on VehicleId rather than on the navigation property, so the check depends on
        /// foreign keys being set on the payslip's benefits.
        /// </summary>
        public bool IsAppliedTo(Payslip payslip) => payslip.VehicleBenefits.Any(e => e.VehicleId == Id);

        public void Delete()
        {
            // ToList takes a copy first, because deleting a benefit removes it from Benefits and
            // would change the collection while it is being enumerated.
            foreach (var benefit in Benefits.ToList())
                Employee.Context.DeleteObject(benefit);
            // The vehicle is deleted after its benefits. Employee must be set, since its Context
            // is used for both deletions.
            Employee.Context.DeleteObject(this);
        }
    }
}
