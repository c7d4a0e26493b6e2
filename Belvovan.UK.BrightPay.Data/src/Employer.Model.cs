using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The Employer entity of the BrightPayModel: its key, name, address, tax office references and
    /// the gateway credentials submissions are sent with.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "Employer")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class Employer : EntityObject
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
                    _Guid = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Guid");
                }
            }
        }
        private string _Guid;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine1
        {
            get
            {
                return _AddressLine1;
            }
            set
            {
                if (_AddressLine1 != value)
                {
                    ReportPropertyChanging("AddressLine1");
                    _AddressLine1 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine1");
                }
            }
        }
        private string _AddressLine1;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine2
        {
            get
            {
                return _AddressLine2;
            }
            set
            {
                if (_AddressLine2 != value)
                {
                    ReportPropertyChanging("AddressLine2");
                    _AddressLine2 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine2");
                }
            }
        }
        private string _AddressLine2;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine3
        {
            get
            {
                return _AddressLine3;
            }
            set
            {
                if (_AddressLine3 != value)
                {
                    ReportPropertyChanging("AddressLine3");
                    _AddressLine3 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine3");
                }
            }
        }
        private string _AddressLine3;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AddressLine4
        {
            get
            {
                return _AddressLine4;
            }
            set
            {
                if (_AddressLine4 != value)
                {
                    ReportPropertyChanging("AddressLine4");
                    _AddressLine4 = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AddressLine4");
                }
            }
        }
        private string _AddressLine4;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PostCode
        {
            get
            {
                return _PostCode;
            }
            set
            {
                if (_PostCode != value)
                {
                    ReportPropertyChanging("PostCode");
                    _PostCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PostCode");
                }
            }
        }
        private string _PostCode;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EmployerPayeOfficeNumber
        {
            get
            {
                return _EmployerPayeOfficeNumber;
            }
            set
            {
                if (_EmployerPayeOfficeNumber != value)
                {
                    ReportPropertyChanging("EmployerPayeOfficeNumber");
                    _EmployerPayeOfficeNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EmployerPayeOfficeNumber");
                }
            }
        }
        private string _EmployerPayeOfficeNumber;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EmployerPayeReferenceNumber
        {
            get
            {
                return _EmployerPayeReferenceNumber;
            }
            set
            {
                if (_EmployerPayeReferenceNumber != value)
                {
                    ReportPropertyChanging("EmployerPayeReferenceNumber");
                    _EmployerPayeReferenceNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EmployerPayeReferenceNumber");
                }
            }
        }
        private string _EmployerPayeReferenceNumber;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string AccountsOfficeReference
        {
            get
            {
                return _AccountsOfficeReference;
            }
            set
            {
                if (_AccountsOfficeReference != value)
                {
                    ReportPropertyChanging("AccountsOfficeReference");
                    _AccountsOfficeReference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("AccountsOfficeReference");
                }
            }
        }
        private string _AccountsOfficeReference;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Utr
        {
            get
            {
                return _Utr;
            }
            set
            {
                if (_Utr != value)
                {
                    ReportPropertyChanging("Utr");
                    _Utr = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Utr");
                }
            }
        }
        private string _Utr;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string HmrcSenderId
        {
            get
            {
                return _HmrcSenderId;
            }
            set
            {
                if (_HmrcSenderId != value)
                {
                    ReportPropertyChanging("HmrcSenderId");
                    _HmrcSenderId = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HmrcSenderId");
                }
            }
        }
        private string _HmrcSenderId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string HmrcPassword
        {
            get
            {
                return _HmrcPassword;
            }
            set
            {
                if (_HmrcPassword != value)
                {
                    ReportPropertyChanging("HmrcPassword");
                    _HmrcPassword = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HmrcPassword");
                }
            }
        }
        private string _HmrcPassword;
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

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string FinalisedTo
        {
            get
            {
                return _FinalisedTo;
            }
            set
            {
                if (_FinalisedTo != value)
                {
                    ReportPropertyChanging("FinalisedTo");
                    _FinalisedTo = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("FinalisedTo");
                }
            }
        }
        private string _FinalisedTo;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsSmallEmployersRelief
        {
            get
            {
                return _IsSmallEmployersRelief;
            }
            set
            {
                if (_IsSmallEmployersRelief != value)
                {
                    ReportPropertyChanging("IsSmallEmployersRelief");
                    _IsSmallEmployersRelief = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSmallEmployersRelief");
                }
            }
        }
        private bool _IsSmallEmployersRelief;

        /// <summary>
        /// The employer's CIS submissions ready to send are left out of the file's unsent CIS
        /// submission count (the CIS Submissions page's Send menu).
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsExcludedFromUnsentSubmissionCount
        {
            get
            {
                return _IsExcludedFromUnsentSubmissionCount;
            }
            set
            {
                if (_IsExcludedFromUnsentSubmissionCount != value)
                {
                    ReportPropertyChanging("IsExcludedFromUnsentSubmissionCount");
                    _IsExcludedFromUnsentSubmissionCount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsExcludedFromUnsentSubmissionCount");
                }
            }
        }
        private bool _IsExcludedFromUnsentSubmissionCount;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public BenefitTaxAccountingMethod BenefitTaxAccountingMethod
        {
            get
            {
                return _BenefitTaxAccountingMethod;
            }
            set
            {
                if (_BenefitTaxAccountingMethod != value)
                {
                    ReportPropertyChanging("BenefitTaxAccountingMethod");
                    _BenefitTaxAccountingMethod = value;
                    ReportPropertyChanged("BenefitTaxAccountingMethod");
                }
            }
        }
        private BenefitTaxAccountingMethod _BenefitTaxAccountingMethod = BenefitTaxAccountingMethod.P11d;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string CotaxReference
        {
            get
            {
                return _CotaxReference;
            }
            set
            {
                if (_CotaxReference != value)
                {
                    ReportPropertyChanging("CotaxReference");
                    _CotaxReference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CotaxReference");
                }
            }
        }
        private string _CotaxReference;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PayrollGivingReference
        {
            get
            {
                return _PayrollGivingReference;
            }
            set
            {
                if (_PayrollGivingReference != value)
                {
                    ReportPropertyChanging("PayrollGivingReference");
                    _PayrollGivingReference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PayrollGivingReference");
                }
            }
        }
        private string _PayrollGivingReference;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public EmployerProfile Profile
        {
            get
            {
                return _Profile;
            }
            set
            {
                if (_Profile != value)
                {
                    ReportPropertyChanging("Profile");
                    _Profile = value;
                    ReportPropertyChanged("Profile");
                }
            }
        }
        private EmployerProfile _Profile;

        #endregion

        #region Backing fields of the properties in Employer.cs, Employer.ClientAndCloudSettings.cs and Employer.Designer.cs

        private decimal _NumberOfAnnualLeaveDaysInYear;
        private decimal _NumberOfHoursInDay;
        private MinimumWageProfile _MinimumWageProfile;
        private bool _IsMinimumWageFlagEnabled;
        private bool _IsZeroPayTaxRefundWithheld;
        private bool _IsUsingAlternateSickPayScheme;
        private bool _IsExcludeZeroAmountsInCis300;
        private bool _IsWorksNumbersGenerated;
        private string _WorksNumberGenerationPrefix;
        private WorksNumberGenerationMethod _WorksNumberGenerationMethod;
        private int _WorksNumberGenerationMinNumber;
        private int _WorksNumberGenerationMinLength;
        private string _WorksNumberGenerationSuffix;
        private Nullable<DateTime> _AeStagingDate;
        private Nullable<DateTime> _AeReenrolmentDate;
        private AeDuty _AeDuty;
        private Nullable<DateTime> _AeMostRecentRegistrationDate;
        private string _AeLetterSalutation;
        private string _AeLetterSignatory;
        private Nullable<int> _AeLetterEmployerLogoDisplay;
        private Nullable<int> _AeLetterEmployerNameDisplay;
        private int _AeLetterDateDisplay;
        private int _AeLetterPaddingLines;
        private bool _AeIsPostponementLetterFlagEnabled;
        private bool _AeIsEnrolmentLetterFlagEnabled;
        private bool _AeIsCanOptInLetterFlagEnabled;
        private TaxPeriodTypeId _SubcontractorTaxPeriodTypeId;
        private PaymentMethod _SubcontractorPaymentMethod;
        private bool _IsClaimingEmploymentAllowance;
        private bool _IsEmploymentAllowancePromptEnabled;
        private decimal _EmploymentAllowanceLimit;
        private string _ClientContactName;
        private string _ClientContactPhone;
        private string _ClientContactEmail;

        private string _ClientContactNameAlt;
        private string _ClientContactPhoneAlt;
        private string _ClientContactEmailAlt;
        private string _ClientLabelColour;
        private string _ClientManager;
        private string _ClientStatus;
        private System.DateTime? _ClientDueDate;
        private bool _ClientIsFinalFpsDone;
        private bool _ClientIsP60Done;
        private bool _ClientIsP11dDone;
        private string _EncryptedClientPassword;
        private string _ClientNotes;
        private string _CloudId;
        private long _CloudRequestSequence;
        private CloudDocumentAvailability _CloudPayslipAvailability;
        private int _CloudPayslipAvailabilityDay;
        private string _CloudPayslipAvailabilityTime = string.Empty;
        private bool _CloudIsLinkReminderDisabled;
        private CloudDocumentAvailability _CloudYearEndStatementAvailability;
        private int _CloudYearEndStatementAvailabilityDay;
        private string _CloudYearEndStatementAvailabilityTime = string.Empty;
        private CloudDocumentAvailability _CloudBenefitsStatementAvailability;
        private int _CloudBenefitsStatementAvailabilityDay;
        private string _CloudBenefitsStatementAvailabilityTime = string.Empty;
        private long _P6OrP6BCodingNoticeSkipToSequenceNumber;
        private long _P9CodingNoticeSkipToSequenceNumber;
        private long _SL1CodingNoticeSkipToSequenceNumber;
        private long _SL2CodingNoticeSkipToSequenceNumber;
        private long _PGL1CodingNoticeSkipToSequenceNumber;
        private long _PGL2CodingNoticeSkipToSequenceNumber;
        private string _PeriodPaymentDescriptionOnPayslip = string.Empty;
        private string _DailyPaymentDescriptionOnPayslip = string.Empty;
        private string _HourlyPaymentDescriptionOnPayslip = string.Empty;
        private string _PiecePaymentDescriptionOnPayslip = string.Empty;
        private string _AdditionDescriptionOnPayslip = string.Empty;
        private string _DeductionDescriptionOnPayslip = string.Empty;
        private global::System.Boolean _PayslipIsPayDateIncluded;
        private global::System.Boolean _PayslipIsNotesIncluded;
        private global::System.Boolean _PayslipIsBrightPayLogoIncluded;
        private global::System.Boolean _PayslipIsIgnoringZeroAmounts;
        private global::System.Boolean _PayslipIsIgnoringZeroPayslips;
        private global::System.String _PayslipPrintTemplate = string.Empty;
        private global::System.String _PayslipEmailTemplate = string.Empty;
        private global::System.String _PayslipEmailReplyTo;
        private global::System.String _PayslipEmailCc;
        private global::System.String _PayslipEmailSubject;
        private global::System.String _PayslipEmailBody;
        private global::System.String _PayslipExportTemplate = string.Empty;
        private global::System.String _PayslipExportFileName = string.Empty;
        private global::System.Boolean _P45IsPart1Included;
        private global::System.Boolean _P45IsPart1AIncluded;
        private global::System.Boolean _P45IsPart2Included;
        private global::System.Boolean _P45IsPart3Included;
        private global::System.String _P45PrintTemplate = string.Empty;
        private global::System.String _P45EmailTemplate = string.Empty;
        private global::System.String _P45EmailSubject;
        private global::System.String _P45EmailBody;
        private global::System.String _P45ExportTemplate = string.Empty;
        private global::System.String _P45ExportFileName = string.Empty;
        private global::System.Boolean _P60IsIgnoringUnpaidEmployees;
        private global::System.String _P60PrintTemplate = string.Empty;
        private global::System.String _P60EmailTemplate = string.Empty;
        private global::System.String _P60EmailSubject;
        private global::System.String _P60EmailBody;
        private global::System.String _P60ExportTemplate = string.Empty;
        private global::System.String _P60ExportFileName = string.Empty;
        private global::System.String _P11DEmailSubject;
        private global::System.String _P11DEmailBody;
        private global::System.String _P11DExportFileName = string.Empty;
        private global::System.String _SubcontractorPayslipPrintTemplate = string.Empty;
        private global::System.String _SubcontractorPayslipEmailTemplate = string.Empty;
        private global::System.String _SubcontractorPayslipEmailSubject;
        private global::System.String _SubcontractorPayslipEmailBody;
        private global::System.String _SubcontractorPayslipExportTemplate = string.Empty;

        #endregion

        private bool _isConvertingAnnualLeaveAllowance;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal AnnualLeaveWeeksAllowance
        {
            get
            {
                return _AnnualLeaveWeeksAllowance;
            }
            set
            {
                if (_AnnualLeaveWeeksAllowance != value)
                {
                    ReportPropertyChanging("AnnualLeaveWeeksAllowance");
                    _AnnualLeaveWeeksAllowance = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualLeaveWeeksAllowance");
                }
            }
        }
        private decimal _AnnualLeaveWeeksAllowance;
        /// <summary>
        /// Set on an employer being made up before it joins a context, so that its annual leave
        /// allowance is converted as it is set.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        public bool IsDetachedNewEmployer { get; set; }

        /// <summary>
        /// Set on the employer an importer reads from the previous year's data file.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        public bool IsImportFromPreviousYear { get; set; }

        [global::System.Xml.Serialization.XmlIgnore]
        public Dictionary<string, object> AttributesDictionary { get; set; }

        /// <summary>
        /// The cloud's type of the same values as CloudPayslipAvailability.
        /// </summary>
        global::Belvovan.BrightPay.Cloud.Data.CloudDocumentAvailability IEmployer.CloudPayslipAvailability
        {
            get => (global::Belvovan.BrightPay.Cloud.Data.CloudDocumentAvailability)CloudPayslipAvailability;
            set => CloudPayslipAvailability = (CloudDocumentAvailability)value;
        }

        /// <summary>
        /// Hands each employee of the request to that employee, found by its Guid; an employee the
        /// file does not hold is reported on the request.
        /// </summary>
        public void ProcessPadRequest(IContext context, ClientPadRequestModel padRequest)
        {
            foreach (ClientPadRequestEmployee padEmployee in padRequest.Employees ?? new List<ClientPadRequestEmployee>())
            {
                IEmployee employee = context.Employees.FirstOrDefault(e => string.Equals(e.Guid, padEmployee.GUID, StringComparison.OrdinalIgnoreCase));
                if (employee == null)
                {
                    padRequest.AddError($"Unable to locate employee '{padEmployee.EmployeeName}'.");
                    continue;
                }

                employee.ProcessPadRequest(padRequest, padEmployee);
            }
        }

        void IOnSaving.OnSaving(Entities entities, ObjectStateEntry entry)
        {
            if (AttributesDictionary != null)
            {
                Attributes = CollectionUtilities.Serialise(AttributesDictionary, false);
            }
        }

        void IOnReverting.OnReverting(Entities entities)
        {
        }

        void IOnReverting.OnReverted(Entities entities)
        {
            AttributesDictionary = null;
        }

        /// <summary>
        /// The employer's PAYE reference as HMRC writes it: office number, "/", reference number.
        /// </summary>
        public string FullPayeReference => string.IsNullOrEmpty(EmployerPayeOfficeNumber) && string.IsNullOrEmpty(EmployerPayeReferenceNumber) ? null : EmployerPayeOfficeNumber + "/" + EmployerPayeReferenceNumber;

        public Employer()
        {
            _Guid = System.Guid.NewGuid().ToString();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
