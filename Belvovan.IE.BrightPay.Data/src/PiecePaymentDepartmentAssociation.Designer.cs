namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PiecePaymentDepartmentAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PiecePaymentDepartmentAssociation : EntityObject, IDepartmentAssociation
    {
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PiecePaymentId
        {
            get
            {
                return _PiecePaymentId;
            }
            set
            {
                if (_PiecePaymentId != value)
                {
                    OnPiecePaymentIdChanging(value);
                    ReportPropertyChanging("PiecePaymentId");
                    _PiecePaymentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PiecePaymentId");
                    OnPiecePaymentIdChanged();
                }
            }
        }
        private global::System.Int64 _PiecePaymentId;
        partial void OnPiecePaymentIdChanging(global::System.Int64 value);
        partial void OnPiecePaymentIdChanged();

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

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PiecePaymentPiecePaymentDepartmentAssociation", "PiecePayment")]
        public PiecePayment PiecePayment
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PiecePayment>("BrightPayModel.PiecePaymentPiecePaymentDepartmentAssociation", "PiecePayment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PiecePayment>("BrightPayModel.PiecePaymentPiecePaymentDepartmentAssociation", "PiecePayment").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PiecePayment> PiecePaymentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PiecePayment>("BrightPayModel.PiecePaymentPiecePaymentDepartmentAssociation", "PiecePayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PiecePayment>("BrightPayModel.PiecePaymentPiecePaymentDepartmentAssociation", "PiecePayment", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentPiecePaymentDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentPiecePaymentDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentPiecePaymentDepartmentAssociation", "Department").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentPiecePaymentDepartmentAssociation", "Department");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentPiecePaymentDepartmentAssociation", "Department", value);
                }
            }
        }

        #endregion
    }
}
