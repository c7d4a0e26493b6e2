using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The employer's account with an auto enrolment pension provider, holding its qualifying schemes.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "AeAccount")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class AeAccount : EntityObject, IEntity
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
        public string Guid
        {
            get
            {
                return _Guid;
            }
            set
            {
                if (_Guid != value)
                {
                    ReportPropertyChanging("Guid");
                    _Guid = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Guid");
                }
            }
        }
        private string _Guid;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public AeAccountType Type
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
        private AeAccountType _Type;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Reference
        {
            get
            {
                return _Reference;
            }
            set
            {
                if (_Reference != value)
                {
                    ReportPropertyChanging("Reference");
                    _Reference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Reference");
                }
            }
        }
        private string _Reference;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public AeAccountSubmissionMethod SubmissionMethod
        {
            get
            {
                return _SubmissionMethod;
            }
            set
            {
                if (_SubmissionMethod != value)
                {
                    ReportPropertyChanging("SubmissionMethod");
                    _SubmissionMethod = value;
                    ReportPropertyChanged("SubmissionMethod");
                }
            }
        }
        private AeAccountSubmissionMethod _SubmissionMethod;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string ApiUserId
        {
            get
            {
                return _ApiUserId;
            }
            set
            {
                if (_ApiUserId != value)
                {
                    ReportPropertyChanging("ApiUserId");
                    _ApiUserId = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ApiUserId");
                }
            }
        }
        private string _ApiUserId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EncryptedApiPassword
        {
            get
            {
                return _EncryptedApiPassword;
            }
            set
            {
                if (_EncryptedApiPassword != value)
                {
                    ReportPropertyChanging("EncryptedApiPassword");
                    _EncryptedApiPassword = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EncryptedApiPassword");
                }
            }
        }
        private string _EncryptedApiPassword;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public AeEnrolmentSubmissionStatus EnrolmentSubmissionStatus
        {
            get
            {
                return _EnrolmentSubmissionStatus;
            }
            set
            {
                if (_EnrolmentSubmissionStatus != value)
                {
                    ReportPropertyChanging("EnrolmentSubmissionStatus");
                    _EnrolmentSubmissionStatus = value;
                    ReportPropertyChanged("EnrolmentSubmissionStatus");
                }
            }
        }
        private AeEnrolmentSubmissionStatus _EnrolmentSubmissionStatus;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsIgnoringValidateSetupErrors
        {
            get
            {
                return _IsIgnoringValidateSetupErrors;
            }
            set
            {
                if (_IsIgnoringValidateSetupErrors != value)
                {
                    ReportPropertyChanging("IsIgnoringValidateSetupErrors");
                    _IsIgnoringValidateSetupErrors = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsIgnoringValidateSetupErrors");
                }
            }
        }
        private bool _IsIgnoringValidateSetupErrors;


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
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeAccountAeQualifyingScheme", "AeQualifyingScheme")]
        public EntityCollection<AeQualifyingScheme> Schemes
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeQualifyingScheme>("BrightPayModel.AeAccountAeQualifyingScheme", "AeQualifyingScheme");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AeQualifyingScheme>("BrightPayModel.AeAccountAeQualifyingScheme", "AeQualifyingScheme", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeAccountAeContributionsSubmission", "AeContributionsSubmission")]
        public EntityCollection<AeContributionsSubmission> ContributionsSubmissions
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeContributionsSubmission>("BrightPayModel.AeAccountAeContributionsSubmission", "AeContributionsSubmission");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AeContributionsSubmission>("BrightPayModel.AeAccountAeContributionsSubmission", "AeContributionsSubmission", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeAccountAeWebServiceThread", "AeWebServiceThread")]
        public EntityCollection<AeWebServiceThread> WebServiceThreads
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeWebServiceThread>("BrightPayModel.AeAccountAeWebServiceThread", "AeWebServiceThread");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AeWebServiceThread>("BrightPayModel.AeAccountAeWebServiceThread", "AeWebServiceThread", value);
                }
            }
        }

        #endregion
    }
}
