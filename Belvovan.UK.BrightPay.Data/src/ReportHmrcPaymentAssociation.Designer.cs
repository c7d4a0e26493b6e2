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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="ReportHmrcPaymentAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class ReportHmrcPaymentAssociation : EntityObject, IHasCollectionTracking
    {
        private bool _isReloadingEntityCollection;

        public ReportHmrcPaymentAssociation()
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
        public global::System.Int64 HmrcPaymentId
        {
            get
            {
                return _HmrcPaymentId;
            }
            set
            {
                if (_HmrcPaymentId != value)
                {
                    this.ReportPropertyChanging("HmrcPaymentId");
                    _HmrcPaymentId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("HmrcPaymentId");
                }
            }
        }
        private global::System.Int64 _HmrcPaymentId;

        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "ReportReportHmrcPaymentAssociation", "Report")]
        public Report Report
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Report>("BrightPayModel.ReportReportHmrcPaymentAssociation", "Report").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Report>("BrightPayModel.ReportReportHmrcPaymentAssociation", "Report").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Report>("BrightPayModel.ReportReportHmrcPaymentAssociation", "Report");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Report>("BrightPayModel.ReportReportHmrcPaymentAssociation", "Report", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "HmrcPaymentReportHmrcPaymentAssociation", "HmrcPayment")]
        public HmrcPayment HmrcPayment
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HmrcPayment>("BrightPayModel.HmrcPaymentReportHmrcPaymentAssociation", "HmrcPayment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HmrcPayment>("BrightPayModel.HmrcPaymentReportHmrcPaymentAssociation", "HmrcPayment").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<HmrcPayment> HmrcPaymentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HmrcPayment>("BrightPayModel.HmrcPaymentReportHmrcPaymentAssociation", "HmrcPayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HmrcPayment>("BrightPayModel.HmrcPaymentReportHmrcPaymentAssociation", "HmrcPayment", value);
                }
            }
        }

        #endregion

        #region IHasCollectionTracking Members

        void IHasCollectionTracking.InitializeCollectionTracking()
        {
            ReportReference.AssociationChanged += (s,a) => OnPropertyChanged("Report");
            HmrcPaymentReference.AssociationChanged += (s,a) => OnPropertyChanged("HmrcPayment");
        }

        #endregion
    }
    
    #endregion
    
}
