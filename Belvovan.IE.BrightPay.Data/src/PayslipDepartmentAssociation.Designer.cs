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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PayslipDepartmentAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PayslipDepartmentAssociation : EntityObject, IPayslipOrEmployeeDepartmentAssociation, IEntity
    {
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Id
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
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
                    OnPayslipIdChanging(value);
                    ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                    OnPayslipIdChanged();
                }
            }
        }
        private global::System.Int64 _PayslipId;
        partial void OnPayslipIdChanging(global::System.Int64 value);
        partial void OnPayslipIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsPrimary
        {
            get
            {
                return _IsPrimary;
            }
            set
            {
                if (_IsPrimary != value)
                {
                    OnIsPrimaryChanging(value);
                    ReportPropertyChanging("IsPrimary");
                    _IsPrimary = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPrimary");
                    OnIsPrimaryChanged();
                }
            }
        }
        private global::System.Boolean _IsPrimary;
        partial void OnIsPrimaryChanging(global::System.Boolean value);
        partial void OnIsPrimaryChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPayslipDepartmentAssociations", "Payslips")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPayslipDepartmentAssociations", "Payslips").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPayslipDepartmentAssociations", "Payslips").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPayslipDepartmentAssociations", "Payslips");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipPayslipDepartmentAssociations", "Payslips", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentPayslipDepartmentAssociations", "Departments")]
        public Department Department
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentPayslipDepartmentAssociations", "Departments").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentPayslipDepartmentAssociations", "Departments").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentPayslipDepartmentAssociations", "Departments");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentPayslipDepartmentAssociations", "Departments", value);
                }
            }
        }

        #endregion
    }
}
