using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Employee
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EncryptedName
        {
            get
            {
                return _EncryptedName;
            }
            set
            {
                if (_EncryptedName != value)
                {
                    ReportPropertyChanging("EncryptedName");
                    _EncryptedName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EncryptedName");
                }
            }
        }
        private string _EncryptedName;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EncryptedMiddleName
        {
            get
            {
                return _EncryptedMiddleName;
            }
            set
            {
                if (_EncryptedMiddleName != value)
                {
                    ReportPropertyChanging("EncryptedMiddleName");
                    _EncryptedMiddleName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EncryptedMiddleName");
                }
            }
        }
        private string _EncryptedMiddleName;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EncryptedSurname
        {
            get
            {
                return _EncryptedSurname;
            }
            set
            {
                if (_EncryptedSurname != value)
                {
                    ReportPropertyChanging("EncryptedSurname");
                    _EncryptedSurname = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EncryptedSurname");
                }
            }
        }
        private string _EncryptedSurname;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EncryptedWorksNumber
        {
            get
            {
                return _EncryptedWorksNumber;
            }
            set
            {
                if (_EncryptedWorksNumber != value)
                {
                    ReportPropertyChanging("EncryptedWorksNumber");
                    _EncryptedWorksNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EncryptedWorksNumber");
                }
            }
        }
        private string _EncryptedWorksNumber;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EncryptedPassportNumber
        {
            get
            {
                return _EncryptedPassportNumber;
            }
            set
            {
                if (_EncryptedPassportNumber != value)
                {
                    ReportPropertyChanging("EncryptedPassportNumber");
                    _EncryptedPassportNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EncryptedPassportNumber");
                }
            }
        }
        private string _EncryptedPassportNumber;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EncryptedNationalInsuranceNumber
        {
            get
            {
                return _EncryptedNationalInsuranceNumber;
            }
            set
            {
                if (_EncryptedNationalInsuranceNumber != value)
                {
                    ReportPropertyChanging("EncryptedNationalInsuranceNumber");
                    _EncryptedNationalInsuranceNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EncryptedNationalInsuranceNumber");
                }
            }
        }
        private string _EncryptedNationalInsuranceNumber;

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

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsTupe
        {
            get
            {
                return _IsTupe;
            }
            set
            {
                if (_IsTupe != value)
                {
                    ReportPropertyChanging("IsTupe");
                    _IsTupe = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsTupe");
                }
            }
        }
        private bool _IsTupe;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsExemptFromEmployerContribution
        {
            get
            {
                return _IsExemptFromEmployerContribution;
            }
            set
            {
                if (_IsExemptFromEmployerContribution != value)
                {
                    ReportPropertyChanging("IsExemptFromEmployerContribution");
                    _IsExemptFromEmployerContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsExemptFromEmployerContribution");
                }
            }
        }
        private bool _IsExemptFromEmployerContribution;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsExcludedFromFpsIfZeroPay
        {
            get
            {
                return _IsExcludedFromFpsIfZeroPay;
            }
            set
            {
                if (_IsExcludedFromFpsIfZeroPay != value)
                {
                    ReportPropertyChanging("IsExcludedFromFpsIfZeroPay");
                    _IsExcludedFromFpsIfZeroPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsExcludedFromFpsIfZeroPay");
                }
            }
        }
        private bool _IsExcludedFromFpsIfZeroPay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAeNejLetterSent
        {
            get
            {
                return _IsAeNejLetterSent;
            }
            set
            {
                if (_IsAeNejLetterSent != value)
                {
                    ReportPropertyChanging("IsAeNejLetterSent");
                    _IsAeNejLetterSent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAeNejLetterSent");
                }
            }
        }
        private bool _IsAeNejLetterSent;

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
        public DateTime? TupeStartDate
        {
            get
            {
                return _TupeStartDate;
            }
            set
            {
                if (_TupeStartDate != value)
                {
                    ReportPropertyChanging("TupeStartDate");
                    _TupeStartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TupeStartDate");
                }
            }
        }
        private DateTime? _TupeStartDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? CloudAeNejLetterAvailabilityDate
        {
            get
            {
                return _CloudAeNejLetterAvailabilityDate;
            }
            set
            {
                if (_CloudAeNejLetterAvailabilityDate != value)
                {
                    ReportPropertyChanging("CloudAeNejLetterAvailabilityDate");
                    _CloudAeNejLetterAvailabilityDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CloudAeNejLetterAvailabilityDate");
                }
            }
        }
        private DateTime? _CloudAeNejLetterAvailabilityDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? DefaultHoursWorkedInPeriod
        {
            get
            {
                return _DefaultHoursWorkedInPeriod;
            }
            set
            {
                if (_DefaultHoursWorkedInPeriod != value)
                {
                    ReportPropertyChanging("DefaultHoursWorkedInPeriod");
                    _DefaultHoursWorkedInPeriod = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DefaultHoursWorkedInPeriod");
                }
            }
        }
        private decimal? _DefaultHoursWorkedInPeriod;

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

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NumberOfAnnualLeaveDaysInYear
        {
            get
            {
                return _NumberOfAnnualLeaveDaysInYear;
            }
            set
            {
                if (_NumberOfAnnualLeaveDaysInYear != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveDaysInYear");
                    _NumberOfAnnualLeaveDaysInYear = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveDaysInYear");
                }
            }
        }
        private decimal _NumberOfAnnualLeaveDaysInYear;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NumberOfHoursInDay
        {
            get
            {
                return _NumberOfHoursInDay;
            }
            set
            {
                if (_NumberOfHoursInDay != value)
                {
                    ReportPropertyChanging("NumberOfHoursInDay");
                    _NumberOfHoursInDay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfHoursInDay");
                }
            }
        }
        private decimal _NumberOfHoursInDay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NumberOfAnnualLeaveDaysAdjustment
        {
            get
            {
                return _NumberOfAnnualLeaveDaysAdjustment;
            }
            set
            {
                if (_NumberOfAnnualLeaveDaysAdjustment != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveDaysAdjustment");
                    _NumberOfAnnualLeaveDaysAdjustment = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveDaysAdjustment");
                }
            }
        }
        private decimal _NumberOfAnnualLeaveDaysAdjustment;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NumberOfAnnualLeaveHoursAdjustment
        {
            get
            {
                return _NumberOfAnnualLeaveHoursAdjustment;
            }
            set
            {
                if (_NumberOfAnnualLeaveHoursAdjustment != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveHoursAdjustment");
                    _NumberOfAnnualLeaveHoursAdjustment = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveHoursAdjustment");
                }
            }
        }
        private decimal _NumberOfAnnualLeaveHoursAdjustment;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? NumberOfAnnualLeaveDaysFromPreviousYear
        {
            get
            {
                return _NumberOfAnnualLeaveDaysFromPreviousYear;
            }
            set
            {
                if (_NumberOfAnnualLeaveDaysFromPreviousYear != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveDaysFromPreviousYear");
                    _NumberOfAnnualLeaveDaysFromPreviousYear = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveDaysFromPreviousYear");
                }
            }
        }
        private decimal? _NumberOfAnnualLeaveDaysFromPreviousYear;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? NumberOfAnnualLeaveHoursFromPreviousYear
        {
            get
            {
                return _NumberOfAnnualLeaveHoursFromPreviousYear;
            }
            set
            {
                if (_NumberOfAnnualLeaveHoursFromPreviousYear != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveHoursFromPreviousYear");
                    _NumberOfAnnualLeaveHoursFromPreviousYear = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveHoursFromPreviousYear");
                }
            }
        }
        private decimal? _NumberOfAnnualLeaveHoursFromPreviousYear;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAnnualLeaveCarriedOver
        {
            get
            {
                return _IsAnnualLeaveCarriedOver;
            }
            set
            {
                if (_IsAnnualLeaveCarriedOver != value)
                {
                    ReportPropertyChanging("IsAnnualLeaveCarriedOver");
                    _IsAnnualLeaveCarriedOver = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAnnualLeaveCarriedOver");
                }
            }
        }
        private bool _IsAnnualLeaveCarriedOver;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAnnualLeaveAdjusted
        {
            get
            {
                return _IsAnnualLeaveAdjusted;
            }
            set
            {
                if (_IsAnnualLeaveAdjusted != value)
                {
                    ReportPropertyChanging("IsAnnualLeaveAdjusted");
                    _IsAnnualLeaveAdjusted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAnnualLeaveAdjusted");
                }
            }
        }
        private bool _IsAnnualLeaveAdjusted;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public AnnualLeaveEntitlementCalculationMethod AnnualLeaveEntitlementCalculationMethod_Year2
        {
            get
            {
                return _AnnualLeaveEntitlementCalculationMethod_Year2;
            }
            set
            {
                if (_AnnualLeaveEntitlementCalculationMethod_Year2 != value)
                {
                    ReportPropertyChanging("AnnualLeaveEntitlementCalculationMethod_Year2");
                    _AnnualLeaveEntitlementCalculationMethod_Year2 = value;
                    ReportPropertyChanged("AnnualLeaveEntitlementCalculationMethod_Year2");
                }
            }
        }
        private AnnualLeaveEntitlementCalculationMethod _AnnualLeaveEntitlementCalculationMethod_Year2;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal AnnualLeaveWeeksAllowance_Year2
        {
            get
            {
                return _AnnualLeaveWeeksAllowance_Year2;
            }
            set
            {
                if (_AnnualLeaveWeeksAllowance_Year2 != value)
                {
                    ReportPropertyChanging("AnnualLeaveWeeksAllowance_Year2");
                    _AnnualLeaveWeeksAllowance_Year2 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AnnualLeaveWeeksAllowance_Year2");
                }
            }
        }
        private decimal _AnnualLeaveWeeksAllowance_Year2;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NumberOfAnnualLeaveDaysInYear_Year2
        {
            get
            {
                return _NumberOfAnnualLeaveDaysInYear_Year2;
            }
            set
            {
                if (_NumberOfAnnualLeaveDaysInYear_Year2 != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveDaysInYear_Year2");
                    _NumberOfAnnualLeaveDaysInYear_Year2 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveDaysInYear_Year2");
                }
            }
        }
        private decimal _NumberOfAnnualLeaveDaysInYear_Year2;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NumberOfHoursInDay_Year2
        {
            get
            {
                return _NumberOfHoursInDay_Year2;
            }
            set
            {
                if (_NumberOfHoursInDay_Year2 != value)
                {
                    ReportPropertyChanging("NumberOfHoursInDay_Year2");
                    _NumberOfHoursInDay_Year2 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfHoursInDay_Year2");
                }
            }
        }
        private decimal _NumberOfHoursInDay_Year2;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NumberOfAnnualLeaveDaysAdjustment_Year2
        {
            get
            {
                return _NumberOfAnnualLeaveDaysAdjustment_Year2;
            }
            set
            {
                if (_NumberOfAnnualLeaveDaysAdjustment_Year2 != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveDaysAdjustment_Year2");
                    _NumberOfAnnualLeaveDaysAdjustment_Year2 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveDaysAdjustment_Year2");
                }
            }
        }
        private decimal _NumberOfAnnualLeaveDaysAdjustment_Year2;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NumberOfAnnualLeaveHoursAdjustment_Year2
        {
            get
            {
                return _NumberOfAnnualLeaveHoursAdjustment_Year2;
            }
            set
            {
                if (_NumberOfAnnualLeaveHoursAdjustment_Year2 != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveHoursAdjustment_Year2");
                    _NumberOfAnnualLeaveHoursAdjustment_Year2 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveHoursAdjustment_Year2");
                }
            }
        }
        private decimal _NumberOfAnnualLeaveHoursAdjustment_Year2;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? NumberOfAnnualLeaveDaysFromPreviousYear_Year2
        {
            get
            {
                return _NumberOfAnnualLeaveDaysFromPreviousYear_Year2;
            }
            set
            {
                if (_NumberOfAnnualLeaveDaysFromPreviousYear_Year2 != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveDaysFromPreviousYear_Year2");
                    _NumberOfAnnualLeaveDaysFromPreviousYear_Year2 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveDaysFromPreviousYear_Year2");
                }
            }
        }
        private decimal? _NumberOfAnnualLeaveDaysFromPreviousYear_Year2;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? NumberOfAnnualLeaveHoursFromPreviousYear_Year2
        {
            get
            {
                return _NumberOfAnnualLeaveHoursFromPreviousYear_Year2;
            }
            set
            {
                if (_NumberOfAnnualLeaveHoursFromPreviousYear_Year2 != value)
                {
                    ReportPropertyChanging("NumberOfAnnualLeaveHoursFromPreviousYear_Year2");
                    _NumberOfAnnualLeaveHoursFromPreviousYear_Year2 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAnnualLeaveHoursFromPreviousYear_Year2");
                }
            }
        }
        private decimal? _NumberOfAnnualLeaveHoursFromPreviousYear_Year2;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAnnualLeaveCarriedOver_Year2
        {
            get
            {
                return _IsAnnualLeaveCarriedOver_Year2;
            }
            set
            {
                if (_IsAnnualLeaveCarriedOver_Year2 != value)
                {
                    ReportPropertyChanging("IsAnnualLeaveCarriedOver_Year2");
                    _IsAnnualLeaveCarriedOver_Year2 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAnnualLeaveCarriedOver_Year2");
                }
            }
        }
        private bool _IsAnnualLeaveCarriedOver_Year2;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAnnualLeaveAdjusted_Year2
        {
            get
            {
                return _IsAnnualLeaveAdjusted_Year2;
            }
            set
            {
                if (_IsAnnualLeaveAdjusted_Year2 != value)
                {
                    ReportPropertyChanging("IsAnnualLeaveAdjusted_Year2");
                    _IsAnnualLeaveAdjusted_Year2 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAnnualLeaveAdjusted_Year2");
                }
            }
        }
        private bool _IsAnnualLeaveAdjusted_Year2;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public Gender Gender
        {
            get
            {
                return _Gender;
            }
            set
            {
                if (_Gender != value)
                {
                    ReportPropertyChanging("Gender");
                    _Gender = value;
                    ReportPropertyChanged("Gender");
                }
            }
        }
        private Gender _Gender;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public Country Country
        {
            get
            {
                return _Country;
            }
            set
            {
                if (_Country != value)
                {
                    ReportPropertyChanging("Country");
                    _Country = value;
                    ReportPropertyChanged("Country");
                }
            }
        }
        private Country _Country;
    }
}
