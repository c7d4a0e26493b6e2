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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="Period")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Period : EntityObject, IPeriod, IEntity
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
        public global::System.Int32 Number
        {
            get
            {
                return _Number;
            }
            set
            {
                if (_Number != value)
                {
                    OnNumberChanging(value);
                    ReportPropertyChanging("Number");
                    _Number = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Number");
                    OnNumberChanged();
                }
            }
        }
        private global::System.Int32 _Number;
        partial void OnNumberChanging(global::System.Int32 value);
        partial void OnNumberChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                if (_StartDate != value)
                {
                    OnStartDateChanging(value);
                    ReportPropertyChanging("StartDate");
                    _StartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartDate");
                    OnStartDateChanged();
                }
            }
        }
        private global::System.DateTime _StartDate;
        partial void OnStartDateChanging(global::System.DateTime value);
        partial void OnStartDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                if (_EndDate != value)
                {
                    OnEndDateChanging(value);
                    ReportPropertyChanging("EndDate");
                    _EndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EndDate");
                    OnEndDateChanged();
                }
            }
        }
        private global::System.DateTime _EndDate;
        partial void OnEndDateChanging(global::System.DateTime value);
        partial void OnEndDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsPsrWaitingForResponse
        {
            get
            {
                return _IsPsrWaitingForResponse;
            }
            set
            {
                if (_IsPsrWaitingForResponse != value)
                {
                    OnIsPsrWaitingForResponseChanging(value);
                    ReportPropertyChanging("IsPsrWaitingForResponse");
                    _IsPsrWaitingForResponse = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPsrWaitingForResponse");
                    OnIsPsrWaitingForResponseChanged();
                }
            }
        }
        private global::System.Boolean _IsPsrWaitingForResponse;
        partial void OnIsPsrWaitingForResponseChanging(global::System.Boolean value);
        partial void OnIsPsrWaitingForResponseChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsAecsWaitingForResponse
        {
            get
            {
                return _IsAecsWaitingForResponse;
            }
            set
            {
                if (_IsAecsWaitingForResponse != value)
                {
                    OnIsAecsWaitingForResponseChanging(value);
                    ReportPropertyChanging("IsAecsWaitingForResponse");
                    _IsAecsWaitingForResponse = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAecsWaitingForResponse");
                    OnIsAecsWaitingForResponseChanged();
                }
            }
        }
        private global::System.Boolean _IsAecsWaitingForResponse;
        partial void OnIsAecsWaitingForResponseChanging(global::System.Boolean value);
        partial void OnIsAecsWaitingForResponseChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> MostRecentRpnLookupDate
        {
            get
            {
                return _MostRecentRpnLookupDate;
            }
            set
            {
                if (_MostRecentRpnLookupDate != value)
                {
                    OnMostRecentRpnLookupDateChanging(value);
                    ReportPropertyChanging("MostRecentRpnLookupDate");
                    _MostRecentRpnLookupDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MostRecentRpnLookupDate");
                    OnMostRecentRpnLookupDateChanged();
                }
            }
        }
        private Nullable<global::System.DateTime> _MostRecentRpnLookupDate;
        partial void OnMostRecentRpnLookupDateChanging(Nullable<global::System.DateTime> value);
        partial void OnMostRecentRpnLookupDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> MostRecentAepnLookupDate
        {
            get
            {
                return _MostRecentAepnLookupDate;
            }
            set
            {
                if (_MostRecentAepnLookupDate != value)
                {
                    OnMostRecentAepnLookupDateChanging(value);
                    ReportPropertyChanging("MostRecentAepnLookupDate");
                    _MostRecentAepnLookupDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MostRecentAepnLookupDate");
                    OnMostRecentAepnLookupDateChanged();
                }
            }
        }
        private Nullable<global::System.DateTime> _MostRecentAepnLookupDate;
        partial void OnMostRecentAepnLookupDateChanging(Nullable<global::System.DateTime> value);
        partial void OnMostRecentAepnLookupDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> PeriodId
        {
            get
            {
                return _PeriodId;
            }
            set
            {
                if (_PeriodId != value)
                {
                    OnPeriodIdChanging(value);
                    ReportPropertyChanging("PeriodId");
                    _PeriodId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodId");
                    OnPeriodIdChanged();
                }
            }
        }
        private Nullable<global::System.Int64> _PeriodId;
        partial void OnPeriodIdChanging(Nullable<global::System.Int64> value);
        partial void OnPeriodIdChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodTypePeriod", "PeriodType")]
        public PeriodType Type
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PeriodType>("BrightPayModel.PeriodTypePeriod", "PeriodType").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PeriodType>("BrightPayModel.PeriodTypePeriod", "PeriodType").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PeriodType> TypeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PeriodType>("BrightPayModel.PeriodTypePeriod", "PeriodType");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PeriodType>("BrightPayModel.PeriodTypePeriod", "PeriodType", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodPeriod", "Period2")]
        public Period Period2
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Period>("BrightPayModel.PeriodPeriod", "Period2").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Period>("BrightPayModel.PeriodPeriod", "Period2").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Period> Period2Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Period>("BrightPayModel.PeriodPeriod", "Period2");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Period>("BrightPayModel.PeriodPeriod", "Period2", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodPeriod", "Periods2")]
        public EntityCollection<Period> Periods2
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Period>("BrightPayModel.PeriodPeriod", "Periods2");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Period>("BrightPayModel.PeriodPeriod", "Periods2", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodsPayslips", "Payslips")]
        public EntityCollection<Payslip> Payslips
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Payslip>("BrightPayModel.PeriodsPayslips", "Payslips");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Payslip>("BrightPayModel.PeriodsPayslips", "Payslips", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodPsr", "Psr")]
        public EntityCollection<Psr> Psrs
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Psr>("BrightPayModel.PeriodPsr", "Psr");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Psr>("BrightPayModel.PeriodPsr", "Psr", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodAecs", "Aecs")]
        public EntityCollection<Aecs> Aecss
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Aecs>("BrightPayModel.PeriodAecs", "Aecs");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Aecs>("BrightPayModel.PeriodAecs", "Aecs", value);
                }
            }
        }

        #endregion
    }
}
