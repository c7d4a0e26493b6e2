// The UK twin of 009 NominalLedgerItem.Designer.cs (same model entity).
namespace Belvovan.UK.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="NominalLedgerItem")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class NominalLedgerItem : EntityObject, IEntity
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
        public global::System.Int64 NominalLedgerMappingId
        {
            get
            {
                return _NominalLedgerMappingId;
            }
            set
            {
                if (_NominalLedgerMappingId != value)
                {
                    OnNominalLedgerMappingIdChanging(value);
                    ReportPropertyChanging("NominalLedgerMappingId");
                    _NominalLedgerMappingId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NominalLedgerMappingId");
                    OnNominalLedgerMappingIdChanged();
                }
            }
        }
        private global::System.Int64 _NominalLedgerMappingId;
        partial void OnNominalLedgerMappingIdChanging(global::System.Int64 value);
        partial void OnNominalLedgerMappingIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public NominalLedgerItemType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                if (_Type != value)
                {
                    OnTypeChanging(value);
                    ReportPropertyChanging("Type");
                    _Type = (NominalLedgerItemType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("Type");
                    OnTypeChanged();
                }
            }
        }
        private NominalLedgerItemType _Type;
        partial void OnTypeChanging(NominalLedgerItemType value);
        partial void OnTypeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ApiCode
        {
            get
            {
                return _ApiCode;
            }
            set
            {
                if (_ApiCode != value)
                {
                    OnApiCodeChanging(value);
                    ReportPropertyChanging("ApiCode");
                    _ApiCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ApiCode");
                    OnApiCodeChanged();
                }
            }
        }
        private global::System.String _ApiCode;
        partial void OnApiCodeChanging(global::System.String value);
        partial void OnApiCodeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ApiDescription
        {
            get
            {
                return _ApiDescription;
            }
            set
            {
                if (_ApiDescription != value)
                {
                    OnApiDescriptionChanging(value);
                    ReportPropertyChanging("ApiDescription");
                    _ApiDescription = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ApiDescription");
                    OnApiDescriptionChanged();
                }
            }
        }
        private global::System.String _ApiDescription;
        partial void OnApiDescriptionChanging(global::System.String value);
        partial void OnApiDescriptionChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CsvCode
        {
            get
            {
                return _CsvCode;
            }
            set
            {
                if (_CsvCode != value)
                {
                    OnCsvCodeChanging(value);
                    ReportPropertyChanging("CsvCode");
                    _CsvCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CsvCode");
                    OnCsvCodeChanged();
                }
            }
        }
        private global::System.String _CsvCode;
        partial void OnCsvCodeChanging(global::System.String value);
        partial void OnCsvCodeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CsvDescription
        {
            get
            {
                return _CsvDescription;
            }
            set
            {
                if (_CsvDescription != value)
                {
                    OnCsvDescriptionChanging(value);
                    ReportPropertyChanging("CsvDescription");
                    _CsvDescription = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CsvDescription");
                    OnCsvDescriptionChanged();
                }
            }
        }
        private global::System.String _CsvDescription;
        partial void OnCsvDescriptionChanging(global::System.String value);
        partial void OnCsvDescriptionChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsVariation
        {
            get
            {
                return _IsVariation;
            }
            set
            {
                if (_IsVariation != value)
                {
                    OnIsVariationChanging(value);
                    ReportPropertyChanging("IsVariation");
                    _IsVariation = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsVariation");
                    OnIsVariationChanged();
                }
            }
        }
        private global::System.Boolean _IsVariation;
        partial void OnIsVariationChanging(global::System.Boolean value);
        partial void OnIsVariationChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> PeriodTypeId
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
        private Nullable<global::System.Int64> _PeriodTypeId;
        partial void OnPeriodTypeIdChanging(Nullable<global::System.Int64> value);
        partial void OnPeriodTypeIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> DepartmentId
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
        private Nullable<global::System.Int64> _DepartmentId;
        partial void OnDepartmentIdChanging(Nullable<global::System.Int64> value);
        partial void OnDepartmentIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int64> ImportedDepartmentId
        {
            get
            {
                return _ImportedDepartmentId;
            }
            set
            {
                if (_ImportedDepartmentId != value)
                {
                    OnImportedDepartmentIdChanging(value);
                    ReportPropertyChanging("ImportedDepartmentId");
                    _ImportedDepartmentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ImportedDepartmentId");
                    OnImportedDepartmentIdChanged();
                }
            }
        }
        private Nullable<global::System.Int64> _ImportedDepartmentId;
        partial void OnImportedDepartmentIdChanging(Nullable<global::System.Int64> value);
        partial void OnImportedDepartmentIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> IsDirector
        {
            get
            {
                return _IsDirector;
            }
            set
            {
                if (_IsDirector != value)
                {
                    OnIsDirectorChanging(value);
                    ReportPropertyChanging("IsDirector");
                    _IsDirector = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDirector");
                    OnIsDirectorChanged();
                }
            }
        }
        private Nullable<global::System.Boolean> _IsDirector;
        partial void OnIsDirectorChanging(Nullable<global::System.Boolean> value);
        partial void OnIsDirectorChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PeriodRateName
        {
            get
            {
                return _PeriodRateName;
            }
            set
            {
                if (_PeriodRateName != value)
                {
                    OnPeriodRateNameChanging(value);
                    ReportPropertyChanging("PeriodRateName");
                    _PeriodRateName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PeriodRateName");
                    OnPeriodRateNameChanged();
                }
            }
        }
        private global::System.String _PeriodRateName;
        partial void OnPeriodRateNameChanging(global::System.String value);
        partial void OnPeriodRateNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DailyRateName
        {
            get
            {
                return _DailyRateName;
            }
            set
            {
                if (_DailyRateName != value)
                {
                    OnDailyRateNameChanging(value);
                    ReportPropertyChanging("DailyRateName");
                    _DailyRateName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DailyRateName");
                    OnDailyRateNameChanged();
                }
            }
        }
        private global::System.String _DailyRateName;
        partial void OnDailyRateNameChanging(global::System.String value);
        partial void OnDailyRateNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String HourlyRateName
        {
            get
            {
                return _HourlyRateName;
            }
            set
            {
                if (_HourlyRateName != value)
                {
                    OnHourlyRateNameChanging(value);
                    ReportPropertyChanging("HourlyRateName");
                    _HourlyRateName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HourlyRateName");
                    OnHourlyRateNameChanged();
                }
            }
        }
        private global::System.String _HourlyRateName;
        partial void OnHourlyRateNameChanging(global::System.String value);
        partial void OnHourlyRateNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PieceRateName
        {
            get
            {
                return _PieceRateName;
            }
            set
            {
                if (_PieceRateName != value)
                {
                    OnPieceRateNameChanging(value);
                    ReportPropertyChanging("PieceRateName");
                    _PieceRateName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PieceRateName");
                    OnPieceRateNameChanged();
                }
            }
        }
        private global::System.String _PieceRateName;
        partial void OnPieceRateNameChanging(global::System.String value);
        partial void OnPieceRateNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String StatutorySickPayName
        {
            get
            {
                return _StatutorySickPayName;
            }
            set
            {
                if (_StatutorySickPayName != value)
                {
                    OnStatutorySickPayNameChanging(value);
                    ReportPropertyChanging("StatutorySickPayName");
                    _StatutorySickPayName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("StatutorySickPayName");
                    OnStatutorySickPayNameChanged();
                }
            }
        }
        private global::System.String _StatutorySickPayName;
        partial void OnStatutorySickPayNameChanging(global::System.String value);
        partial void OnStatutorySickPayNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String StatutoryPayName
        {
            get
            {
                return _StatutoryPayName;
            }
            set
            {
                if (_StatutoryPayName != value)
                {
                    OnStatutoryPayNameChanging(value);
                    ReportPropertyChanging("StatutoryPayName");
                    _StatutoryPayName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("StatutoryPayName");
                    OnStatutoryPayNameChanged();
                }
            }
        }
        private global::System.String _StatutoryPayName;
        partial void OnStatutoryPayNameChanging(global::System.String value);
        partial void OnStatutoryPayNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AdditionName
        {
            get
            {
                return _AdditionName;
            }
            set
            {
                if (_AdditionName != value)
                {
                    OnAdditionNameChanging(value);
                    ReportPropertyChanging("AdditionName");
                    _AdditionName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AdditionName");
                    OnAdditionNameChanged();
                }
            }
        }
        private global::System.String _AdditionName;
        partial void OnAdditionNameChanging(global::System.String value);
        partial void OnAdditionNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DeductionName
        {
            get
            {
                return _DeductionName;
            }
            set
            {
                if (_DeductionName != value)
                {
                    OnDeductionNameChanging(value);
                    ReportPropertyChanging("DeductionName");
                    _DeductionName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DeductionName");
                    OnDeductionNameChanged();
                }
            }
        }
        private global::System.String _DeductionName;
        partial void OnDeductionNameChanging(global::System.String value);
        partial void OnDeductionNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PensionSchemeName
        {
            get
            {
                return _PensionSchemeName;
            }
            set
            {
                if (_PensionSchemeName != value)
                {
                    OnPensionSchemeNameChanging(value);
                    ReportPropertyChanging("PensionSchemeName");
                    _PensionSchemeName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PensionSchemeName");
                    OnPensionSchemeNameChanged();
                }
            }
        }
        private global::System.String _PensionSchemeName;
        partial void OnPensionSchemeNameChanging(global::System.String value);
        partial void OnPensionSchemeNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SavingsSchemeName
        {
            get
            {
                return _SavingsSchemeName;
            }
            set
            {
                if (_SavingsSchemeName != value)
                {
                    OnSavingsSchemeNameChanging(value);
                    ReportPropertyChanging("SavingsSchemeName");
                    _SavingsSchemeName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SavingsSchemeName");
                    OnSavingsSchemeNameChanged();
                }
            }
        }
        private global::System.String _SavingsSchemeName;
        partial void OnSavingsSchemeNameChanging(global::System.String value);
        partial void OnSavingsSchemeNameChanged();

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

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "NominalLedgerMappingNominalLedgerItem", "NominalLedgerMapping")]
        public NominalLedgerMapping Mapping
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NominalLedgerMapping>("BrightPayModel.NominalLedgerMappingNominalLedgerItem", "NominalLedgerMapping").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NominalLedgerMapping>("BrightPayModel.NominalLedgerMappingNominalLedgerItem", "NominalLedgerMapping").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<NominalLedgerMapping> MappingReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<NominalLedgerMapping>("BrightPayModel.NominalLedgerMappingNominalLedgerItem", "NominalLedgerMapping");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<NominalLedgerMapping>("BrightPayModel.NominalLedgerMappingNominalLedgerItem", "NominalLedgerMapping", value);
                }
            }
        }

        #endregion
    }
}
