using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A subcontractor paid under the Construction Industry Scheme: identity, verification,
    /// rates, payment details and its payslips, one per tax period.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "Subcontractor")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class Subcontractor : EntityObject, IEntityWithContext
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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public byte[] Image
        {
            get
            {
                return _Image;
            }
            set
            {
                if (_Image != value)
                {
                    ReportPropertyChanging("Image");
                    _Image = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Image");
                }
            }
        }
        private byte[] _Image;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string TradingName
        {
            get
            {
                return _TradingName;
            }
            set
            {
                if (_TradingName != value)
                {
                    ReportPropertyChanging("TradingName");
                    _TradingName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TradingName");
                }
            }
        }
        private string _TradingName;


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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public SubcontractorType Type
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
                    _Type = (SubcontractorType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("Type");
                }
            }
        }
        private SubcontractorType _Type;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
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
                    _Name = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string MiddleName
        {
            get
            {
                return _MiddleName;
            }
            set
            {
                if (_MiddleName != value)
                {
                    ReportPropertyChanging("MiddleName");
                    _MiddleName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("MiddleName");
                }
            }
        }
        private string _MiddleName;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Surname
        {
            get
            {
                return _Surname;
            }
            set
            {
                if (_Surname != value)
                {
                    ReportPropertyChanging("Surname");
                    _Surname = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Surname");
                }
            }
        }
        private string _Surname;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Nino
        {
            get
            {
                return _Nino;
            }
            set
            {
                if (_Nino != value)
                {
                    ReportPropertyChanging("Nino");
                    _Nino = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Nino");
                }
            }
        }
        private string _Nino;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string CompanyName
        {
            get
            {
                return _CompanyName;
            }
            set
            {
                if (_CompanyName != value)
                {
                    ReportPropertyChanging("CompanyName");
                    _CompanyName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CompanyName");
                }
            }
        }
        private string _CompanyName;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Crn
        {
            get
            {
                return _Crn;
            }
            set
            {
                if (_Crn != value)
                {
                    ReportPropertyChanging("Crn");
                    _Crn = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Crn");
                }
            }
        }
        private string _Crn;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PartnershipName
        {
            get
            {
                return _PartnershipName;
            }
            set
            {
                if (_PartnershipName != value)
                {
                    ReportPropertyChanging("PartnershipName");
                    _PartnershipName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PartnershipName");
                }
            }
        }
        private string _PartnershipName;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PartnershipUtr
        {
            get
            {
                return _PartnershipUtr;
            }
            set
            {
                if (_PartnershipUtr != value)
                {
                    ReportPropertyChanging("PartnershipUtr");
                    _PartnershipUtr = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PartnershipUtr");
                }
            }
        }
        private string _PartnershipUtr;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsVatRegistered
        {
            get
            {
                return _IsVatRegistered;
            }
            set
            {
                if (_IsVatRegistered != value)
                {
                    ReportPropertyChanging("IsVatRegistered");
                    _IsVatRegistered = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsVatRegistered");
                }
            }
        }
        private bool _IsVatRegistered;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string VatNumber
        {
            get
            {
                return _VatNumber;
            }
            set
            {
                if (_VatNumber != value)
                {
                    ReportPropertyChanging("VatNumber");
                    _VatNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("VatNumber");
                }
            }
        }
        private string _VatNumber;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public SubcontractorTaxPaymentStatus TaxPaymentStatus
        {
            get
            {
                return _TaxPaymentStatus;
            }
            set
            {
                if (_TaxPaymentStatus != value)
                {
                    ReportPropertyChanging("TaxPaymentStatus");
                    _TaxPaymentStatus = (SubcontractorTaxPaymentStatus)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("TaxPaymentStatus");
                }
            }
        }
        private SubcontractorTaxPaymentStatus _TaxPaymentStatus;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string VerificationNumber
        {
            get
            {
                return _VerificationNumber;
            }
            set
            {
                if (_VerificationNumber != value)
                {
                    ReportPropertyChanging("VerificationNumber");
                    _VerificationNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("VerificationNumber");
                }
            }
        }
        private string _VerificationNumber;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? VerificationDate
        {
            get
            {
                return _VerificationDate;
            }
            set
            {
                if (_VerificationDate != value)
                {
                    ReportPropertyChanging("VerificationDate");
                    _VerificationDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("VerificationDate");
                }
            }
        }
        private DateTime? _VerificationDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal DailyRate
        {
            get
            {
                return _DailyRate;
            }
            set
            {
                if (_DailyRate != value)
                {
                    ReportPropertyChanging("DailyRate");
                    _DailyRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DailyRate");
                }
            }
        }
        private decimal _DailyRate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal HourlyRate
        {
            get
            {
                return _HourlyRate;
            }
            set
            {
                if (_HourlyRate != value)
                {
                    ReportPropertyChanging("HourlyRate");
                    _HourlyRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HourlyRate");
                }
            }
        }
        private decimal _HourlyRate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string WorksNumber
        {
            get
            {
                return _WorksNumber;
            }
            set
            {
                if (_WorksNumber != value)
                {
                    ReportPropertyChanging("WorksNumber");
                    _WorksNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("WorksNumber");
                }
            }
        }
        private string _WorksNumber;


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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public TaxPeriodTypeId TaxPeriodTypeId
        {
            get
            {
                return _TaxPeriodTypeId;
            }
            set
            {
                if (_TaxPeriodTypeId != value)
                {
                    ReportPropertyChanging("TaxPeriodTypeId");
                    _TaxPeriodTypeId = (TaxPeriodTypeId)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("TaxPeriodTypeId");
                }
            }
        }
        private TaxPeriodTypeId _TaxPeriodTypeId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public SubcontractorPaymentScheduleType PaymentScheduleType
        {
            get
            {
                return _PaymentScheduleType;
            }
            set
            {
                if (_PaymentScheduleType != value)
                {
                    ReportPropertyChanging("PaymentScheduleType");
                    _PaymentScheduleType = (SubcontractorPaymentScheduleType)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("PaymentScheduleType");
                }
            }
        }
        private SubcontractorPaymentScheduleType _PaymentScheduleType;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int FromTaxPeriodNumber
        {
            get
            {
                return _FromTaxPeriodNumber;
            }
            set
            {
                if (_FromTaxPeriodNumber != value)
                {
                    ReportPropertyChanging("FromTaxPeriodNumber");
                    _FromTaxPeriodNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FromTaxPeriodNumber");
                }
            }
        }
        private int _FromTaxPeriodNumber;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int ToTaxPeriodNumber
        {
            get
            {
                return _ToTaxPeriodNumber;
            }
            set
            {
                if (_ToTaxPeriodNumber != value)
                {
                    ReportPropertyChanging("ToTaxPeriodNumber");
                    _ToTaxPeriodNumber = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ToTaxPeriodNumber");
                }
            }
        }
        private int _ToTaxPeriodNumber;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public PaymentMethod PaymentMethod
        {
            get
            {
                return _PaymentMethod;
            }
            set
            {
                if (_PaymentMethod != value)
                {
                    ReportPropertyChanging("PaymentMethod");
                    _PaymentMethod = (PaymentMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("PaymentMethod");
                }
            }
        }
        private PaymentMethod _PaymentMethod;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankName
        {
            get
            {
                return _PaymentBankName;
            }
            set
            {
                if (_PaymentBankName != value)
                {
                    ReportPropertyChanging("PaymentBankName");
                    _PaymentBankName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankName");
                }
            }
        }
        private string _PaymentBankName;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankBranch
        {
            get
            {
                return _PaymentBankBranch;
            }
            set
            {
                if (_PaymentBankBranch != value)
                {
                    ReportPropertyChanging("PaymentBankBranch");
                    _PaymentBankBranch = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankBranch");
                }
            }
        }
        private string _PaymentBankBranch;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankSortCode
        {
            get
            {
                return _PaymentBankSortCode;
            }
            set
            {
                if (_PaymentBankSortCode != value)
                {
                    ReportPropertyChanging("PaymentBankSortCode");
                    _PaymentBankSortCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankSortCode");
                }
            }
        }
        private string _PaymentBankSortCode;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankAccountName
        {
            get
            {
                return _PaymentBankAccountName;
            }
            set
            {
                if (_PaymentBankAccountName != value)
                {
                    ReportPropertyChanging("PaymentBankAccountName");
                    _PaymentBankAccountName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankAccountName");
                }
            }
        }
        private string _PaymentBankAccountName;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankAccountNumber
        {
            get
            {
                return _PaymentBankAccountNumber;
            }
            set
            {
                if (_PaymentBankAccountNumber != value)
                {
                    ReportPropertyChanging("PaymentBankAccountNumber");
                    _PaymentBankAccountNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankAccountNumber");
                }
            }
        }
        private string _PaymentBankAccountNumber;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankReference
        {
            get
            {
                return _PaymentBankReference;
            }
            set
            {
                if (_PaymentBankReference != value)
                {
                    ReportPropertyChanging("PaymentBankReference");
                    _PaymentBankReference = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankReference");
                }
            }
        }
        private string _PaymentBankReference;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PaymentBankBacsHash
        {
            get
            {
                return _PaymentBankBacsHash;
            }
            set
            {
                if (_PaymentBankBacsHash != value)
                {
                    ReportPropertyChanging("PaymentBankBacsHash");
                    _PaymentBankBacsHash = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PaymentBankBacsHash");
                }
            }
        }
        private string _PaymentBankBacsHash;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string DocumentPassword
        {
            get
            {
                return _DocumentPassword;
            }
            set
            {
                if (_DocumentPassword != value)
                {
                    ReportPropertyChanging("DocumentPassword");
                    _DocumentPassword = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DocumentPassword");
                }
            }
        }
        private string _DocumentPassword;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Notes
        {
            get
            {
                return _Notes;
            }
            set
            {
                if (_Notes != value)
                {
                    ReportPropertyChanging("Notes");
                    _Notes = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Notes");
                }
            }
        }
        private string _Notes;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool CloudIsSelfServiceEnabled
        {
            get
            {
                return _CloudIsSelfServiceEnabled;
            }
            set
            {
                if (_CloudIsSelfServiceEnabled != value)
                {
                    ReportPropertyChanging("CloudIsSelfServiceEnabled");
                    _CloudIsSelfServiceEnabled = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudIsSelfServiceEnabled");
                }
            }
        }
        private bool _CloudIsSelfServiceEnabled;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool HasClosedPayslips
        {
            get
            {
                return _HasClosedPayslips;
            }
            set
            {
                if (_HasClosedPayslips != value)
                {
                    ReportPropertyChanging("HasClosedPayslips");
                    _HasClosedPayslips = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HasClosedPayslips");
                }
            }
        }
        private bool _HasClosedPayslips;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string ImportedPayslipData
        {
            get
            {
                return _ImportedPayslipData;
            }
            set
            {
                if (_ImportedPayslipData != value)
                {
                    ReportPropertyChanging("ImportedPayslipData");
                    _ImportedPayslipData = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ImportedPayslipData");
                }
            }
        }
        private string _ImportedPayslipData;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorSubcontractorPayslip", "SubcontractorPayslip")]
        public EntityCollection<SubcontractorPayslip> Payslips
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SubcontractorPayslip>("BrightPayModel.SubcontractorSubcontractorPayslip", "SubcontractorPayslip");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<SubcontractorPayslip>("BrightPayModel.SubcontractorSubcontractorPayslip", "SubcontractorPayslip", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorHourlyRate", "HourlyRate")]
        public EntityCollection<HourlyRate> HourlyRates
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<HourlyRate>("BrightPayModel.SubcontractorHourlyRate", "HourlyRate");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<HourlyRate>("BrightPayModel.SubcontractorHourlyRate", "HourlyRate", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorDailyRate", "DailyRate")]
        public EntityCollection<DailyRate> DailyRates
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DailyRate>("BrightPayModel.SubcontractorDailyRate", "DailyRate");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DailyRate>("BrightPayModel.SubcontractorDailyRate", "DailyRate", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorSubcontractorDepartmentAssociation", "SubcontractorDepartmentAssociation")]
        public EntityCollection<SubcontractorDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SubcontractorDepartmentAssociation>("BrightPayModel.SubcontractorSubcontractorDepartmentAssociation", "SubcontractorDepartmentAssociation");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<SubcontractorDepartmentAssociation>("BrightPayModel.SubcontractorSubcontractorDepartmentAssociation", "SubcontractorDepartmentAssociation", value);
                }
            }
        }

        #endregion
    }
}
