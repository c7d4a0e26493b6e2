/*
 * Entity Framework entity that records an adjustment to an illness benefit payment: an amount, an
 * order and whether the employer kept the benefit, plus optional links to an IllnessBenefitPayment
 * and a Payslip held through the relationship manager. Changing the amount or the kept flag on an
 * entity attached to a context makes the linked payslip recalculate itself. Where a linked payment
 * exists, the kept flag, description and department associations are taken from it; otherwise the
 * adjustment falls back on its own flag and on the payslip's departments.
 */
namespace Belvovan.IE.BrightPay.Data {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// IsReference=true makes data-contract serialization keep object identity, so an adjustment
    /// reached through several relationships is written once and referenced elsewhere.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="IllnessBenefitPaymentAdjustment")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class IllnessBenefitPaymentAdjustment : EntityObject, IDspBenefitPayment, IPayslipItem, IEntityWithDepartmentAssociations, IEntity {
        #region Primitive Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id {
            get {
                return _Id;
            }
            // Setters do nothing when the value is unchanged; otherwise they wrap the assignment
            // in ReportPropertyChanging and ReportPropertyChanged so the context's change tracker
            // records it. The other scalar setters follow the same pattern.
            set {
                if (_Id != value) {
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
        
        /// <summary>
        /// Nullable: an adjustment may have no payment, which is why the members below test Payment
        /// for null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> IllnessBenefitPaymentId {
            get {
                return _IllnessBenefitPaymentId;
            }
            set {
                if (_IllnessBenefitPaymentId != value) {
                    this.ReportPropertyChanging("IllnessBenefitPaymentId");
                    _IllnessBenefitPaymentId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IllnessBenefitPaymentId");
                }
            }
        }
        private Nullable<long> _IllnessBenefitPaymentId;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal BenefitAmount {
            get {
                return _BenefitAmount;
            }
            set {
                if (_BenefitAmount != value) {
                    this.ReportPropertyChanging("BenefitAmount");
                    _BenefitAmount = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("BenefitAmount");
                    // Called after ReportPropertyChanged, so the payslip recalculation it may
                    // trigger already sees the new amount.
                    this.OnBenefitAmountChanged();
                }
            }
        }
        private decimal _BenefitAmount;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int Order {
            get {
                return _Order;
            }
            set {
                if (_Order != value) {
                    this.ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Order");
                }
            }
        }
        private int _Order;
        
        /// <summary>
        /// Nullable; OnChanged skips recalculation when no payslip is linked.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> PayslipId {
            get {
                return _PayslipId;
            }
            set {
                if (_PayslipId != value) {
                    this.ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipId");
                }
            }
        }
        private Nullable<long> _PayslipId;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool WasBenefitKeptByEmployer {
            get {
                return _WasBenefitKeptByEmployer;
            }
            set {
                if (_WasBenefitKeptByEmployer != value) {
                    this.ReportPropertyChanging("WasBenefitKeptByEmployer");
                    _WasBenefitKeptByEmployer = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("WasBenefitKeptByEmployer");
                    // As with the amount, a change here can trigger a payslip recalculation once
                    // the new value is stored.
                    this.OnWasBenefitKeptByEmployerChanged();
                }
            }
        }
        private bool _WasBenefitKeptByEmployer;

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// Reads or sets the related payment through the relationship manager; the getter returns
        /// null when no payment is related.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "IllnessBenefitPaymentIllnessBenefitPaymentAdjustment", "IllnessBenefitPayment")]
        public IllnessBenefitPayment Payment {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<IllnessBenefitPayment>("BrightPayModel.IllnessBenefitPaymentIllnessBenefitPaymentAdjustment", "IllnessBenefitPayment").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<IllnessBenefitPayment>("BrightPayModel.IllnessBenefitPaymentIllnessBenefitPaymentAdjustment", "IllnessBenefitPayment").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<IllnessBenefitPayment> PaymentReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<IllnessBenefitPayment>("BrightPayModel.IllnessBenefitPaymentIllnessBenefitPaymentAdjustment", "IllnessBenefitPayment");
            }
            // A null assignment is ignored, so the current reference stays; a non-null one is
            // attached with InitializeRelatedReference.
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<IllnessBenefitPayment>("BrightPayModel.IllnessBenefitPaymentIllnessBenefitPaymentAdjustment", "IllnessBenefitPayment", value);
                }
            }
        }
        
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipIllnessBenefitPaymentAdjustment", "Payslip")]
        public Payslip Payslip {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipIllnessBenefitPaymentAdjustment", "Payslip").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipIllnessBenefitPaymentAdjustment", "Payslip").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipIllnessBenefitPaymentAdjustment", "Payslip");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipIllnessBenefitPaymentAdjustment", "Payslip", value);
                }
            }
        }
        #endregion

        #region IEntityWithDepartment Implementation
        
        public event EventHandler DepartmentsChanged;

        /// <summary>
        /// Departments come from the linked payment when there is one, else from the payslip; with
        /// neither linked, reading Payslip.DepartmentAssociations throws, so one of the two must be
        /// set.
        /// </summary>
        public IEnumerable<IDepartmentAssociation> IDepartmentAssociations {
            get {
                return Payment == null
                    ? Payslip.DepartmentAssociations.Cast<IDepartmentAssociation>()
                    : Payment.DepartmentAssociations.Cast<IDepartmentAssociation>();
            }
        }

        /// <summary>
        /// Returns a new empty array on each call: the adjustment keeps no department associations
        /// of its own, which is why IDepartmentAssociations borrows them.
        /// </summary>
        public IEnumerable<IDepartmentAssociation> DepartmentAssociations  {
            get { return new IDepartmentAssociation[] {}; }
        }

        #endregion // IEntityWithDepartment Implementation

        public bool IsBenefitKeptByEmployer {
            // Example: with a linked payment whose flag is true and WasBenefitKeptByEmployer
            // false, the result is true; the stored flag only counts when no payment is linked.
            get { return Payment == null ? WasBenefitKeptByEmployer : Payment.IsBenefitKeptByEmployer; }
        }

        public string BenefitDescription {
            // Null when no payment is linked; the adjustment stores no description itself.
            get { return Payment == null ? null : Payment.BenefitDescription; }
        }

        /// <summary>
        /// A detached entity is outside any context, so edits to it, for example before it is
        /// added, don't trigger payslip recalculation.
        /// </summary>
        void OnWasBenefitKeptByEmployerChanged() {
            if (EntityState == System.Data.Entity.EntityState.Detached) return;
            OnChanged();
        }
        
        void OnBenefitAmountChanged() {
            if (EntityState == System.Data.Entity.EntityState.Detached) return;
            OnChanged();
        }

        /// <summary>
        /// Asks the linked payslip to recalculate, passing false for both flags; does nothing when
        /// no payslip is linked.
        /// </summary>
        public void OnChanged() {
            if (Payslip != null) Payslip.Calculate(false, false);
        }

        /// <summary>
        /// True for Added, Modified, Deleted and Detached states alike; only Unchanged gives false.
        /// </summary>
        public bool IsChanged() {
            return EntityState != System.Data.Entity.EntityState.Unchanged;
        }

        /// <summary>
        /// Both methods below do nothing; the adjustment has no associations of its own to copy or
        /// delete.
        /// </summary>
        public void CopyPayslipDepartmentAssociations() { }

        public void DeleteDepartmentAssociations(Entities context) {
        }

        /// <summary>
        /// Explicit IEntity implementation returning the state kept by EntityObject.
        /// </summary>
        System.Data.Entity.EntityState IEntity.EntityState {
            get { return EntityState; }
        }
    }
}
