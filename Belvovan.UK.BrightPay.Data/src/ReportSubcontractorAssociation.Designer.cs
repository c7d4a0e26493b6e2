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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="ReportSubcontractorAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ReportSubcontractorAssociation : EntityObject, IHasCollectionTracking
    {
        private bool _isReloadingEntityCollection;

        public ReportSubcontractorAssociation()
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
        public global::System.Int64 SubcontractorId
        {
            get
            {
                return _SubcontractorId;
            }
            set
            {
                if (_SubcontractorId != value)
                {
                    this.ReportPropertyChanging("SubcontractorId");
                    _SubcontractorId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("SubcontractorId");
                }
            }
        }
        private global::System.Int64 _SubcontractorId;

        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "ReportReportSubcontractorAssociation", "Report")]
        public Report Report
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Report>("BrightPayModel.ReportReportSubcontractorAssociation", "Report").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Report>("BrightPayModel.ReportReportSubcontractorAssociation", "Report").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Report>("BrightPayModel.ReportReportSubcontractorAssociation", "Report");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Report>("BrightPayModel.ReportReportSubcontractorAssociation", "Report", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorReportSubcontractorAssociation", "Subcontractor")]
        public Subcontractor Subcontractor
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subcontractor>("BrightPayModel.SubcontractorReportSubcontractorAssociation", "Subcontractor").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subcontractor>("BrightPayModel.SubcontractorReportSubcontractorAssociation", "Subcontractor").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Subcontractor> SubcontractorReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subcontractor>("BrightPayModel.SubcontractorReportSubcontractorAssociation", "Subcontractor");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Subcontractor>("BrightPayModel.SubcontractorReportSubcontractorAssociation", "Subcontractor", value);
                }
            }
        }

        #endregion

        #region IHasCollectionTracking Members

        void IHasCollectionTracking.InitializeCollectionTracking()
        {
            ReportReference.AssociationChanged += (s,a) => OnPropertyChanged("Report");
            SubcontractorReference.AssociationChanged += (s,a) => OnPropertyChanged("Subcontractor");
        }

        #endregion
    }
    
    #endregion
    
}
