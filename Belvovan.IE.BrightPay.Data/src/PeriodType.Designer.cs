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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PeriodType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PeriodType : EntityObject, IPeriodType, IEntity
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
                    OnNameChanging(value);
                    ReportPropertyChanging("Name");
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                    OnNameChanged();
                }
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ShortName
        {
            get
            {
                return _ShortName;
            }
            set
            {
                if (_ShortName != value)
                {
                    OnShortNameChanging(value);
                    ReportPropertyChanging("ShortName");
                    _ShortName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("ShortName");
                    OnShortNameChanged();
                }
            }
        }
        private global::System.String _ShortName;
        partial void OnShortNameChanging(global::System.String value);
        partial void OnShortNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public PeriodTypeBasis PeriodTypeBasis
        {
            get
            {
                return _PeriodTypeBasis;
            }
            set
            {
                if (_PeriodTypeBasis != value)
                {
                    OnPeriodTypeBasisChanging(value);
                    ReportPropertyChanging("PeriodTypeBasis");
                    _PeriodTypeBasis = (PeriodTypeBasis)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("PeriodTypeBasis");
                    OnPeriodTypeBasisChanged();
                }
            }
        }
        private PeriodTypeBasis _PeriodTypeBasis;
        partial void OnPeriodTypeBasisChanging(PeriodTypeBasis value);
        partial void OnPeriodTypeBasisChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Length
        {
            get
            {
                return _Length;
            }
            set
            {
                if (_Length != value)
                {
                    OnLengthChanging(value);
                    ReportPropertyChanging("Length");
                    _Length = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Length");
                    OnLengthChanged();
                }
            }
        }
        private global::System.Int32 _Length;
        partial void OnLengthChanging(global::System.Int32 value);
        partial void OnLengthChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<MonthlyPeriodEndDateRule> FirstMonthlyPeriodEndDateRule
        {
            get
            {
                return _FirstMonthlyPeriodEndDateRule;
            }
            set
            {
                if (_FirstMonthlyPeriodEndDateRule != value)
                {
                    OnFirstMonthlyPeriodEndDateRuleChanging(value);
                    ReportPropertyChanging("FirstMonthlyPeriodEndDateRule");
                    _FirstMonthlyPeriodEndDateRule = (Nullable<MonthlyPeriodEndDateRule>)StructuralObject.SetValidValue((Nullable<int>)value);
                    ReportPropertyChanged("FirstMonthlyPeriodEndDateRule");
                    OnFirstMonthlyPeriodEndDateRuleChanged();
                }
            }
        }
        private Nullable<MonthlyPeriodEndDateRule> _FirstMonthlyPeriodEndDateRule;
        partial void OnFirstMonthlyPeriodEndDateRuleChanging(Nullable<MonthlyPeriodEndDateRule> value);
        partial void OnFirstMonthlyPeriodEndDateRuleChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 LengthInDays
        {
            get
            {
                return _LengthInDays;
            }
            set
            {
                if (_LengthInDays != value)
                {
                    OnLengthInDaysChanging(value);
                    ReportPropertyChanging("LengthInDays");
                    _LengthInDays = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LengthInDays");
                    OnLengthInDaysChanged();
                }
            }
        }
        private global::System.Int32 _LengthInDays;
        partial void OnLengthInDaysChanging(global::System.Int32 value);
        partial void OnLengthInDaysChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> FirstWeeklyPeriodEndDate
        {
            get
            {
                return _FirstWeeklyPeriodEndDate;
            }
            set
            {
                if (_FirstWeeklyPeriodEndDate != value)
                {
                    OnFirstWeeklyPeriodEndDateChanging(value);
                    ReportPropertyChanging("FirstWeeklyPeriodEndDate");
                    _FirstWeeklyPeriodEndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FirstWeeklyPeriodEndDate");
                    OnFirstWeeklyPeriodEndDateChanged();
                }
            }
        }
        private Nullable<global::System.DateTime> _FirstWeeklyPeriodEndDate;
        partial void OnFirstWeeklyPeriodEndDateChanging(Nullable<global::System.DateTime> value);
        partial void OnFirstWeeklyPeriodEndDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> FirstMonthlyPeriodEndDateMonth
        {
            get
            {
                return _FirstMonthlyPeriodEndDateMonth;
            }
            set
            {
                if (_FirstMonthlyPeriodEndDateMonth != value)
                {
                    OnFirstMonthlyPeriodEndDateMonthChanging(value);
                    ReportPropertyChanging("FirstMonthlyPeriodEndDateMonth");
                    _FirstMonthlyPeriodEndDateMonth = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FirstMonthlyPeriodEndDateMonth");
                    OnFirstMonthlyPeriodEndDateMonthChanged();
                }
            }
        }
        private Nullable<global::System.Int32> _FirstMonthlyPeriodEndDateMonth;
        partial void OnFirstMonthlyPeriodEndDateMonthChanging(Nullable<global::System.Int32> value);
        partial void OnFirstMonthlyPeriodEndDateMonthChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> FirstMonthlyPeriodEndDateYear
        {
            get
            {
                return _FirstMonthlyPeriodEndDateYear;
            }
            set
            {
                if (_FirstMonthlyPeriodEndDateYear != value)
                {
                    OnFirstMonthlyPeriodEndDateYearChanging(value);
                    ReportPropertyChanging("FirstMonthlyPeriodEndDateYear");
                    _FirstMonthlyPeriodEndDateYear = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FirstMonthlyPeriodEndDateYear");
                    OnFirstMonthlyPeriodEndDateYearChanged();
                }
            }
        }
        private Nullable<global::System.Int32> _FirstMonthlyPeriodEndDateYear;
        partial void OnFirstMonthlyPeriodEndDateYearChanging(Nullable<global::System.Int32> value);
        partial void OnFirstMonthlyPeriodEndDateYearChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public PayDateOffsetRule PayDateOffsetRule
        {
            get
            {
                return _PayDateOffsetRule;
            }
            set
            {
                if (_PayDateOffsetRule != value)
                {
                    OnPayDateOffsetRuleChanging(value);
                    ReportPropertyChanging("PayDateOffsetRule");
                    _PayDateOffsetRule = (PayDateOffsetRule)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("PayDateOffsetRule");
                    OnPayDateOffsetRuleChanged();
                }
            }
        }
        private PayDateOffsetRule _PayDateOffsetRule;
        partial void OnPayDateOffsetRuleChanging(PayDateOffsetRule value);
        partial void OnPayDateOffsetRuleChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 PayDateOffsetNumber
        {
            get
            {
                return _PayDateOffsetNumber;
            }
            set
            {
                if (_PayDateOffsetNumber != value)
                {
                    OnPayDateOffsetNumberChanging(value);
                    ReportPropertyChanging("PayDateOffsetNumber");
                    _PayDateOffsetNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayDateOffsetNumber");
                    OnPayDateOffsetNumberChanged();
                }
            }
        }
        private global::System.Int32 _PayDateOffsetNumber;
        partial void OnPayDateOffsetNumberChanging(global::System.Int32 value);
        partial void OnPayDateOffsetNumberChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodTypePeriod", "Period")]
        public EntityCollection<Period> Periods
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Period>("BrightPayModel.PeriodTypePeriod", "Period");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Period>("BrightPayModel.PeriodTypePeriod", "Period", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodTypesEmployees", "Employees")]
        public EntityCollection<Employee> Employees
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Employee>("BrightPayModel.PeriodTypesEmployees", "Employees");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Employee>("BrightPayModel.PeriodTypesEmployees", "Employees", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodTypeEmployeePeriodTypeAssociation", "EmployeePeriodTypeAssociation")]
        public EntityCollection<EmployeePeriodTypeAssociation> EmployeeAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<EmployeePeriodTypeAssociation>("BrightPayModel.PeriodTypeEmployeePeriodTypeAssociation", "EmployeePeriodTypeAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<EmployeePeriodTypeAssociation>("BrightPayModel.PeriodTypeEmployeePeriodTypeAssociation", "EmployeePeriodTypeAssociation", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodTypePayslipReport", "PayslipReport")]
        public EntityCollection<PayslipReport> PayslipReports
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PayslipReport>("BrightPayModel.PeriodTypePayslipReport", "PayslipReport");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PayslipReport>("BrightPayModel.PeriodTypePayslipReport", "PayslipReport", value);
                }
            }
        }

        #endregion
    }
}
