using System;
using System.ComponentModel;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A request sent to, or a response read from, a pension provider's web service: its body and its attributes (the
    /// message type, HTTP status, request status and the provider's own keys).
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "AeWebServiceMessage")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class AeWebServiceMessage : EntityObject, IEntity
    {

        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long AeWebServiceThreadId
        {
            get
            {
                return _AeWebServiceThreadId;
            }
            set
            {
                if (_AeWebServiceThreadId != value)
                {
                    ReportPropertyChanging("AeWebServiceThreadId");
                    _AeWebServiceThreadId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeWebServiceThreadId");
                }
            }
        }
        private long _AeWebServiceThreadId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                if (_Date != value)
                {
                    ReportPropertyChanging("Date");
                    _Date = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Date");
                }
            }
        }
        private DateTime _Date;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Content
        {
            get
            {
                return _Content;
            }
            set
            {
                if (_Content != value)
                {
                    ReportPropertyChanging("Content");
                    _Content = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Content");
                }
            }
        }
        private string _Content;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Attributes
        {
            get
            {
                return _Attributes;
            }
            set
            {
                if (_Attributes != value)
                {
                    ReportPropertyChanging("Attributes");
                    _Attributes = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Attributes");
                }
            }
        }
        private string _Attributes;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeWebServiceThreadAeWebServiceMessage", "AeWebServiceThread")]
        public AeWebServiceThread Thread
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeWebServiceThread>("BrightPayModel.AeWebServiceThreadAeWebServiceMessage", "AeWebServiceThread").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeWebServiceThread>("BrightPayModel.AeWebServiceThreadAeWebServiceMessage", "AeWebServiceThread").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<AeWebServiceThread> ThreadReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeWebServiceThread>("BrightPayModel.AeWebServiceThreadAeWebServiceMessage", "AeWebServiceThread");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AeWebServiceThread>("BrightPayModel.AeWebServiceThreadAeWebServiceMessage", "AeWebServiceThread", value);
                }
            }
        }

        #endregion

    }
}
