/*
 * Entity Framework entity holding, for one payslip, the National Insurance figures for one table
 * value: earnings split into bands named by their bounds, employee and employer contributions, and
 * an ordering number. Each scalar setter compares first and wraps the store in
 * ReportPropertyChanging and ReportPropertyChanged, so the context's state manager sees only real
 * changes. The Payslip link is read and written through the relationship manager under the
 * association name rather than a field. The constructor hooks that association so re-pointing it
 * raises a Payslip notification, and Delete hands the entity to the context that its related
 * Payslip exposes.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The EDM attribute ties the class to the model type by namespace and name, and IsReference on
    /// the data contract makes the serializer keep object identity, so the payslip-to-summary cycle
    /// can be written out.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "PayslipNationalInsuranceTableSummary")]
    [Serializable()]
    [DataContract(IsReference = true)]
    public class PayslipNationalInsuranceTableSummary : EntityObject, IHasCollectionTracking, INationalInsuranceTableSummary, IEntity
    {
        bool _isReloadingEntityCollection;
        /// <summary>
        /// The tracking hook is an explicit interface member, hence the cast; it runs here so the
        /// handler is attached before any association can change.
        /// </summary>
        public PayslipNationalInsuranceTableSummary()
        {
            ((IHasCollectionTracking)this).InitializeCollectionTracking();
        }
        /// <summary>
        /// The only property marked as entity key, so it identifies the row to the context.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Skipping equal values keeps an unchanged assignment from marking the property
                // modified or raising events.
                if (_Id != value)
                {
                    // Changing must precede the store and Changed follow it, so the tracker can
                    // capture the old value before it is overwritten.
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
        /// <summary>
        /// Holds the owning payslip's key as a plain column beside the Payslip navigation property.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.Int64 PayslipId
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
        private global::System.Int64 _PayslipId;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public NationalInsuranceTable NationalInsuranceTable
        {
            get
            {
                return _NationalInsuranceTable;
            }
            set
            {
                if (_NationalInsuranceTable != value)
                {
                    ReportPropertyChanging("NationalInsuranceTable");
                    // The enum goes through the Int32 overload of SetValidValue and is cast back,
                    // so the stored member is the same one that was assigned.
                    _NationalInsuranceTable = (NationalInsuranceTable)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("NationalInsuranceTable");
                }
            }
        }
        /// <summary>
        /// Typed as the NationalInsuranceTable enum of this namespace, which is distinct from the
        /// Workings enum returned by the interface member below.
        /// </summary>
        private NationalInsuranceTable _NationalInsuranceTable;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.Decimal EarningsToLel
        {
            get
            {
                return _EarningsToLel;
            }
            set
            {
                if (_EarningsToLel != value)
                {
                    ReportPropertyChanging("EarningsToLel");
                    _EarningsToLel = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsToLel");
                }
            }
        }
        private global::System.Decimal _EarningsToLel;
        /// <summary>
        /// The earnings bands come in two chains, LelToPt then PtToUel, and LelToSt then StToUst;
        /// the first band, EarningsToLel, stands apart from both.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.Decimal EarningsFromLelToPt
        {
            get
            {
                return _EarningsFromLelToPt;
            }
            set
            {
                if (_EarningsFromLelToPt != value)
                {
                    ReportPropertyChanging("EarningsFromLelToPt");
                    _EarningsFromLelToPt = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsFromLelToPt");
                }
            }
        }
        private global::System.Decimal _EarningsFromLelToPt;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.Decimal EarningsFromPtToUel
        {
            get
            {
                return _EarningsFromPtToUel;
            }
            set
            {
                if (_EarningsFromPtToUel != value)
                {
                    ReportPropertyChanging("EarningsFromPtToUel");
                    _EarningsFromPtToUel = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsFromPtToUel");
                }
            }
        }
        private global::System.Decimal _EarningsFromPtToUel;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.Decimal EarningsFromLelToSt
        {
            get
            {
                return _EarningsFromLelToSt;
            }
            set
            {
                if (_EarningsFromLelToSt != value)
                {
                    ReportPropertyChanging("EarningsFromLelToSt");
                    _EarningsFromLelToSt = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsFromLelToSt");
                }
            }
        }
        private global::System.Decimal _EarningsFromLelToSt;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.Decimal EarningsFromStToUst
        {
            get
            {
                return _EarningsFromStToUst;
            }
            set
            {
                if (_EarningsFromStToUst != value)
                {
                    ReportPropertyChanging("EarningsFromStToUst");
                    _EarningsFromStToUst = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsFromStToUst");
                }
            }
        }
        private global::System.Decimal _EarningsFromStToUst;
        /// <summary>
        /// Contributions are stored as given; nothing here derives them from the earnings bands.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.Decimal EmployeeContribution
        {
            get
            {
                return _EmployeeContribution;
            }
            set
            {
                if (_EmployeeContribution != value)
                {
                    ReportPropertyChanging("EmployeeContribution");
                    _EmployeeContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeContribution");
                }
            }
        }
        private global::System.Decimal _EmployeeContribution;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.Decimal EmployerContribution
        {
            get
            {
                return _EmployerContribution;
            }
            set
            {
                if (_EmployerContribution != value)
                {
                    ReportPropertyChanging("EmployerContribution");
                    _EmployerContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerContribution");
                }
            }
        }
        private global::System.Decimal _EmployerContribution;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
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
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
        private global::System.Int32 _Order;
        [XmlIgnore, SoapIgnore]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPayslipNationalInsuranceTableSummary", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                // Value is null when no payslip is related or the reference has not been loaded,
                // so callers such as Delete must allow for that.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPayslipNationalInsuranceTableSummary", "Payslip").Value;
            }
            // Assigning Value re-points the association, which fires AssociationChanged and so the
            // Payslip notification wired in the constructor.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPayslipNationalInsuranceTableSummary", "Payslip").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMember]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPayslipNationalInsuranceTableSummary", "Payslip");
            }
            set
            {
                // A null assignment is ignored and the current reference kept; a non-null
                // reference, such as one produced by deserialization, is attached through
                // InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipPayslipNationalInsuranceTableSummary", "Payslip", value);
                }
            }
        }

        void IHasCollectionTracking.InitializeCollectionTracking()
        {
            // The handler ignores its arguments, so adding, removing or replacing the payslip all
            // raise the same Payslip change notice for bound listeners.
            PayslipReference.AssociationChanged += delegate
            {
                OnPropertyChanged("Payslip");
            };
        }

        Belvovan.UK.Workings.NationalInsuranceTable INationalInsuranceTableSummary.NationalInsuranceTable
        {
            get
            {
                // Converts by member name, not number: ToString gives the name and Enum.Parse
                // looks it up in the Workings enum, so both enums must share names. A name absent
                // from the Workings enum makes Parse throw, while a value with no defined member
                // becomes digits and parses to that same number.
                return (Belvovan.UK.Workings.NationalInsuranceTable)Enum.Parse(typeof(Belvovan.UK.Workings.NationalInsuranceTable), this.NationalInsuranceTable.ToString());
            }
        }

        public void Delete()
        {
            // Throws if Payslip is null; otherwise the entity is only marked deleted in that
            // context and leaves the store when the context saves.
            this.Payslip.Context.DeleteObject(this);
        }

        /// <summary>
        /// Exposes the base EntityObject state through IEntity without adding a public member.
        /// </summary>
        EntityState IEntity.EntityState => base.EntityState;
    }
}
