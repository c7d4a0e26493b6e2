/*
 * Records what share of a paternity leave payment is charged to one department, as an Entity
 * Framework entity keyed by the pair of payment id and department id. Weighting holds the share,
 * and the Department and PaternityLeavePayment navigation properties link the two ends through the
 * RelationshipManager. When Weighting changes on an attached association that has a parent payment
 * and IsUpdating is false, the change is handed to UpdateOtherWeightings on the
 * IDepartmentAssociation interface. Setting IsUpdating lets a caller change weightings without
 * that call being made.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PaternityLeavePaymentDepartmentAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PaternityLeavePaymentDepartmentAssociation : EntityObject, IDepartmentAssociation
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long PaternityLeavePaymentId
        {
            // One half of the composite key together with DepartmentId, so a payment has at most
            // one association per department.
            get
            {
                return _PaternityLeavePaymentId;
            }
            set
            {
                // An equal value is ignored, so no change notification fires and the key is not
                // reported as modified.
                if (_PaternityLeavePaymentId != value)
                {
                    OnPaternityLeavePaymentIdChanging(value);
                    ReportPropertyChanging("PaternityLeavePaymentId");
                    _PaternityLeavePaymentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PaternityLeavePaymentId");
                    OnPaternityLeavePaymentIdChanged();
                }
            }
        }
        private long _PaternityLeavePaymentId;
        partial void OnPaternityLeavePaymentIdChanging(long value);
        partial void OnPaternityLeavePaymentIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long DepartmentId
        {
            // The other half of the key; CopyPayslipDepartmentAssociations on the payment sets the
            // Department navigation property rather than this id.
            get
            {
                return _DepartmentId;
            }
            set
            {
                if (_DepartmentId != value)
                {
                    OnDepartmentIdChanging(value);
                    ReportPropertyChanging("DepartmentId");
                    _DepartmentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DepartmentId");
                    OnDepartmentIdChanged();
                }
            }
        }
        private long _DepartmentId;
        partial void OnDepartmentIdChanging(long value);
        partial void OnDepartmentIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal Weighting
        {
            // The department's share; CopyPayslipDepartmentAssociations copies it from the
            // payslip's association for the same department.
            get
            {
                return _Weighting;
            }
            set
            {
                // OnWeightingChanged at the end of this block runs only when the value really
                // differs, so assigning the same weighting again never reaches
                // UpdateOtherWeightings.
                if (_Weighting != value)
                {
                    OnWeightingChanging(value);
                    ReportPropertyChanging("Weighting");
                    _Weighting = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Weighting");
                    OnWeightingChanged();
                }
            }
        }
        private decimal _Weighting;
        partial void OnWeightingChanging(decimal value);
        partial void OnWeightingChanged();

        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentPaternityLeavePaymentDepartmentAssociation", "Department")]
        public Belvovan.IE.BrightPay.Data.Department Department
        {
            get
            {
                // Null until a department is linked or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.Department>("BrightPayModel.DepartmentPaternityLeavePaymentDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.Department>("BrightPayModel.DepartmentPaternityLeavePaymentDepartmentAssociation", "Department").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Belvovan.IE.BrightPay.Data.Department> DepartmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.Department>("BrightPayModel.DepartmentPaternityLeavePaymentDepartmentAssociation", "Department");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Belvovan.IE.BrightPay.Data.Department>("BrightPayModel.DepartmentPaternityLeavePaymentDepartmentAssociation", "Department", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PaternityLeavePaymentPaternityLeavePaymentDepartmentAssociation", "PaternityLeavePayment")]
        public Belvovan.IE.BrightPay.Data.PaternityLeavePayment PaternityLeavePayment
        {
            get
            {
                // The owning payment; adding this association to the payment's
                // DepartmentAssociations collection fills it in, and Entity returns it.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.PaternityLeavePayment>("BrightPayModel.PaternityLeavePaymentPaternityLeavePaymentDepartmentAssociation", "PaternityLeavePayment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.PaternityLeavePayment>("BrightPayModel.PaternityLeavePaymentPaternityLeavePaymentDepartmentAssociation", "PaternityLeavePayment").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Belvovan.IE.BrightPay.Data.PaternityLeavePayment> PaternityLeavePaymentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.PaternityLeavePayment>("BrightPayModel.PaternityLeavePaymentPaternityLeavePaymentDepartmentAssociation", "PaternityLeavePayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Belvovan.IE.BrightPay.Data.PaternityLeavePayment>("BrightPayModel.PaternityLeavePaymentPaternityLeavePaymentDepartmentAssociation", "PaternityLeavePayment", value);
                }
            }
        }

        #endregion
        #region IDepartmentAssociation Members

        /// <summary>
        /// Gets whether this instance is currently being updated.
        /// </summary>
        public bool IsUpdating { get; set; }

        /// <summary>
        /// Gets the entity that has this department association.
        /// </summary>
        public IEntityWithDepartmentAssociations Entity
        {
            // Null while the association is not linked to a payment, which OnWeightingChanged
            // treats as a reason to stop.
            get { return this.PaternityLeavePayment; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Supplies the body for the partial hook called from the Weighting setter, so it runs
        /// after the new value is stored and reported.
        /// </summary>
        partial void OnWeightingChanged()
        {
            // There are three early exits: a caller has set IsUpdating; the object is not attached
            // to a context, as with a new association whose Weighting is set in an object
            // initializer; or no payment owns it yet.
            if (this.IsUpdating || EntityState == EntityState.Detached || this.Entity == null)
                return;

            (this as IDepartmentAssociation).UpdateOtherWeightings();
        }

        #endregion
    }
}
