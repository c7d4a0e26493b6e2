/*
 * Defines an Entity Framework entity for one vehicle's benefit on one payslip: kilometres driven,
 * employee contribution and notional pay for the period. It also keeps running totals from the
 * same vehicle's earlier payslips. Scalar setters report changes to the object context, and edits
 * to kilometres or contributions trigger a recalculation of the owning payslip through OnChanged.
 * Vehicle details such as dates, market value and category are read through the Vehicle navigation
 * property. CalculatePreCumulatives fills the pre-cumulative fields by summing the vehicle's other
 * benefits from periods that end earlier.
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
	using Belvovan.IE.Workings;

    /// <summary>
    /// Implements the benefit and department-association interfaces. Several members behave as
    /// fixed values or no-ops so that the entity fits code written against those interfaces.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "VehicleBenefit")]
    public class VehicleBenefit : EntityObject, IVehicleBenefit, IPayslipItemWithDepartmentAssociations
    {
        /// <summary>
        /// Backing field for the entity key. The pattern in the Id setter below is repeated by
        /// every scalar property in the class.
        /// </summary>
        private long _Id;
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // Assigning an equal value does nothing, so no change is reported and no
                // recalculation runs.
                if (this._Id != value)
                {
                    // Changing is reported before the field is written and Changed after it, so
                    // the object context can capture the original value for change tracking.
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }

        private long _VehicleId;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long VehicleId
        {
            get
            {
                return this._VehicleId;
            }
            set
            {
                if (this._VehicleId != value)
                {
                    this.ReportPropertyChanging("VehicleId");
                    this._VehicleId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("VehicleId");
                }
            }
        }

        /// <summary>
        /// Nullable because the benefit may not be linked to a payslip; the Payslip navigation
        /// property below carries the related object itself.
        /// </summary>
        private Nullable<long> _PayslipId;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<long> PayslipId
        {
            get
            {
                return this._PayslipId;
            }
            set
            {
                if (this._PayslipId != value)
                {
                    this.ReportPropertyChanging("PayslipId");
                    this._PayslipId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipId");
                }
            }
        }

        private decimal _Kilometres;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal Kilometres
        {
            get
            {
                return this._Kilometres;
            }
            set
            {
                if (this._Kilometres != value)
                {
                    this.ReportPropertyChanging("Kilometres");
                    this._Kilometres = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Kilometres");
                    // Runs after ReportPropertyChanged, so the payslip recalculates against the
                    // new value.
                    this.OnKilometresChanged();
                }
            }
        }

        /// <summary>
        /// Skips recalculation while the entity is detached from a context. When attached, it
        /// recalculates the payslip and then raises a change for the derived CumulativeKilometres,
        /// whose value depends on Kilometres.
        /// </summary>
        private void OnKilometresChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            this.OnChanged();

            this.OnPropertyChanged("CumulativeKilometres");
        }

        private decimal _EmployeeContribution;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployeeContribution
        {
            get
            {
                return this._EmployeeContribution;
            }
            set
            {
                if (this._EmployeeContribution != value)
                {
                    this.ReportPropertyChanging("EmployeeContribution");
                    this._EmployeeContribution = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeContribution");
                    this.OnEmployeeContributionChanged();
                }
            }
        }

        /// <summary>
        /// Same pattern as OnKilometresChanged, applied to the contribution and its derived
        /// cumulative total.
        /// </summary>
        private void OnEmployeeContributionChanged()
        {
            if (EntityState == EntityState.Detached)
            {
                return;
            }
            this.OnChanged();

            this.OnPropertyChanged("CumulativeEmployeeContribution");
        }

        /// <summary>
        /// "Van" when the linked vehicle is a van, otherwise "Car". It reads Vehicle, so the
        /// vehicle must be loaded.
        /// </summary>
        string IBenefit.TypeName
        {
            get { return !IsVan ? "Car" : "Van"; }
        }

        string IBenefit.Description
        {
            get { return Vehicle.Description; }
        }

        /// <summary>
        /// Unlike Kilometres and EmployeeContribution, setting notional pay does not trigger a
        /// payslip recalculation.
        /// </summary>
        private decimal _NotionalPay;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NotionalPay
        {
            get
            {
                return this._NotionalPay;
            }
            set
            {
                if (this._NotionalPay != value)
                {
                    this.ReportPropertyChanging("NotionalPay");
                    this._NotionalPay = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NotionalPay");
                }
            }
        }

        /// <summary>
        /// Vehicle benefits report no non-taxable portion. The getter always returns zero and the
        /// setter discards its value.
        /// </summary>
        decimal IBenefit.NonTaxableNotionalPay
        {
            get { return decimal.Zero; }
            set { }
        }

        /// <summary>
        /// Running kilometre total from earlier periods. CalculatePreCumulatives normally sets it.
        /// </summary>
        private decimal _PreCumulativeKilometres;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal PreCumulativeKilometres
        {
            get
            {
                return this._PreCumulativeKilometres;
            }
            set
            {
                if (this._PreCumulativeKilometres != value)
                {
                    this.ReportPropertyChanging("PreCumulativeKilometres");
                    this._PreCumulativeKilometres = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeKilometres");
                    this.OnPreCumulativeKilometresChanged();
                }
            }
        }

        /// <summary>
        /// Unlike OnKilometresChanged, there is no detached-state check, so the payslip
        /// recalculation is attempted whenever the value changes.
        /// </summary>
        private void OnPreCumulativeKilometresChanged()
        {
            this.OnChanged();

            this.OnPropertyChanged("CumulativeKilometres");
        }

        private decimal _PreCumulativeEmployeeContribution;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal PreCumulativeEmployeeContribution
        {
            get
            {
                return this._PreCumulativeEmployeeContribution;
            }
            set
            {
                if (this._PreCumulativeEmployeeContribution != value)
                {
                    this.ReportPropertyChanging("PreCumulativeEmployeeContribution");
                    this._PreCumulativeEmployeeContribution = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeEmployeeContribution");
                    this.OnPreCumulativeEmployeeContributionChanged();
                }
            }
        }

        private void OnPreCumulativeEmployeeContributionChanged()
        {
            this.OnChanged();

            this.OnPropertyChanged("CumulativeEmployeeContribution");
        }

        /// <summary>
        /// Setting this total triggers no recalculation or derived-property notification.
        /// </summary>
        private decimal _PreCumulativeNotionalPay;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal PreCumulativeNotionalPay
        {
            get
            {
                return this._PreCumulativeNotionalPay;
            }
            set
            {
                if (this._PreCumulativeNotionalPay != value)
                {
                    this.ReportPropertyChanging("PreCumulativeNotionalPay");
                    this._PreCumulativeNotionalPay = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PreCumulativeNotionalPay");
                }
            }
        }

        /// <summary>
        /// Stored position value. It raises change tracking only.
        /// </summary>
        private int _Order;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int Order
        {
            get
            {
                return this._Order;
            }
            set
            {
                if (this._Order != value)
                {
                    this.ReportPropertyChanging("Order");
                    this._Order = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Order");
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipVehicleBenefit", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                // Resolves the payslip through the relationship manager. The result is null if the
                // payslip is not set or not loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipVehicleBenefit", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipVehicleBenefit", "Payslip").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipVehicleBenefit", "Payslip");
            }
            set
            {
                // A null assignment is ignored, so the existing reference stays in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipVehicleBenefit", "Payslip", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "VehicleVehicleBenefit", "Vehicle")]
        public Vehicle Vehicle
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Vehicle>("BrightPayModel.VehicleVehicleBenefit", "Vehicle").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Vehicle>("BrightPayModel.VehicleVehicleBenefit", "Vehicle").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Vehicle> VehicleReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Vehicle>("BrightPayModel.VehicleVehicleBenefit", "Vehicle");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Vehicle>("BrightPayModel.VehicleVehicleBenefit", "Vehicle", value);
                }
            }
        }

        /// <summary>
        /// This and the following vehicle pass-through properties read from Vehicle on every call,
        /// and each throws if Vehicle is null.
        /// </summary>
        public bool IsVan
        {
            get { return this.Vehicle.IsVan; }
        }

        public DateTime? StartDate
        {
            get { return Vehicle.StartDate; }
        }

        public DateTime? EndDate
        {
            get { return Vehicle.EndDate; }
        }

        public decimal OriginalMarketValue
        {
            get { return Vehicle.OriginalMarketValue; }
        }

        public Belvovan.IE.Workings.VehicleCategory Category
        {
            // Converts the data-model category to the Workings enum by name, so the two enums must
            // share member names. Enum.Parse throws an ArgumentException if a name is missing.
            get { return (Belvovan.IE.Workings.VehicleCategory)Enum.Parse(typeof(Belvovan.IE.Workings.VehicleCategory), Vehicle.VehicleCategory.ToString()); }
        }

        public bool IsReduction
        {
            get { return Vehicle.IsReduction; }
        }

        /// <summary>
        /// Total so far including this period. For example, 1200 earlier kilometres plus 300 this
        /// period gives 1500.
        /// </summary>
        public decimal CumulativeKilometres
        {
            get { return this.PreCumulativeKilometres + this.Kilometres; }
        }

        public decimal CumulativeEmployeeContribution
        {
            get { return this.PreCumulativeEmployeeContribution + this.EmployeeContribution; }
        }

        /// <summary>
        /// True for any state other than Unchanged, including Added, Modified, Deleted and
        /// Detached.
        /// </summary>
        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        /// <summary>
        /// Does nothing when there is no payslip, because of the null-conditional call.
        /// </summary>
        public void OnChanged()
        {
            this.Payslip?.Calculate(false, false, false);
        }

        /// <summary>
        /// Rebuilds the three pre-cumulative totals from the same vehicle's benefits on payslips
        /// whose period ends before this payslip's period. Both Payslip and Vehicle must be set,
        /// and every benefit in Vehicle.Benefits needs a loaded payslip and period.
        /// </summary>
        internal void CalculatePreCumulatives()
        {
            // A frozen payslip keeps its stored pre-cumulatives untouched.
            if (Payslip.IsPreCumulativesFrozen)
                return;

            // A strictly-earlier comparison excludes this benefit and any benefit whose period
            // ends on the same date. The list is built once, so the three sums below use the same
            // snapshot.
            var cumulatives = (from e in Vehicle.Benefits.Where(e => e.Payslip.Period.EndDate < Payslip.Period.EndDate)
                               select new
                               {
                                   NotionalPay = e.NotionalPay,
                                   Kilometres = e.Kilometres,
                                   EmployeeContribution = e.EmployeeContribution,
                               }).ToList();

            // Sum over an empty list is zero, so a vehicle's first period gets zero for all three
            // totals. Each setter below acts only if the value actually differs.
            PreCumulativeNotionalPay = cumulatives.Sum(e => e.NotionalPay);

            PreCumulativeKilometres = (from e in cumulatives
                                       select e.Kilometres).Sum();

            PreCumulativeEmployeeContribution = (from e in cumulatives
                                                 select e.EmployeeContribution).Sum();
        }

        public event EventHandler DepartmentsChanged;

        /// <summary>
        /// Vehicle benefits carry no department associations, so this always returns an empty
        /// sequence.
        /// </summary>
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations
        {
            get { return Enumerable.Empty<IDepartmentAssociation>(); }
        }

        /// <summary>
        /// Has no body; neither this method nor DeleteDepartmentAssociations changes any state.
        /// </summary>
        public void CopyPayslipDepartmentAssociations()
        {
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
        }

        /// <summary>
        /// Exposes the EntityObject state through the IEntity interface.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get { return this.EntityState; }
        }
    }
}
