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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="Report")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Report : EntityObject, IEntity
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
        public Nullable<TaxPeriodTypeId> TaxPeriodTypeId
        {
            get
            {
                return _TaxPeriodTypeId;
            }
            set
            {
                if (_TaxPeriodTypeId != value)
                {
                    OnTaxPeriodTypeIdChanging(value);
                    ReportPropertyChanging("TaxPeriodTypeId");
                    _TaxPeriodTypeId = (Nullable<TaxPeriodTypeId>)StructuralObject.SetValidValue((Nullable<int>)value);
                    ReportPropertyChanged("TaxPeriodTypeId");
                    OnTaxPeriodTypeIdChanged();
                }
            }
        }
        private Nullable<TaxPeriodTypeId> _TaxPeriodTypeId;
        partial void OnTaxPeriodTypeIdChanging(Nullable<TaxPeriodTypeId> value);
        partial void OnTaxPeriodTypeIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean ShowDepartments
        {
            get
            {
                return _ShowDepartments;
            }
            set
            {
                if (_ShowDepartments != value)
                {
                    OnShowDepartmentsChanging(value);
                    ReportPropertyChanging("ShowDepartments");
                    _ShowDepartments = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowDepartments");
                    OnShowDepartmentsChanged();
                }
            }
        }
        private global::System.Boolean _ShowDepartments;
        partial void OnShowDepartmentsChanging(global::System.Boolean value);
        partial void OnShowDepartmentsChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public ReportShowResultsFor ShowResultsFor
        {
            get
            {
                return _ShowResultsFor;
            }
            set
            {
                if (_ShowResultsFor != value)
                {
                    OnShowResultsForChanging(value);
                    ReportPropertyChanging("ShowResultsFor");
                    _ShowResultsFor = (ReportShowResultsFor)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("ShowResultsFor");
                    OnShowResultsForChanged();
                }
            }
        }
        private ReportShowResultsFor _ShowResultsFor;
        partial void OnShowResultsForChanging(ReportShowResultsFor value);
        partial void OnShowResultsForChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean ShowIndividualResultsForEachPeriod
        {
            get
            {
                return _ShowIndividualResultsForEachPeriod;
            }
            set
            {
                if (_ShowIndividualResultsForEachPeriod != value)
                {
                    OnShowIndividualResultsForEachPeriodChanging(value);
                    ReportPropertyChanging("ShowIndividualResultsForEachPeriod");
                    _ShowIndividualResultsForEachPeriod = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowIndividualResultsForEachPeriod");
                    OnShowIndividualResultsForEachPeriodChanged();
                }
            }
        }
        private global::System.Boolean _ShowIndividualResultsForEachPeriod;
        partial void OnShowIndividualResultsForEachPeriodChanging(global::System.Boolean value);
        partial void OnShowIndividualResultsForEachPeriodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean ShowAggregateResults
        {
            get
            {
                return _ShowAggregateResults;
            }
            set
            {
                if (_ShowAggregateResults != value)
                {
                    OnShowAggregateResultsChanging(value);
                    ReportPropertyChanging("ShowAggregateResults");
                    _ShowAggregateResults = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowAggregateResults");
                    OnShowAggregateResultsChanged();
                }
            }
        }
        private global::System.Boolean _ShowAggregateResults;
        partial void OnShowAggregateResultsChanging(global::System.Boolean value);
        partial void OnShowAggregateResultsChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean ShowSumResultsForEachPeriod
        {
            get
            {
                return _ShowSumResultsForEachPeriod;
            }
            set
            {
                if (_ShowSumResultsForEachPeriod != value)
                {
                    OnShowSumResultsForEachPeriodChanging(value);
                    ReportPropertyChanging("ShowSumResultsForEachPeriod");
                    _ShowSumResultsForEachPeriod = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowSumResultsForEachPeriod");
                    OnShowSumResultsForEachPeriodChanged();
                }
            }
        }
        private global::System.Boolean _ShowSumResultsForEachPeriod;
        partial void OnShowSumResultsForEachPeriodChanging(global::System.Boolean value);
        partial void OnShowSumResultsForEachPeriodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean ShowAverageResultsForEachPeriod
        {
            get
            {
                return _ShowAverageResultsForEachPeriod;
            }
            set
            {
                if (_ShowAverageResultsForEachPeriod != value)
                {
                    OnShowAverageResultsForEachPeriodChanging(value);
                    ReportPropertyChanging("ShowAverageResultsForEachPeriod");
                    _ShowAverageResultsForEachPeriod = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowAverageResultsForEachPeriod");
                    OnShowAverageResultsForEachPeriodChanged();
                }
            }
        }
        private global::System.Boolean _ShowAverageResultsForEachPeriod;
        partial void OnShowAverageResultsForEachPeriodChanging(global::System.Boolean value);
        partial void OnShowAverageResultsForEachPeriodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean ShowMinimumResultsForEachPeriod
        {
            get
            {
                return _ShowMinimumResultsForEachPeriod;
            }
            set
            {
                if (_ShowMinimumResultsForEachPeriod != value)
                {
                    OnShowMinimumResultsForEachPeriodChanging(value);
                    ReportPropertyChanging("ShowMinimumResultsForEachPeriod");
                    _ShowMinimumResultsForEachPeriod = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowMinimumResultsForEachPeriod");
                    OnShowMinimumResultsForEachPeriodChanged();
                }
            }
        }
        private global::System.Boolean _ShowMinimumResultsForEachPeriod;
        partial void OnShowMinimumResultsForEachPeriodChanging(global::System.Boolean value);
        partial void OnShowMinimumResultsForEachPeriodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean ShowMaximumResultsForEachPeriod
        {
            get
            {
                return _ShowMaximumResultsForEachPeriod;
            }
            set
            {
                if (_ShowMaximumResultsForEachPeriod != value)
                {
                    OnShowMaximumResultsForEachPeriodChanging(value);
                    ReportPropertyChanging("ShowMaximumResultsForEachPeriod");
                    _ShowMaximumResultsForEachPeriod = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowMaximumResultsForEachPeriod");
                    OnShowMaximumResultsForEachPeriodChanged();
                }
            }
        }
        private global::System.Boolean _ShowMaximumResultsForEachPeriod;
        partial void OnShowMaximumResultsForEachPeriodChanging(global::System.Boolean value);
        partial void OnShowMaximumResultsForEachPeriodChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean ShowSumResultsForAllPeriods
        {
            get
            {
                return _ShowSumResultsForAllPeriods;
            }
            set
            {
                if (_ShowSumResultsForAllPeriods != value)
                {
                    OnShowSumResultsForAllPeriodsChanging(value);
                    ReportPropertyChanging("ShowSumResultsForAllPeriods");
                    _ShowSumResultsForAllPeriods = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ShowSumResultsForAllPeriods");
                    OnShowSumResultsForAllPeriodsChanged();
                }
            }
        }
        private global::System.Boolean _ShowSumResultsForAllPeriods;
        partial void OnShowSumResultsForAllPeriodsChanging(global::System.Boolean value);
        partial void OnShowSumResultsForAllPeriodsChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsIgnoreZeroPayslips
        {
            get
            {
                return _IsIgnoreZeroPayslips;
            }
            set
            {
                if (_IsIgnoreZeroPayslips != value)
                {
                    OnIsIgnoreZeroPayslipsChanging(value);
                    ReportPropertyChanging("IsIgnoreZeroPayslips");
                    _IsIgnoreZeroPayslips = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsIgnoreZeroPayslips");
                    OnIsIgnoreZeroPayslipsChanged();
                }
            }
        }
        private global::System.Boolean _IsIgnoreZeroPayslips;
        partial void OnIsIgnoreZeroPayslipsChanging(global::System.Boolean value);
        partial void OnIsIgnoreZeroPayslipsChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsRollUpPrePay
        {
            get
            {
                return _IsRollUpPrePay;
            }
            set
            {
                if (_IsRollUpPrePay != value)
                {
                    OnIsRollUpPrePayChanging(value);
                    ReportPropertyChanging("IsRollUpPrePay");
                    _IsRollUpPrePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsRollUpPrePay");
                    OnIsRollUpPrePayChanged();
                }
            }
        }
        private global::System.Boolean _IsRollUpPrePay;
        partial void OnIsRollUpPrePayChanging(global::System.Boolean value);
        partial void OnIsRollUpPrePayChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUserDefinedColumnOrderings
        {
            get
            {
                return _IsUserDefinedColumnOrderings;
            }
            set
            {
                if (_IsUserDefinedColumnOrderings != value)
                {
                    OnIsUserDefinedColumnOrderingsChanging(value);
                    ReportPropertyChanging("IsUserDefinedColumnOrderings");
                    _IsUserDefinedColumnOrderings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUserDefinedColumnOrderings");
                    OnIsUserDefinedColumnOrderingsChanged();
                }
            }
        }
        private global::System.Boolean _IsUserDefinedColumnOrderings;
        partial void OnIsUserDefinedColumnOrderingsChanging(global::System.Boolean value);
        partial void OnIsUserDefinedColumnOrderingsChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsSaved
        {
            get
            {
                return _IsSaved;
            }
            set
            {
                if (_IsSaved != value)
                {
                    OnIsSavedChanging(value);
                    ReportPropertyChanging("IsSaved");
                    _IsSaved = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSaved");
                    OnIsSavedChanged();
                }
            }
        }
        private global::System.Boolean _IsSaved;
        partial void OnIsSavedChanging(global::System.Boolean value);
        partial void OnIsSavedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsFavourite
        {
            get
            {
                return _IsFavourite;
            }
            set
            {
                if (_IsFavourite != value)
                {
                    OnIsFavouriteChanging(value);
                    ReportPropertyChanging("IsFavourite");
                    _IsFavourite = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFavourite");
                    OnIsFavouriteChanged();
                }
            }
        }
        private global::System.Boolean _IsFavourite;
        partial void OnIsFavouriteChanging(global::System.Boolean value);
        partial void OnIsFavouriteChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean CloudIsVisible
        {
            get
            {
                return _CloudIsVisible;
            }
            set
            {
                if (_CloudIsVisible != value)
                {
                    OnCloudIsVisibleChanging(value);
                    ReportPropertyChanging("CloudIsVisible");
                    _CloudIsVisible = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudIsVisible");
                    OnCloudIsVisibleChanged();
                }
            }
        }
        private global::System.Boolean _CloudIsVisible;
        partial void OnCloudIsVisibleChanging(global::System.Boolean value);
        partial void OnCloudIsVisibleChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "ReportReportColumnAssociation", "ReportColumnAssociation")]
        public EntityCollection<ReportColumnAssociation> ColumnAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ReportColumnAssociation>("BrightPayModel.ReportReportColumnAssociation", "ReportColumnAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ReportColumnAssociation>("BrightPayModel.ReportReportColumnAssociation", "ReportColumnAssociation", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "ReportReportEmployeeAssociation", "ReportEmployeeAssociation")]
        public EntityCollection<ReportEmployeeAssociation> EmployeeAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ReportEmployeeAssociation>("BrightPayModel.ReportReportEmployeeAssociation", "ReportEmployeeAssociation");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ReportEmployeeAssociation>("BrightPayModel.ReportReportEmployeeAssociation", "ReportEmployeeAssociation", value);
                }
            }
        }

        #endregion
    }
}
