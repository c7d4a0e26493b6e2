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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="NominalLedgerMapping")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class NominalLedgerMapping : EntityObject, IEntity, Belvovan.Utilities.IWithAttributes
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
        public NominalLedgerMappingTarget Target
        {
            get
            {
                return _Target;
            }
            set
            {
                if (_Target != value)
                {
                    OnTargetChanging(value);
                    ReportPropertyChanging("Target");
                    _Target = (NominalLedgerMappingTarget)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("Target");
                    OnTargetChanged();
                }
            }
        }
        private NominalLedgerMappingTarget _Target;
        partial void OnTargetChanging(NominalLedgerMappingTarget value);
        partial void OnTargetChanged();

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
        public NominalLedgerMappingRollup Rollup
        {
            get
            {
                return _Rollup;
            }
            set
            {
                if (_Rollup != value)
                {
                    OnRollupChanging(value);
                    ReportPropertyChanging("Rollup");
                    _Rollup = (NominalLedgerMappingRollup)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("Rollup");
                    OnRollupChanged();
                }
            }
        }
        private NominalLedgerMappingRollup _Rollup;
        partial void OnRollupChanging(NominalLedgerMappingRollup value);
        partial void OnRollupChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public NominalLedgerMappingSubmissionMethod SubmissionMethod
        {
            get
            {
                return _SubmissionMethod;
            }
            set
            {
                if (_SubmissionMethod != value)
                {
                    OnSubmissionMethodChanging(value);
                    ReportPropertyChanging("SubmissionMethod");
                    _SubmissionMethod = (NominalLedgerMappingSubmissionMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("SubmissionMethod");
                    OnSubmissionMethodChanged();
                }
            }
        }
        private NominalLedgerMappingSubmissionMethod _SubmissionMethod;
        partial void OnSubmissionMethodChanging(NominalLedgerMappingSubmissionMethod value);
        partial void OnSubmissionMethodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ApiCustomFieldTemplates
        {
            get
            {
                return _ApiCustomFieldTemplates;
            }
            set
            {
                if (_ApiCustomFieldTemplates != value)
                {
                    OnApiCustomFieldTemplatesChanging(value);
                    ReportPropertyChanging("ApiCustomFieldTemplates");
                    _ApiCustomFieldTemplates = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ApiCustomFieldTemplates");
                    OnApiCustomFieldTemplatesChanged();
                }
            }
        }
        private global::System.String _ApiCustomFieldTemplates;
        partial void OnApiCustomFieldTemplatesChanging(global::System.String value);
        partial void OnApiCustomFieldTemplatesChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CsvCustomFieldTemplates
        {
            get
            {
                return _CsvCustomFieldTemplates;
            }
            set
            {
                if (_CsvCustomFieldTemplates != value)
                {
                    OnCsvCustomFieldTemplatesChanging(value);
                    ReportPropertyChanging("CsvCustomFieldTemplates");
                    _CsvCustomFieldTemplates = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CsvCustomFieldTemplates");
                    OnCsvCustomFieldTemplatesChanged();
                }
            }
        }
        private global::System.String _CsvCustomFieldTemplates;
        partial void OnCsvCustomFieldTemplatesChanging(global::System.String value);
        partial void OnCsvCustomFieldTemplatesChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsTracking
        {
            get
            {
                return _IsTracking;
            }
            set
            {
                if (_IsTracking != value)
                {
                    OnIsTrackingChanging(value);
                    ReportPropertyChanging("IsTracking");
                    _IsTracking = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsTracking");
                    OnIsTrackingChanged();
                }
            }
        }
        private global::System.Boolean _IsTracking;
        partial void OnIsTrackingChanging(global::System.Boolean value);
        partial void OnIsTrackingChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String TrackingCategoryName
        {
            get
            {
                return _TrackingCategoryName;
            }
            set
            {
                if (_TrackingCategoryName != value)
                {
                    OnTrackingCategoryNameChanging(value);
                    ReportPropertyChanging("TrackingCategoryName");
                    _TrackingCategoryName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TrackingCategoryName");
                    OnTrackingCategoryNameChanged();
                }
            }
        }
        private global::System.String _TrackingCategoryName;
        partial void OnTrackingCategoryNameChanging(global::System.String value);
        partial void OnTrackingCategoryNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsAgent
        {
            get
            {
                return _IsAgent;
            }
            set
            {
                if (_IsAgent != value)
                {
                    OnIsAgentChanging(value);
                    ReportPropertyChanging("IsAgent");
                    _IsAgent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAgent");
                    OnIsAgentChanged();
                }
            }
        }
        private global::System.Boolean _IsAgent;
        partial void OnIsAgentChanging(global::System.Boolean value);
        partial void OnIsAgentChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CompanyName
        {
            get
            {
                return _CompanyName;
            }
            set
            {
                if (_CompanyName != value)
                {
                    OnCompanyNameChanging(value);
                    ReportPropertyChanging("CompanyName");
                    _CompanyName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CompanyName");
                    OnCompanyNameChanged();
                }
            }
        }
        private global::System.String _CompanyName;
        partial void OnCompanyNameChanging(global::System.String value);
        partial void OnCompanyNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CompanyIdentifier
        {
            get
            {
                return _CompanyIdentifier;
            }
            set
            {
                if (_CompanyIdentifier != value)
                {
                    OnCompanyIdentifierChanging(value);
                    ReportPropertyChanging("CompanyIdentifier");
                    _CompanyIdentifier = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CompanyIdentifier");
                    OnCompanyIdentifierChanged();
                }
            }
        }
        private global::System.String _CompanyIdentifier;
        partial void OnCompanyIdentifierChanging(global::System.String value);
        partial void OnCompanyIdentifierChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Attributes
        {
            get
            {
                return _Attributes;
            }
            set
            {
                if (_Attributes != value)
                {
                    OnAttributesChanging(value);
                    ReportPropertyChanging("Attributes");
                    _Attributes = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Attributes");
                    OnAttributesChanged();
                }
            }
        }
        private global::System.String _Attributes;
        partial void OnAttributesChanging(global::System.String value);
        partial void OnAttributesChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "NominalLedgerMappingNominalLedgerItem", "NominalLedgerItem")]
        public EntityCollection<NominalLedgerItem> Items
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<NominalLedgerItem>("BrightPayModel.NominalLedgerMappingNominalLedgerItem", "NominalLedgerItem");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<NominalLedgerItem>("BrightPayModel.NominalLedgerMappingNominalLedgerItem", "NominalLedgerItem", value);
                }
            }
        }

        #endregion
    }
}
