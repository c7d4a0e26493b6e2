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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="ReportColumnAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class ReportColumnAssociation : EntityObject, IEntity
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
        public global::System.Int64 ReportId
        {
            get
            {
                return _ReportId;
            }
            set
            {
                if (_ReportId != value)
                {
                    OnReportIdChanging(value);
                    ReportPropertyChanging("ReportId");
                    _ReportId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ReportId");
                    OnReportIdChanged();
                }
            }
        }
        private global::System.Int64 _ReportId;
        partial void OnReportIdChanging(global::System.Int64 value);
        partial void OnReportIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ColumnName
        {
            get
            {
                return _ColumnName;
            }
            set
            {
                if (_ColumnName != value)
                {
                    OnColumnNameChanging(value);
                    ReportPropertyChanging("ColumnName");
                    _ColumnName = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("ColumnName");
                    OnColumnNameChanged();
                }
            }
        }
        private global::System.String _ColumnName;
        partial void OnColumnNameChanging(global::System.String value);
        partial void OnColumnNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double Width
        {
            get
            {
                return _Width;
            }
            set
            {
                if (_Width != value)
                {
                    OnWidthChanging(value);
                    ReportPropertyChanging("Width");
                    _Width = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Width");
                    OnWidthChanged();
                }
            }
        }
        private global::System.Double _Width;
        partial void OnWidthChanging(global::System.Double value);
        partial void OnWidthChanged();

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
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> ResultsOrderPriority
        {
            get
            {
                return _ResultsOrderPriority;
            }
            set
            {
                if (_ResultsOrderPriority != value)
                {
                    OnResultsOrderPriorityChanging(value);
                    ReportPropertyChanging("ResultsOrderPriority");
                    _ResultsOrderPriority = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ResultsOrderPriority");
                    OnResultsOrderPriorityChanged();
                }
            }
        }
        private Nullable<global::System.Int32> _ResultsOrderPriority;
        partial void OnResultsOrderPriorityChanging(Nullable<global::System.Int32> value);
        partial void OnResultsOrderPriorityChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsReverseResultsOrder
        {
            get
            {
                return _IsReverseResultsOrder;
            }
            set
            {
                if (_IsReverseResultsOrder != value)
                {
                    OnIsReverseResultsOrderChanging(value);
                    ReportPropertyChanging("IsReverseResultsOrder");
                    _IsReverseResultsOrder = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsReverseResultsOrder");
                    OnIsReverseResultsOrderChanged();
                }
            }
        }
        private global::System.Boolean _IsReverseResultsOrder;
        partial void OnIsReverseResultsOrderChanging(global::System.Boolean value);
        partial void OnIsReverseResultsOrderChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "ReportReportColumnAssociation", "Report")]
        public Report Report
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Report>("BrightPayModel.ReportReportColumnAssociation", "Report").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Report>("BrightPayModel.ReportReportColumnAssociation", "Report").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Report> ReportReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Report>("BrightPayModel.ReportReportColumnAssociation", "Report");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Report>("BrightPayModel.ReportReportColumnAssociation", "Report", value);
                }
            }
        }

        #endregion
    }
}
