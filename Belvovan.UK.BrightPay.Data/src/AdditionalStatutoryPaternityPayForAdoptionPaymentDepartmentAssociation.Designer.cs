namespace Belvovan.UK.BrightPay.Data
{
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="AdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociation")]
    [global::System.Serializable()]
    public class AdditionalStatutoryPaternityPayForAdoptionPaymentDepartmentAssociation : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject, IDepartmentAssociation
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long AdditionalStatutoryPaternityPayForAdoptionPaymentId
        {
            get
            {
                return _AdditionalStatutoryPaternityPayForAdoptionPaymentId;
            }
            set
            {
                if (_AdditionalStatutoryPaternityPayForAdoptionPaymentId != value)
                {
                    this.ReportPropertyChanging("AdditionalStatutoryPaternityPayForAdoptionPaymentId");
                    _AdditionalStatutoryPaternityPayForAdoptionPaymentId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("AdditionalStatutoryPaternityPayForAdoptionPaymentId");
                }
            }
        }
        private long _AdditionalStatutoryPaternityPayForAdoptionPaymentId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long DepartmentId
        {
            get
            {
                return _DepartmentId;
            }
            set
            {
                if (_DepartmentId != value)
                {
                    this.ReportPropertyChanging("DepartmentId");
                    _DepartmentId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DepartmentId");
                }
            }
        }
        private long _DepartmentId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Weighting
        {
            get
            {
                return _Weighting;
            }
            set
            {
                if (_Weighting != value)
                {
                    this.ReportPropertyChanging("Weighting");
                    _Weighting = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Weighting");
                    OnWeightingChanged();
                }
            }
        }
        private decimal _Weighting;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AdditionalStatutoryPaternityPayForAdoptionPaymentAdditionalS" +
            "tatutoryPaternityPayForAdoptionPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayForAdoptionPayment")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        public AdditionalStatutoryPaternityPayForAdoptionPayment AdditionalStatutoryPaternityPayForAdoptionPayment
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdditionalStatutoryPaternityPayForAdoptionPayment>("BrightPayModel.AdditionalStatutoryPaternityPayForAdoptionPaymentAdditionalS" +
                        "tatutoryPaternityPayForAdoptionPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayForAdoptionPayment").Value;
            }
            set
            {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdditionalStatutoryPaternityPayForAdoptionPayment>("BrightPayModel.AdditionalStatutoryPaternityPayForAdoptionPaymentAdditionalS" +
                        "tatutoryPaternityPayForAdoptionPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayForAdoptionPayment").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<AdditionalStatutoryPaternityPayForAdoptionPayment> AdditionalStatutoryPaternityPayForAdoptionPaymentReference
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdditionalStatutoryPaternityPayForAdoptionPayment>("BrightPayModel.AdditionalStatutoryPaternityPayForAdoptionPaymentAdditionalS" +
                        "tatutoryPaternityPayForAdoptionPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayForAdoptionPayment");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AdditionalStatutoryPaternityPayForAdoptionPayment>("BrightPayModel.AdditionalStatutoryPaternityPayForAdoptionPaymentAdditionalS" +
                            "tatutoryPaternityPayForAdoptionPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayForAdoptionPayment", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentAdditionalStatutoryPaternityPayForAdoptionPaymentDepartmen" +
            "tAssociation", "Department")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Department Department
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentAdditionalStatutoryPaternityPayForAdoptionPaymentDepartmen" +
                        "tAssociation", "Department").Value;
            }
            set
            {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentAdditionalStatutoryPaternityPayForAdoptionPaymentDepartmen" +
                        "tAssociation", "Department").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<Department> DepartmentReference
        {
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentAdditionalStatutoryPaternityPayForAdoptionPaymentDepartmen" +
                        "tAssociation", "Department");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentAdditionalStatutoryPaternityPayForAdoptionPaymentDepartmen" +
                            "tAssociation", "Department", value);
                }
            }
        }

        #endregion
        #region IDepartmentAssociation Members

        /// <summary>
        /// Gets the entity.
        /// </summary>
        /// <value>The entity.</value>
        public IEntityWithDepartmentAssociations Entity
        {
            get
            {
                return AdditionalStatutoryPaternityPayForAdoptionPayment;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether other department associations aren't to be updated.
        /// </summary>
        /// <value><c>true</c> if updating; otherwise, <c>false</c>.</value>
        public bool IsUpdating
        {
            get;
            set;
        }

        /// <summary>
        /// Raises the weighting changed event.
        /// </summary>
        private void OnWeightingChanged()
        {
            if (IsUpdating || (EntityState == System.Data.Entity.EntityState.Detached) || (Entity == null)) return;
            IDepartmentAssociationExtensions.UpdateOtherWeightings(this, null);
        }

        #endregion
    }
}
