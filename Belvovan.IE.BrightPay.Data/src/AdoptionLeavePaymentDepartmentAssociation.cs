/*
 * Links one adoption leave benefit payment to one department with a weighting, as an Entity
 * Framework entity keyed on both ids. Its scalar setters follow the same pattern as the payment's:
 * nothing happens for an equal value; otherwise the changing hook runs, the tracker is notified,
 * the value is stored and the changed hook runs. The Weighting changed hook is implemented here.
 * Through the Entity property and the IsUpdating flag, it calls UpdateOtherWeightings only for
 * associations that are tracked, attached to a payment and not marked as updating.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Belvovan.Utilities;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="AdoptionLeavePaymentDepartmentAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class AdoptionLeavePaymentDepartmentAssociation : EntityObject, IDepartmentAssociation
    {
        #region Primitive Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 AdoptionLeavePaymentId
        {
            // Together with DepartmentId this forms the key, so a context holds at most one
            // association per payment and department pair.
            get
            {
                return _AdoptionLeavePaymentId;
            }
            set
            {
                if (_AdoptionLeavePaymentId != value)
                {
                    OnAdoptionLeavePaymentIdChanging(value);
                    ReportPropertyChanging("AdoptionLeavePaymentId");
                    _AdoptionLeavePaymentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdoptionLeavePaymentId");
                    OnAdoptionLeavePaymentIdChanged();
                }
            }
        }
        private global::System.Int64 _AdoptionLeavePaymentId;
        partial void OnAdoptionLeavePaymentIdChanging(global::System.Int64 value);
        partial void OnAdoptionLeavePaymentIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 DepartmentId
        {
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
        private global::System.Int64 _DepartmentId;
        partial void OnDepartmentIdChanging(global::System.Int64 value);
        partial void OnDepartmentIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal Weighting
        {
            get
            {
                return _Weighting;
            }
            set
            {
                // An equal value returns early, so reassigning the same weighting never reaches
                // OnWeightingChanged and never reweights the others.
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
        private global::System.Decimal _Weighting;
        partial void OnWeightingChanging(global::System.Decimal value);
        partial void OnWeightingChanged();

        /// <summary>
        /// After an update, the other department weightings are updated
        /// </summary>
        partial void OnWeightingChanged()
        {
            // Returns early when a caller has set IsUpdating, when the association is not tracked
            // by a context, or when it has no payment. The untracked case covers an object
            // initializer that sets Weighting before the association is added to a payment's
            // collection.
            if (IsUpdating || EntityState == EntityState.Detached || Entity == null) return;
            this.UpdateOtherWeightings();
        }
        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AdoptionLeavePaymentAdoptionLeavePaymentDepartmentAssociation", "AdoptionLeavePayment")]
        public AdoptionLeavePayment AdoptionLeavePayment
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdoptionLeavePayment>("BrightPayModel.AdoptionLeavePaymentAdoptionLeavePaymentDepartmentAssociation", "AdoptionLeavePayment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdoptionLeavePayment>("BrightPayModel.AdoptionLeavePaymentAdoptionLeavePaymentDepartmentAssociation", "AdoptionLeavePayment").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<AdoptionLeavePayment> AdoptionLeavePaymentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdoptionLeavePayment>("BrightPayModel.AdoptionLeavePaymentAdoptionLeavePaymentDepartmentAssociation", "AdoptionLeavePayment");
            }
            set
            {
                // A null assignment is ignored, so the existing relationship end is kept.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AdoptionLeavePayment>("BrightPayModel.AdoptionLeavePaymentAdoptionLeavePaymentDepartmentAssociation", "AdoptionLeavePayment", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentAdoptionLeavePaymentDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentAdoptionLeavePaymentDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentAdoptionLeavePaymentDepartmentAssociation", "Department").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Department> DepartmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentAdoptionLeavePaymentDepartmentAssociation", "Department");
            }
            set
            {
                // A null assignment is ignored, so the existing department reference is kept.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentAdoptionLeavePaymentDepartmentAssociation", "Department", value);
                }
            }
        }
        
        #endregion

        /// <summary>
        /// Null until the association is tied to a payment, which makes OnWeightingChanged return
        /// early.
        /// </summary>
        public IEntityWithDepartmentAssociations Entity { get { return AdoptionLeavePayment; } }

        /// <summary>
        /// False by default. While a caller keeps it true, weighting changes on this association
        /// skip the call to UpdateOtherWeightings.
        /// </summary>
        public bool IsUpdating { get; set; }
    }
}
