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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="DailyRate")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class DailyRate : EntityObject, IRate, IEntity, IEntityWithGuid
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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> ImportedId
        {
            get
            {
                return _ImportedId;
            }
            set
            {
                if (_ImportedId != value)
                {
                    OnImportedIdChanging(value);
                    ReportPropertyChanging("ImportedId");
                    _ImportedId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ImportedId");
                    OnImportedIdChanged();
                }
            }
        }
        private Nullable<global::System.Int64> _ImportedId;
        partial void OnImportedIdChanging(Nullable<global::System.Int64> value);
        partial void OnImportedIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Code
        {
            get
            {
                return _Code;
            }
            set
            {
                if (_Code != value)
                {
                    OnCodeChanging(value);
                    ReportPropertyChanging("Code");
                    _Code = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Code");
                    OnCodeChanged();
                }
            }
        }
        private global::System.String _Code;
        partial void OnCodeChanging(global::System.String value);
        partial void OnCodeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsPayeDeducted
        {
            get
            {
                return _IsPayeDeducted;
            }
            set
            {
                if (_IsPayeDeducted != value)
                {
                    OnIsPayeDeductedChanging(value);
                    ReportPropertyChanging("IsPayeDeducted");
                    _IsPayeDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPayeDeducted");
                    OnIsPayeDeductedChanged();
                }
            }
        }
        private global::System.Boolean _IsPayeDeducted;
        partial void OnIsPayeDeductedChanging(global::System.Boolean value);
        partial void OnIsPayeDeductedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsEmployeePrsiDeducted
        {
            get
            {
                return _IsEmployeePrsiDeducted;
            }
            set
            {
                if (_IsEmployeePrsiDeducted != value)
                {
                    OnIsEmployeePrsiDeductedChanging(value);
                    ReportPropertyChanging("IsEmployeePrsiDeducted");
                    _IsEmployeePrsiDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployeePrsiDeducted");
                    OnIsEmployeePrsiDeductedChanged();
                }
            }
        }
        private global::System.Boolean _IsEmployeePrsiDeducted;
        partial void OnIsEmployeePrsiDeductedChanging(global::System.Boolean value);
        partial void OnIsEmployeePrsiDeductedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsEmployerPrsiDeducted
        {
            get
            {
                return _IsEmployerPrsiDeducted;
            }
            set
            {
                if (_IsEmployerPrsiDeducted != value)
                {
                    OnIsEmployerPrsiDeductedChanging(value);
                    ReportPropertyChanging("IsEmployerPrsiDeducted");
                    _IsEmployerPrsiDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployerPrsiDeducted");
                    OnIsEmployerPrsiDeductedChanged();
                }
            }
        }
        private global::System.Boolean _IsEmployerPrsiDeducted;
        partial void OnIsEmployerPrsiDeductedChanging(global::System.Boolean value);
        partial void OnIsEmployerPrsiDeductedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUscDeducted
        {
            get
            {
                return _IsUscDeducted;
            }
            set
            {
                if (_IsUscDeducted != value)
                {
                    OnIsUscDeductedChanging(value);
                    ReportPropertyChanging("IsUscDeducted");
                    _IsUscDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUscDeducted");
                    OnIsUscDeductedChanged();
                }
            }
        }
        private global::System.Boolean _IsUscDeducted;
        partial void OnIsUscDeductedChanging(global::System.Boolean value);
        partial void OnIsUscDeductedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsAscDeducted
        {
            get
            {
                return _IsAscDeducted;
            }
            set
            {
                if (_IsAscDeducted != value)
                {
                    OnIsAscDeductedChanging(value);
                    ReportPropertyChanging("IsAscDeducted");
                    _IsAscDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAscDeducted");
                    OnIsAscDeductedChanged();
                }
            }
        }
        private global::System.Boolean _IsAscDeducted;
        partial void OnIsAscDeductedChanging(global::System.Boolean value);
        partial void OnIsAscDeductedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsPensionDeducted
        {
            get
            {
                return _IsPensionDeducted;
            }
            set
            {
                if (_IsPensionDeducted != value)
                {
                    OnIsPensionDeductedChanging(value);
                    ReportPropertyChanging("IsPensionDeducted");
                    _IsPensionDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPensionDeducted");
                    OnIsPensionDeductedChanged();
                }
            }
        }
        private global::System.Boolean _IsPensionDeducted;
        partial void OnIsPensionDeductedChanging(global::System.Boolean value);
        partial void OnIsPensionDeductedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> EmployeeId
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
        private Nullable<global::System.Int64> _EmployeeId;
        partial void OnEmployeeIdChanging(Nullable<global::System.Int64> value);
        partial void OnEmployeeIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Guid
        {
            get
            {
                return _Guid;
            }
            set
            {
                if (_Guid != value)
                {
                    OnGuidChanging(value);
                    ReportPropertyChanging("Guid");
                    _Guid = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Guid");
                    OnGuidChanged();
                }
            }
        }
        private global::System.String _Guid;
        partial void OnGuidChanging(global::System.String value);
        partial void OnGuidChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    OnDescriptionChanging(value);
                    ReportPropertyChanging("Description");
                    _Description = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Description");
                    OnDescriptionChanged();
                }
            }
        }
        private global::System.String _Description;
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal Rate
        {
            get
            {
                return _Rate;
            }
            set
            {
                if (_Rate != value)
                {
                    OnRateChanging(value);
                    ReportPropertyChanging("Rate");
                    _Rate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Rate");
                    OnRateChanged();
                }
            }
        }
        private global::System.Decimal _Rate;
        partial void OnRateChanging(global::System.Decimal value);
        partial void OnRateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsOvertime
        {
            get
            {
                return _IsOvertime;
            }
            set
            {
                if (_IsOvertime != value)
                {
                    OnIsOvertimeChanging(value);
                    ReportPropertyChanging("IsOvertime");
                    _IsOvertime = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsOvertime");
                    OnIsOvertimeChanged();
                }
            }
        }
        private global::System.Boolean _IsOvertime;
        partial void OnIsOvertimeChanging(global::System.Boolean value);
        partial void OnIsOvertimeChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeDailyRate", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeDailyRate", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeDailyRate", "Employee").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeDailyRate", "Employee");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeDailyRate", "Employee", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DailyRateDailyPayment", "DailyPayment")]
        public EntityCollection<DailyPayment> DailyPayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DailyPayment>("BrightPayModel.DailyRateDailyPayment", "DailyPayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DailyPayment>("BrightPayModel.DailyRateDailyPayment", "DailyPayment", value);
                }
            }
        }

        #endregion
    }
}
