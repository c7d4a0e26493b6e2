namespace Belvovan.UK.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;


    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PayslipReportColumn")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class PayslipReportColumn : EntityObject, Belvovan.UK.BrightPay.Data.Reporting.IReportColumn, IEntity
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long Category
        {
            get
            {
                return _Category;
            }
            set
            {
                if (_Category != value)
                {
                    this.ReportPropertyChanging("Category");
                    _Category = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Category");
                }
            }
        }
        private long _Category;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long DataTypeId
        {
            get
            {
                return _DataTypeId;
            }
            set
            {
                if (_DataTypeId != value)
                {
                    this.ReportPropertyChanging("DataTypeId");
                    _DataTypeId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DataTypeId");
                }
            }
        }
        private long _DataTypeId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Expression
        {
            get
            {
                return _Expression;
            }
            set
            {
                if (_Expression != value)
                {
                    this.ReportPropertyChanging("Expression");
                    _Expression = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Expression");
                }
            }
        }
        private global::System.String _Expression;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    this.ReportPropertyChanging("Name");
                    _Name = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Name");
                }
            }
        }
        private global::System.String _Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String FriendlyName
        {
            get
            {
                return _FriendlyName;
            }
            set
            {
                if (_FriendlyName != value)
                {
                    this.ReportPropertyChanging("FriendlyName");
                    _FriendlyName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("FriendlyName");
                }
            }
        }
        private global::System.String _FriendlyName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsIncludedByDefault
        {
            get
            {
                return _IsIncludedByDefault;
            }
            set
            {
                if (_IsIncludedByDefault != value)
                {
                    this.ReportPropertyChanging("IsIncludedByDefault");
                    _IsIncludedByDefault = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsIncludedByDefault");
                }
            }
        }
        private global::System.Boolean _IsIncludedByDefault;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double DefaultWidth
        {
            get
            {
                return _DefaultWidth;
            }
            set
            {
                if (_DefaultWidth != value)
                {
                    this.ReportPropertyChanging("DefaultWidth");
                    _DefaultWidth = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DefaultWidth");
                }
            }
        }
        private global::System.Double _DefaultWidth;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> DefaultResultsOrderPriority
        {
            get
            {
                return _DefaultResultsOrderPriority;
            }
            set
            {
                if (_DefaultResultsOrderPriority != value)
                {
                    this.ReportPropertyChanging("DefaultResultsOrderPriority");
                    _DefaultResultsOrderPriority = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DefaultResultsOrderPriority");
                }
            }
        }
        private Nullable<global::System.Int32> _DefaultResultsOrderPriority;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsReverseResultsOrderByDefault
        {
            get
            {
                return _IsReverseResultsOrderByDefault;
            }
            set
            {
                if (_IsReverseResultsOrderByDefault != value)
                {
                    this.ReportPropertyChanging("IsReverseResultsOrderByDefault");
                    _IsReverseResultsOrderByDefault = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsReverseResultsOrderByDefault");
                }
            }
        }
        private global::System.Boolean _IsReverseResultsOrderByDefault;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsAggregateGroup
        {
            get
            {
                return _IsAggregateGroup;
            }
            set
            {
                if (_IsAggregateGroup != value)
                {
                    this.ReportPropertyChanging("IsAggregateGroup");
                    _IsAggregateGroup = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsAggregateGroup");
                }
            }
        }
        private global::System.Boolean _IsAggregateGroup;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsDepartmental
        {
            get
            {
                return _IsDepartmental;
            }
            set
            {
                if (_IsDepartmental != value)
                {
                    this.ReportPropertyChanging("IsDepartmental");
                    _IsDepartmental = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsDepartmental");
                }
            }
        }
        private global::System.Boolean _IsDepartmental;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DataTypePayslipReportColumn", "DataType")]
        public DataType DataType
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DataType>("BrightPayModel.DataTypePayslipReportColumn", "DataType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DataType>("BrightPayModel.DataTypePayslipReportColumn", "DataType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DataType> DataTypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DataType>("BrightPayModel.DataTypePayslipReportColumn", "DataType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DataType>("BrightPayModel.DataTypePayslipReportColumn", "DataType", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumnAssociation")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public EntityCollection<PayslipReportColumnAssociation> ReportColumnAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PayslipReportColumnAssociation>("BrightPayModel.PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumnAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PayslipReportColumnAssociation>("BrightPayModel.PayslipReportColumnPayslipReportColumnAssociation", "PayslipReportColumnAssociation", value);
                }
            }
        }

        #endregion

        #region Non-Entity Properties

        public bool IsNumberString
        {
            get { return String.CompareOrdinal(Name, "WorksNumber") == 0; }
        }

        System.Data.Entity.EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }

        #endregion

    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PayslipReportEmployeeAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class PayslipReportEmployeeAssociation : EntityObject, IEntity
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long PayslipReportId
        {
            get
            {
                return _PayslipReportId;
            }
            set
            {
                if (_PayslipReportId != value)
                {
                    this.ReportPropertyChanging("PayslipReportId");
                    _PayslipReportId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("PayslipReportId");
                }
            }
        }
        private long _PayslipReportId;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long EmployeeId
        {
            get
            {
                return _EmployeeId;
            }
            set
            {
                if (_EmployeeId != value)
                {
                    this.ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeId");
                }
            }
        }
        private long _EmployeeId;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeePayslipReportEmployeeAssociation", "Employee")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeePayslipReportEmployeeAssociation", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeePayslipReportEmployeeAssociation", "Employee").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [BrowsableAttribute(false)]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeePayslipReportEmployeeAssociation", "Employee");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeePayslipReportEmployeeAssociation", "Employee", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipReportPayslipReportEmployeeAssociation", "PayslipReport")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public PayslipReport Report
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PayslipReport>("BrightPayModel.PayslipReportPayslipReportEmployeeAssociation", "PayslipReport").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PayslipReport>("BrightPayModel.PayslipReportPayslipReportEmployeeAssociation", "PayslipReport").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PayslipReport> ReportReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PayslipReport>("BrightPayModel.PayslipReportPayslipReportEmployeeAssociation", "PayslipReport");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PayslipReport>("BrightPayModel.PayslipReportPayslipReportEmployeeAssociation", "PayslipReport", value);
                }
            }
        }

        #endregion

        System.Data.Entity.EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }

    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PhoneNumberType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class PhoneNumberType : EntityObject, IEntity
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    this.ReportPropertyChanging("Name");
                    _Name = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Name");
                }
            }
        }
        private global::System.String _Name;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PhoneNumberTypesPhoneNumbers", "PhoneNumbers")]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        public EntityCollection<PhoneNumber> PhoneNumbers
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PhoneNumber>("BrightPayModel.PhoneNumberTypesPhoneNumbers", "PhoneNumbers");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PhoneNumber>("BrightPayModel.PhoneNumberTypesPhoneNumbers", "PhoneNumbers", value);
                }
            }
        }

        #endregion

        System.Data.Entity.EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }

    }

    #endregion

}
