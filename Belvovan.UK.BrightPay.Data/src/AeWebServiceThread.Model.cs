using System;
using System.ComponentModel;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.UK.BrightPay.Data;

[assembly: EdmRelationship("BrightPayModel", "AeAccountAeWebServiceThread", "AeAccount", RelationshipMultiplicity.ZeroOrOne, typeof(AeAccount), "AeWebServiceThread", RelationshipMultiplicity.Many, typeof(AeWebServiceThread), true)]
[assembly: EdmRelationship("BrightPayModel", "AeContributionsSubmissionAeWebServiceThread", "AeContributionsSubmission", RelationshipMultiplicity.ZeroOrOne, typeof(AeContributionsSubmission), "AeWebServiceThread", RelationshipMultiplicity.Many, typeof(AeWebServiceThread), true)]
[assembly: EdmRelationship("BrightPayModel", "AeWebServiceThreadAeWebServiceMessage", "AeWebServiceThread", RelationshipMultiplicity.One, typeof(AeWebServiceThread), "AeWebServiceMessage", RelationshipMultiplicity.Many, typeof(AeWebServiceMessage), true)]

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// One exchange with a pension provider's web service: the request that starts it, the provider's answers and the
    /// requests that poll for them, kept as messages in the order they were made.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "AeWebServiceThread")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class AeWebServiceThread : EntityObject, IEntity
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

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? AeAccountId
        {
            get
            {
                return _AeAccountId;
            }
            set
            {
                if (_AeAccountId != value)
                {
                    ReportPropertyChanging("AeAccountId");
                    _AeAccountId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeAccountId");
                }
            }
        }
        private long? _AeAccountId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? AeContributionsSubmissionId
        {
            get
            {
                return _AeContributionsSubmissionId;
            }
            set
            {
                if (_AeContributionsSubmissionId != value)
                {
                    ReportPropertyChanging("AeContributionsSubmissionId");
                    _AeContributionsSubmissionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeContributionsSubmissionId");
                }
            }
        }
        private long? _AeContributionsSubmissionId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public AeWebServiceThreadType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                if (_Type != value)
                {
                    ReportPropertyChanging("Type");
                    _Type = value;
                    ReportPropertyChanged("Type");
                }
            }
        }
        private AeWebServiceThreadType _Type;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsComplete
        {
            get
            {
                return _IsComplete;
            }
            set
            {
                if (_IsComplete != value)
                {
                    ReportPropertyChanging("IsComplete");
                    _IsComplete = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsComplete");
                }
            }
        }
        private bool _IsComplete;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeAccountAeWebServiceThread", "AeAccount")]
        public AeAccount Account
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeAccount>("BrightPayModel.AeAccountAeWebServiceThread", "AeAccount").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeAccount>("BrightPayModel.AeAccountAeWebServiceThread", "AeAccount").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<AeAccount> AccountReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeAccount>("BrightPayModel.AeAccountAeWebServiceThread", "AeAccount");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AeAccount>("BrightPayModel.AeAccountAeWebServiceThread", "AeAccount", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeContributionsSubmissionAeWebServiceThread", "AeContributionsSubmission")]
        public AeContributionsSubmission Submission
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeContributionsSubmission>("BrightPayModel.AeContributionsSubmissionAeWebServiceThread", "AeContributionsSubmission").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeContributionsSubmission>("BrightPayModel.AeContributionsSubmissionAeWebServiceThread", "AeContributionsSubmission").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<AeContributionsSubmission> SubmissionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeContributionsSubmission>("BrightPayModel.AeContributionsSubmissionAeWebServiceThread", "AeContributionsSubmission");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AeContributionsSubmission>("BrightPayModel.AeContributionsSubmissionAeWebServiceThread", "AeContributionsSubmission", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeWebServiceThreadAeWebServiceMessage", "AeWebServiceMessage")]
        public EntityCollection<AeWebServiceMessage> Messages
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeWebServiceMessage>("BrightPayModel.AeWebServiceThreadAeWebServiceMessage", "AeWebServiceMessage");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AeWebServiceMessage>("BrightPayModel.AeWebServiceThreadAeWebServiceMessage", "AeWebServiceMessage", value);
                }
            }
        }

        #endregion

    }
}
