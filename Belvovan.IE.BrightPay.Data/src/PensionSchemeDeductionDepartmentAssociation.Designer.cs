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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PensionSchemeDeductionDepartmentAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PensionSchemeDeductionDepartmentAssociation : EntityObject, IDepartmentAssociation
    {
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PensionSchemeDeductionId
        {
            get
            {
                return _PensionSchemeDeductionId;
            }
            set
            {
                if (_PensionSchemeDeductionId != value)
                {
                    OnPensionSchemeDeductionIdChanging(value);
                    ReportPropertyChanging("PensionSchemeDeductionId");
                    _PensionSchemeDeductionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PensionSchemeDeductionId");
                    OnPensionSchemeDeductionIdChanged();
                }
            }
        }
        private global::System.Int64 _PensionSchemeDeductionId;
        partial void OnPensionSchemeDeductionIdChanging(global::System.Int64 value);
        partial void OnPensionSchemeDeductionIdChanged();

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
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PensionSchemeDeductionPensionSchemeDeductionDepartmentAssociation", "PensionSchemeDeduction")]
        public PensionSchemeDeduction PensionSchemeDeduction
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PensionSchemeDeduction>("BrightPayModel.PensionSchemeDeductionPensionSchemeDeductionDepartmentAssociation", "PensionSchemeDeduction").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PensionSchemeDeduction>("BrightPayModel.PensionSchemeDeductionPensionSchemeDeductionDepartmentAssociation", "PensionSchemeDeduction").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PensionSchemeDeduction> PensionSchemeDeductionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PensionSchemeDeduction>("BrightPayModel.PensionSchemeDeductionPensionSchemeDeductionDepartmentAssociation", "PensionSchemeDeduction");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PensionSchemeDeduction>("BrightPayModel.PensionSchemeDeductionPensionSchemeDeductionDepartmentAssociation", "PensionSchemeDeduction", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentPensionSchemeDeductionDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentPensionSchemeDeductionDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentPensionSchemeDeductionDepartmentAssociation", "Department").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentPensionSchemeDeductionDepartmentAssociation", "Department");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentPensionSchemeDeductionDepartmentAssociation", "Department", value);
                }
            }
        }

        #endregion
    }
}
