using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The auto enrolment of an employee into a qualifying pension scheme, made on a payslip.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "AeEnrolment")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class AeEnrolment : EntityObject, IEntity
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
        public long? AeQualifyingSchemeId
        {
            get
            {
                return _AeQualifyingSchemeId;
            }
            set
            {
                if (_AeQualifyingSchemeId != value)
                {
                    ReportPropertyChanging("AeQualifyingSchemeId");
                    _AeQualifyingSchemeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeQualifyingSchemeId");
                }
            }
        }
        private long? _AeQualifyingSchemeId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? ImportedId
        {
            get
            {
                return _ImportedId;
            }
            set
            {
                if (_ImportedId != value)
                {
                    ReportPropertyChanging("ImportedId");
                    _ImportedId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ImportedId");
                }
            }
        }
        private long? _ImportedId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long EmployeeId
        {
            get
            {
                return _EmployeeId;
            }
            set
            {
                if (_EmployeeId != value)
                {
                    ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeId");
                }
            }
        }
        private long _EmployeeId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public AeWorkerCategory? OverridingAeWorkerCategory
        {
            get
            {
                return _OverridingAeWorkerCategory;
            }
            set
            {
                if (_OverridingAeWorkerCategory != value)
                {
                    ReportPropertyChanging("OverridingAeWorkerCategory");
                    _OverridingAeWorkerCategory = value;
                    ReportPropertyChanged("OverridingAeWorkerCategory");
                }
            }
        }
        private AeWorkerCategory? _OverridingAeWorkerCategory;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? AssessmentDate
        {
            get
            {
                return _AssessmentDate;
            }
            set
            {
                if (_AssessmentDate != value)
                {
                    ReportPropertyChanging("AssessmentDate");
                    _AssessmentDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AssessmentDate");
                }
            }
        }
        private DateTime? _AssessmentDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? DeferralDate
        {
            get
            {
                return _DeferralDate;
            }
            set
            {
                if (_DeferralDate != value)
                {
                    ReportPropertyChanging("DeferralDate");
                    _DeferralDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DeferralDate");
                }
            }
        }
        private DateTime? _DeferralDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? EnrolmentDate
        {
            get
            {
                return _EnrolmentDate;
            }
            set
            {
                if (_EnrolmentDate != value)
                {
                    ReportPropertyChanging("EnrolmentDate");
                    _EnrolmentDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EnrolmentDate");
                }
            }
        }
        private DateTime? _EnrolmentDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? OptInDate
        {
            get
            {
                return _OptInDate;
            }
            set
            {
                if (_OptInDate != value)
                {
                    ReportPropertyChanging("OptInDate");
                    _OptInDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OptInDate");
                }
            }
        }
        private DateTime? _OptInDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? JoinDate
        {
            get
            {
                return _JoinDate;
            }
            set
            {
                if (_JoinDate != value)
                {
                    ReportPropertyChanging("JoinDate");
                    _JoinDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("JoinDate");
                }
            }
        }
        private DateTime? _JoinDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? OptOutDate
        {
            get
            {
                return _OptOutDate;
            }
            set
            {
                if (_OptOutDate != value)
                {
                    ReportPropertyChanging("OptOutDate");
                    _OptOutDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OptOutDate");
                }
            }
        }
        private DateTime? _OptOutDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string OptOutReference
        {
            get
            {
                return _OptOutReference;
            }
            set
            {
                if (_OptOutReference != value)
                {
                    ReportPropertyChanging("OptOutReference");
                    _OptOutReference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OptOutReference");
                }
            }
        }
        private string _OptOutReference;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? CessationDate
        {
            get
            {
                return _CessationDate;
            }
            set
            {
                if (_CessationDate != value)
                {
                    ReportPropertyChanging("CessationDate");
                    _CessationDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CessationDate");
                }
            }
        }
        private DateTime? _CessationDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsPostponementLetterSent
        {
            get
            {
                return _IsPostponementLetterSent;
            }
            set
            {
                if (_IsPostponementLetterSent != value)
                {
                    ReportPropertyChanging("IsPostponementLetterSent");
                    _IsPostponementLetterSent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPostponementLetterSent");
                }
            }
        }
        private bool _IsPostponementLetterSent;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsEnrolmentLetterSent
        {
            get
            {
                return _IsEnrolmentLetterSent;
            }
            set
            {
                if (_IsEnrolmentLetterSent != value)
                {
                    ReportPropertyChanging("IsEnrolmentLetterSent");
                    _IsEnrolmentLetterSent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEnrolmentLetterSent");
                }
            }
        }
        private bool _IsEnrolmentLetterSent;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? CloudPostponementLetterAvailabilityDate
        {
            get
            {
                return _CloudPostponementLetterAvailabilityDate;
            }
            set
            {
                if (_CloudPostponementLetterAvailabilityDate != value)
                {
                    ReportPropertyChanging("CloudPostponementLetterAvailabilityDate");
                    _CloudPostponementLetterAvailabilityDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudPostponementLetterAvailabilityDate");
                }
            }
        }
        private DateTime? _CloudPostponementLetterAvailabilityDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? CloudEnrolmentLetterAvailabilityDate
        {
            get
            {
                return _CloudEnrolmentLetterAvailabilityDate;
            }
            set
            {
                if (_CloudEnrolmentLetterAvailabilityDate != value)
                {
                    ReportPropertyChanging("CloudEnrolmentLetterAvailabilityDate");
                    _CloudEnrolmentLetterAvailabilityDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudEnrolmentLetterAvailabilityDate");
                }
            }
        }
        private DateTime? _CloudEnrolmentLetterAvailabilityDate;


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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string ExternalIdentifier
        {
            get
            {
                return _ExternalIdentifier;
            }
            set
            {
                if (_ExternalIdentifier != value)
                {
                    ReportPropertyChanging("ExternalIdentifier");
                    _ExternalIdentifier = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ExternalIdentifier");
                }
            }
        }
        private string _ExternalIdentifier;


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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsStartedInPreviousYear
        {
            get
            {
                return _IsStartedInPreviousYear;
            }
            set
            {
                if (_IsStartedInPreviousYear != value)
                {
                    ReportPropertyChanging("IsStartedInPreviousYear");
                    _IsStartedInPreviousYear = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsStartedInPreviousYear");
                }
            }
        }
        private bool _IsStartedInPreviousYear;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeEnrolmentPayslip", "Payslip")]
        public EntityCollection<Payslip> Payslips
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Payslip>("BrightPayModel.AeEnrolmentPayslip", "Payslip");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Payslip>("BrightPayModel.AeEnrolmentPayslip", "Payslip", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeQualifyingSchemeAeEnrolment", "AeQualifyingScheme")]
        public AeQualifyingScheme Scheme
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeQualifyingScheme>("BrightPayModel.AeQualifyingSchemeAeEnrolment", "AeQualifyingScheme").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeQualifyingScheme>("BrightPayModel.AeQualifyingSchemeAeEnrolment", "AeQualifyingScheme").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<AeQualifyingScheme> SchemeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeQualifyingScheme>("BrightPayModel.AeQualifyingSchemeAeEnrolment", "AeQualifyingScheme");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AeQualifyingScheme>("BrightPayModel.AeQualifyingSchemeAeEnrolment", "AeQualifyingScheme", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeAeEnrolment", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAeEnrolment", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeAeEnrolment", "Employee").Value = value;
            }
        }

        #endregion
    }
}
