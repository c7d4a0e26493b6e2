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
    /// Where the contribution stands in its submission to the pension provider.
    /// </summary>
    public partial class AeContribution
    {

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
        public AeSubmissionStatus SubmissionStatus
        {
            get
            {
                return _SubmissionStatus;
            }
            set
            {
                if (_SubmissionStatus != value)
                {
                    ReportPropertyChanging("SubmissionStatus");
                    _SubmissionStatus = value;
                    ReportPropertyChanged("SubmissionStatus");
                }
            }
        }
        private AeSubmissionStatus _SubmissionStatus;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? SubmissionDate
        {
            get
            {
                return _SubmissionDate;
            }
            set
            {
                if (_SubmissionDate != value)
                {
                    ReportPropertyChanging("SubmissionDate");
                    _SubmissionDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SubmissionDate");
                }
            }
        }
        private DateTime? _SubmissionDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsCisError
        {
            get
            {
                return _IsCisError;
            }
            set
            {
                if (_IsCisError != value)
                {
                    ReportPropertyChanging("IsCisError");
                    _IsCisError = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsCisError");
                }
            }
        }
        private bool _IsCisError;

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeContributionsSubmissionAeContribution", "AeContributionsSubmission")]
        public AeContributionsSubmission Submission
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeContributionsSubmission>("BrightPayModel.AeContributionsSubmissionAeContribution", "AeContributionsSubmission").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeContributionsSubmission>("BrightPayModel.AeContributionsSubmissionAeContribution", "AeContributionsSubmission").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<AeContributionsSubmission> SubmissionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeContributionsSubmission>("BrightPayModel.AeContributionsSubmissionAeContribution", "AeContributionsSubmission");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AeContributionsSubmission>("BrightPayModel.AeContributionsSubmissionAeContribution", "AeContributionsSubmission", value);
                }
            }
        }

    }
}
