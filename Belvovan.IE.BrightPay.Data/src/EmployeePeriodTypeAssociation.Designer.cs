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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="EmployeePeriodTypeAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class EmployeePeriodTypeAssociation : EntityObject, IEntity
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
        public global::System.Int64 EmployeeId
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
        private global::System.Int64 _EmployeeId;
        partial void OnEmployeeIdChanging(global::System.Int64 value);
        partial void OnEmployeeIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 PeriodTypeId
        {
            get
            {
                return _PeriodTypeId;
            }
            set
            {
                if (_PeriodTypeId != value)
                {
                    OnPeriodTypeIdChanging(value);
                    ReportPropertyChanging("PeriodTypeId");
                    _PeriodTypeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodTypeId");
                    OnPeriodTypeIdChanged();
                }
            }
        }
        private global::System.Int64 _PeriodTypeId;
        partial void OnPeriodTypeIdChanging(global::System.Int64 value);
        partial void OnPeriodTypeIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
                    OnOrderChanging(value);
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                    OnOrderChanged();
                }
            }
        }
        private global::System.Int32 _Order;
        partial void OnOrderChanging(global::System.Int32 value);
        partial void OnOrderChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 FromNumber
        {
            get
            {
                return _FromNumber;
            }
            set
            {
                if (_FromNumber != value)
                {
                    OnFromNumberChanging(value);
                    ReportPropertyChanging("FromNumber");
                    _FromNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FromNumber");
                    OnFromNumberChanged();
                }
            }
        }
        private global::System.Int32 _FromNumber;
        partial void OnFromNumberChanging(global::System.Int32 value);
        partial void OnFromNumberChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 ToNumber
        {
            get
            {
                return _ToNumber;
            }
            set
            {
                if (_ToNumber != value)
                {
                    OnToNumberChanging(value);
                    ReportPropertyChanging("ToNumber");
                    _ToNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ToNumber");
                    OnToNumberChanged();
                }
            }
        }
        private global::System.Int32 _ToNumber;
        partial void OnToNumberChanging(global::System.Int32 value);
        partial void OnToNumberChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeEmployeePeriodTypeAssociation", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeEmployeePeriodTypeAssociation", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeEmployeePeriodTypeAssociation", "Employee").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeEmployeePeriodTypeAssociation", "Employee");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeEmployeePeriodTypeAssociation", "Employee", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodTypeEmployeePeriodTypeAssociation", "PeriodType")]
        public PeriodType PeriodType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PeriodType>("BrightPayModel.PeriodTypeEmployeePeriodTypeAssociation", "PeriodType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PeriodType>("BrightPayModel.PeriodTypeEmployeePeriodTypeAssociation", "PeriodType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PeriodType> PeriodTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PeriodType>("BrightPayModel.PeriodTypeEmployeePeriodTypeAssociation", "PeriodType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PeriodType>("BrightPayModel.PeriodTypeEmployeePeriodTypeAssociation", "PeriodType", value);
                }
            }
        }

        #endregion
    }
}
