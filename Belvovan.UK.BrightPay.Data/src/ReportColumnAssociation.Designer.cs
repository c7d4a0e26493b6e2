using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="ReportColumnAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ReportColumnAssociation : EntityObject, IHasCollectionTracking
    {
        private bool _isReloadingEntityCollection;

        public ReportColumnAssociation()
        {
            ((IHasCollectionTracking)this).InitializeCollectionTracking();
        }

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
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int64 _Id;
    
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
                    this.ReportPropertyChanging("ReportId");
                    _ReportId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ReportId");
                }
            }
        }
        private global::System.Int64 _ReportId;
    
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
                    this.ReportPropertyChanging("ColumnName");
                    _ColumnName = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("ColumnName");
                }
            }
        }
        private global::System.String _ColumnName;
    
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
                    this.ReportPropertyChanging("Width");
                    _Width = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Width");
                }
            }
        }
        private global::System.Double _Width;
    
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
                    this.ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Order");
                }
            }
        }
        private global::System.Int32 _Order;
    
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
                    this.ReportPropertyChanging("ResultsOrderPriority");
                    _ResultsOrderPriority = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ResultsOrderPriority");
                }
            }
        }
        private Nullable<global::System.Int32> _ResultsOrderPriority;
    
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
                    this.ReportPropertyChanging("IsReverseResultsOrder");
                    _IsReverseResultsOrder = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("IsReverseResultsOrder");
                }
            }
        }
        private global::System.Boolean _IsReverseResultsOrder;
    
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

        #region IHasCollectionTracking Members

        void IHasCollectionTracking.InitializeCollectionTracking()
        {
            ReportReference.AssociationChanged += (s,a) => OnPropertyChanged("Report");
        }

        #endregion
    }
    
    #endregion
    
}
