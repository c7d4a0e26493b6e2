using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Employer
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long DatabaseVersion
        {
            get
            {
                return _DatabaseVersion;
            }
            set
            {
                if (_DatabaseVersion != value)
                {
                    ReportPropertyChanging("DatabaseVersion");
                    _DatabaseVersion = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DatabaseVersion");
                }
            }
        }
        private long _DatabaseVersion;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EncryptedPassword
        {
            get
            {
                return _EncryptedPassword;
            }
            set
            {
                if (_EncryptedPassword != value)
                {
                    ReportPropertyChanging("EncryptedPassword");
                    _EncryptedPassword = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EncryptedPassword");
                }
            }
        }
        private string _EncryptedPassword;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string TradeName
        {
            get
            {
                return _TradeName;
            }
            set
            {
                if (_TradeName != value)
                {
                    ReportPropertyChanging("TradeName");
                    _TradeName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TradeName");
                }
            }
        }
        private string _TradeName;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string LogoMimeType
        {
            get
            {
                return _LogoMimeType;
            }
            set
            {
                if (_LogoMimeType != value)
                {
                    ReportPropertyChanging("LogoMimeType");
                    _LogoMimeType = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("LogoMimeType");
                }
            }
        }
        private string _LogoMimeType;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string HmrcOfficeName
        {
            get
            {
                return _HmrcOfficeName;
            }
            set
            {
                if (_HmrcOfficeName != value)
                {
                    ReportPropertyChanging("HmrcOfficeName");
                    _HmrcOfficeName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HmrcOfficeName");
                }
            }
        }
        private string _HmrcOfficeName;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string HmrcOfficePhoneNumber
        {
            get
            {
                return _HmrcOfficePhoneNumber;
            }
            set
            {
                if (_HmrcOfficePhoneNumber != value)
                {
                    ReportPropertyChanging("HmrcOfficePhoneNumber");
                    _HmrcOfficePhoneNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HmrcOfficePhoneNumber");
                }
            }
        }
        private string _HmrcOfficePhoneNumber;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string BacsServiceUserNumber
        {
            get
            {
                return _BacsServiceUserNumber;
            }
            set
            {
                if (_BacsServiceUserNumber != value)
                {
                    ReportPropertyChanging("BacsServiceUserNumber");
                    _BacsServiceUserNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BacsServiceUserNumber");
                }
            }
        }
        private string _BacsServiceUserNumber;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EncryptedHmrcPassword
        {
            get
            {
                return _EncryptedHmrcPassword;
            }
            set
            {
                if (_EncryptedHmrcPassword != value)
                {
                    ReportPropertyChanging("EncryptedHmrcPassword");
                    _EncryptedHmrcPassword = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EncryptedHmrcPassword");
                }
            }
        }
        private string _EncryptedHmrcPassword;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string HmrcCisSenderId
        {
            get
            {
                return _HmrcCisSenderId;
            }
            set
            {
                if (_HmrcCisSenderId != value)
                {
                    ReportPropertyChanging("HmrcCisSenderId");
                    _HmrcCisSenderId = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HmrcCisSenderId");
                }
            }
        }
        private string _HmrcCisSenderId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string EncryptedHmrcCisPassword
        {
            get
            {
                return _EncryptedHmrcCisPassword;
            }
            set
            {
                if (_EncryptedHmrcCisPassword != value)
                {
                    ReportPropertyChanging("EncryptedHmrcCisPassword");
                    _EncryptedHmrcCisPassword = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("EncryptedHmrcCisPassword");
                }
            }
        }
        private string _EncryptedHmrcCisPassword;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string HmrcContactTitle
        {
            get
            {
                return _HmrcContactTitle;
            }
            set
            {
                if (_HmrcContactTitle != value)
                {
                    ReportPropertyChanging("HmrcContactTitle");
                    _HmrcContactTitle = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HmrcContactTitle");
                }
            }
        }
        private string _HmrcContactTitle;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string HmrcContactName
        {
            get
            {
                return _HmrcContactName;
            }
            set
            {
                if (_HmrcContactName != value)
                {
                    ReportPropertyChanging("HmrcContactName");
                    _HmrcContactName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HmrcContactName");
                }
            }
        }
        private string _HmrcContactName;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string HmrcContactMiddleName
        {
            get
            {
                return _HmrcContactMiddleName;
            }
            set
            {
                if (_HmrcContactMiddleName != value)
                {
                    ReportPropertyChanging("HmrcContactMiddleName");
                    _HmrcContactMiddleName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HmrcContactMiddleName");
                }
            }
        }
        private string _HmrcContactMiddleName;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string HmrcContactSurname
        {
            get
            {
                return _HmrcContactSurname;
            }
            set
            {
                if (_HmrcContactSurname != value)
                {
                    ReportPropertyChanging("HmrcContactSurname");
                    _HmrcContactSurname = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HmrcContactSurname");
                }
            }
        }
        private string _HmrcContactSurname;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string HmrcContactPhone
        {
            get
            {
                return _HmrcContactPhone;
            }
            set
            {
                if (_HmrcContactPhone != value)
                {
                    ReportPropertyChanging("HmrcContactPhone");
                    _HmrcContactPhone = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HmrcContactPhone");
                }
            }
        }
        private string _HmrcContactPhone;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string HmrcContactFax
        {
            get
            {
                return _HmrcContactFax;
            }
            set
            {
                if (_HmrcContactFax != value)
                {
                    ReportPropertyChanging("HmrcContactFax");
                    _HmrcContactFax = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HmrcContactFax");
                }
            }
        }
        private string _HmrcContactFax;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string HmrcContactEmail
        {
            get
            {
                return _HmrcContactEmail;
            }
            set
            {
                if (_HmrcContactEmail != value)
                {
                    ReportPropertyChanging("HmrcContactEmail");
                    _HmrcContactEmail = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("HmrcContactEmail");
                }
            }
        }
        private string _HmrcContactEmail;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string SubcontractorP60EmailSubject
        {
            get
            {
                return _SubcontractorP60EmailSubject;
            }
            set
            {
                if (_SubcontractorP60EmailSubject != value)
                {
                    ReportPropertyChanging("SubcontractorP60EmailSubject");
                    _SubcontractorP60EmailSubject = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SubcontractorP60EmailSubject");
                }
            }
        }
        private string _SubcontractorP60EmailSubject;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string SubcontractorP60EmailBody
        {
            get
            {
                return _SubcontractorP60EmailBody;
            }
            set
            {
                if (_SubcontractorP60EmailBody != value)
                {
                    ReportPropertyChanging("SubcontractorP60EmailBody");
                    _SubcontractorP60EmailBody = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("SubcontractorP60EmailBody");
                }
            }
        }
        private string _SubcontractorP60EmailBody;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave1Description
        {
            get
            {
                return _UserDefinedLeave1Description;
            }
            set
            {
                if (_UserDefinedLeave1Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave1Description");
                    _UserDefinedLeave1Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave1Description");
                }
            }
        }
        private string _UserDefinedLeave1Description;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave2Description
        {
            get
            {
                return _UserDefinedLeave2Description;
            }
            set
            {
                if (_UserDefinedLeave2Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave2Description");
                    _UserDefinedLeave2Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave2Description");
                }
            }
        }
        private string _UserDefinedLeave2Description;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave3Description
        {
            get
            {
                return _UserDefinedLeave3Description;
            }
            set
            {
                if (_UserDefinedLeave3Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave3Description");
                    _UserDefinedLeave3Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave3Description");
                }
            }
        }
        private string _UserDefinedLeave3Description;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave4Description
        {
            get
            {
                return _UserDefinedLeave4Description;
            }
            set
            {
                if (_UserDefinedLeave4Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave4Description");
                    _UserDefinedLeave4Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave4Description");
                }
            }
        }
        private string _UserDefinedLeave4Description;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave5Description
        {
            get
            {
                return _UserDefinedLeave5Description;
            }
            set
            {
                if (_UserDefinedLeave5Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave5Description");
                    _UserDefinedLeave5Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave5Description");
                }
            }
        }
        private string _UserDefinedLeave5Description;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave6Description
        {
            get
            {
                return _UserDefinedLeave6Description;
            }
            set
            {
                if (_UserDefinedLeave6Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave6Description");
                    _UserDefinedLeave6Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave6Description");
                }
            }
        }
        private string _UserDefinedLeave6Description;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave7Description
        {
            get
            {
                return _UserDefinedLeave7Description;
            }
            set
            {
                if (_UserDefinedLeave7Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave7Description");
                    _UserDefinedLeave7Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave7Description");
                }
            }
        }
        private string _UserDefinedLeave7Description;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave8Description
        {
            get
            {
                return _UserDefinedLeave8Description;
            }
            set
            {
                if (_UserDefinedLeave8Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave8Description");
                    _UserDefinedLeave8Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave8Description");
                }
            }
        }
        private string _UserDefinedLeave8Description;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string UserDefinedLeave9Description
        {
            get
            {
                return _UserDefinedLeave9Description;
            }
            set
            {
                if (_UserDefinedLeave9Description != value)
                {
                    ReportPropertyChanging("UserDefinedLeave9Description");
                    _UserDefinedLeave9Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("UserDefinedLeave9Description");
                }
            }
        }
        private string _UserDefinedLeave9Description;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PeriodSummaryColumns
        {
            get
            {
                return _PeriodSummaryColumns;
            }
            set
            {
                if (_PeriodSummaryColumns != value)
                {
                    ReportPropertyChanging("PeriodSummaryColumns");
                    _PeriodSummaryColumns = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PeriodSummaryColumns");
                }
            }
        }
        // A new file selects the columns the payroll period summary prints (Payslip.GetColumns names).
        private string _PeriodSummaryColumns = "GrossPay;Tax;EmployeeNIContributionMinusRefund;EmployerNIContribution;NetPay;Pay;CostToEmployer";

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsMondayWorked
        {
            get
            {
                return _IsMondayWorked;
            }
            set
            {
                if (_IsMondayWorked != value)
                {
                    ReportPropertyChanging("IsMondayWorked");
                    _IsMondayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsMondayWorked");
                }
            }
        }
        private bool _IsMondayWorked;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsTuesdayWorked
        {
            get
            {
                return _IsTuesdayWorked;
            }
            set
            {
                if (_IsTuesdayWorked != value)
                {
                    ReportPropertyChanging("IsTuesdayWorked");
                    _IsTuesdayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsTuesdayWorked");
                }
            }
        }
        private bool _IsTuesdayWorked;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsWednesdayWorked
        {
            get
            {
                return _IsWednesdayWorked;
            }
            set
            {
                if (_IsWednesdayWorked != value)
                {
                    ReportPropertyChanging("IsWednesdayWorked");
                    _IsWednesdayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsWednesdayWorked");
                }
            }
        }
        private bool _IsWednesdayWorked;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsThursdayWorked
        {
            get
            {
                return _IsThursdayWorked;
            }
            set
            {
                if (_IsThursdayWorked != value)
                {
                    ReportPropertyChanging("IsThursdayWorked");
                    _IsThursdayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsThursdayWorked");
                }
            }
        }
        private bool _IsThursdayWorked;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsFridayWorked
        {
            get
            {
                return _IsFridayWorked;
            }
            set
            {
                if (_IsFridayWorked != value)
                {
                    ReportPropertyChanging("IsFridayWorked");
                    _IsFridayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFridayWorked");
                }
            }
        }
        private bool _IsFridayWorked;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsSaturdayWorked
        {
            get
            {
                return _IsSaturdayWorked;
            }
            set
            {
                if (_IsSaturdayWorked != value)
                {
                    ReportPropertyChanging("IsSaturdayWorked");
                    _IsSaturdayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSaturdayWorked");
                }
            }
        }
        private bool _IsSaturdayWorked;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsSundayWorked
        {
            get
            {
                return _IsSundayWorked;
            }
            set
            {
                if (_IsSundayWorked != value)
                {
                    ReportPropertyChanging("IsSundayWorked");
                    _IsSundayWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSundayWorked");
                }
            }
        }
        private bool _IsSundayWorked;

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
        public bool IsBacsSubReferenceGenerated
        {
            get
            {
                return _IsBacsSubReferenceGenerated;
            }
            set
            {
                if (_IsBacsSubReferenceGenerated != value)
                {
                    ReportPropertyChanging("IsBacsSubReferenceGenerated");
                    _IsBacsSubReferenceGenerated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsBacsSubReferenceGenerated");
                }
            }
        }
        private bool _IsBacsSubReferenceGenerated;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsPeriodEndDateIncluded
        {
            get
            {
                return _PayslipIsPeriodEndDateIncluded;
            }
            set
            {
                if (_PayslipIsPeriodEndDateIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsPeriodEndDateIncluded");
                    _PayslipIsPeriodEndDateIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsPeriodEndDateIncluded");
                }
            }
        }
        private bool _PayslipIsPeriodEndDateIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsPeriodNumberIncluded
        {
            get
            {
                return _PayslipIsPeriodNumberIncluded;
            }
            set
            {
                if (_PayslipIsPeriodNumberIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsPeriodNumberIncluded");
                    _PayslipIsPeriodNumberIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsPeriodNumberIncluded");
                }
            }
        }
        private bool _PayslipIsPeriodNumberIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsTaxWeekEndDateIncluded
        {
            get
            {
                return _PayslipIsTaxWeekEndDateIncluded;
            }
            set
            {
                if (_PayslipIsTaxWeekEndDateIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsTaxWeekEndDateIncluded");
                    _PayslipIsTaxWeekEndDateIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsTaxWeekEndDateIncluded");
                }
            }
        }
        private bool _PayslipIsTaxWeekEndDateIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsTaxWeekNumberIncluded
        {
            get
            {
                return _PayslipIsTaxWeekNumberIncluded;
            }
            set
            {
                if (_PayslipIsTaxWeekNumberIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsTaxWeekNumberIncluded");
                    _PayslipIsTaxWeekNumberIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsTaxWeekNumberIncluded");
                }
            }
        }
        private bool _PayslipIsTaxWeekNumberIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsTaxMonthEndDateIncluded
        {
            get
            {
                return _PayslipIsTaxMonthEndDateIncluded;
            }
            set
            {
                if (_PayslipIsTaxMonthEndDateIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsTaxMonthEndDateIncluded");
                    _PayslipIsTaxMonthEndDateIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsTaxMonthEndDateIncluded");
                }
            }
        }
        private bool _PayslipIsTaxMonthEndDateIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsTaxMonthNumberIncluded
        {
            get
            {
                return _PayslipIsTaxMonthNumberIncluded;
            }
            set
            {
                if (_PayslipIsTaxMonthNumberIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsTaxMonthNumberIncluded");
                    _PayslipIsTaxMonthNumberIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsTaxMonthNumberIncluded");
                }
            }
        }
        private bool _PayslipIsTaxMonthNumberIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployerLogoIncluded
        {
            get
            {
                return _PayslipIsEmployerLogoIncluded;
            }
            set
            {
                if (_PayslipIsEmployerLogoIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployerLogoIncluded");
                    _PayslipIsEmployerLogoIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployerLogoIncluded");
                }
            }
        }
        private bool _PayslipIsEmployerLogoIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployerAddressIncluded
        {
            get
            {
                return _PayslipIsEmployerAddressIncluded;
            }
            set
            {
                if (_PayslipIsEmployerAddressIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployerAddressIncluded");
                    _PayslipIsEmployerAddressIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployerAddressIncluded");
                }
            }
        }
        private bool _PayslipIsEmployerAddressIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployeeMiddleNameIncluded
        {
            get
            {
                return _PayslipIsEmployeeMiddleNameIncluded;
            }
            set
            {
                if (_PayslipIsEmployeeMiddleNameIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployeeMiddleNameIncluded");
                    _PayslipIsEmployeeMiddleNameIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployeeMiddleNameIncluded");
                }
            }
        }
        private bool _PayslipIsEmployeeMiddleNameIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployeeDateOfBirthIncluded
        {
            get
            {
                return _PayslipIsEmployeeDateOfBirthIncluded;
            }
            set
            {
                if (_PayslipIsEmployeeDateOfBirthIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployeeDateOfBirthIncluded");
                    _PayslipIsEmployeeDateOfBirthIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployeeDateOfBirthIncluded");
                }
            }
        }
        private bool _PayslipIsEmployeeDateOfBirthIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployeeGenderIncluded
        {
            get
            {
                return _PayslipIsEmployeeGenderIncluded;
            }
            set
            {
                if (_PayslipIsEmployeeGenderIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployeeGenderIncluded");
                    _PayslipIsEmployeeGenderIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployeeGenderIncluded");
                }
            }
        }
        private bool _PayslipIsEmployeeGenderIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployeeAddressIncluded
        {
            get
            {
                return _PayslipIsEmployeeAddressIncluded;
            }
            set
            {
                if (_PayslipIsEmployeeAddressIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployeeAddressIncluded");
                    _PayslipIsEmployeeAddressIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployeeAddressIncluded");
                }
            }
        }
        private bool _PayslipIsEmployeeAddressIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployeeWorksNumberIncluded
        {
            get
            {
                return _PayslipIsEmployeeWorksNumberIncluded;
            }
            set
            {
                if (_PayslipIsEmployeeWorksNumberIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployeeWorksNumberIncluded");
                    _PayslipIsEmployeeWorksNumberIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployeeWorksNumberIncluded");
                }
            }
        }
        private bool _PayslipIsEmployeeWorksNumberIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployeeDepartmentIncluded
        {
            get
            {
                return _PayslipIsEmployeeDepartmentIncluded;
            }
            set
            {
                if (_PayslipIsEmployeeDepartmentIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployeeDepartmentIncluded");
                    _PayslipIsEmployeeDepartmentIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployeeDepartmentIncluded");
                }
            }
        }
        private bool _PayslipIsEmployeeDepartmentIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployeeDirectorshipIncluded
        {
            get
            {
                return _PayslipIsEmployeeDirectorshipIncluded;
            }
            set
            {
                if (_PayslipIsEmployeeDirectorshipIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployeeDirectorshipIncluded");
                    _PayslipIsEmployeeDirectorshipIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployeeDirectorshipIncluded");
                }
            }
        }
        private bool _PayslipIsEmployeeDirectorshipIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployeeNicTableIncluded
        {
            get
            {
                return _PayslipIsEmployeeNicTableIncluded;
            }
            set
            {
                if (_PayslipIsEmployeeNicTableIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployeeNicTableIncluded");
                    _PayslipIsEmployeeNicTableIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployeeNicTableIncluded");
                }
            }
        }
        private bool _PayslipIsEmployeeNicTableIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployeeStudentLoanPlanIncluded
        {
            get
            {
                return _PayslipIsEmployeeStudentLoanPlanIncluded;
            }
            set
            {
                if (_PayslipIsEmployeeStudentLoanPlanIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployeeStudentLoanPlanIncluded");
                    _PayslipIsEmployeeStudentLoanPlanIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployeeStudentLoanPlanIncluded");
                }
            }
        }
        private bool _PayslipIsEmployeeStudentLoanPlanIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployeeStartDateIncluded
        {
            get
            {
                return _PayslipIsEmployeeStartDateIncluded;
            }
            set
            {
                if (_PayslipIsEmployeeStartDateIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployeeStartDateIncluded");
                    _PayslipIsEmployeeStartDateIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployeeStartDateIncluded");
                }
            }
        }
        private bool _PayslipIsEmployeeStartDateIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployeeLeaveDateIncluded
        {
            get
            {
                return _PayslipIsEmployeeLeaveDateIncluded;
            }
            set
            {
                if (_PayslipIsEmployeeLeaveDateIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployeeLeaveDateIncluded");
                    _PayslipIsEmployeeLeaveDateIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployeeLeaveDateIncluded");
                }
            }
        }
        private bool _PayslipIsEmployeeLeaveDateIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsAnnualLeaveTakenIncluded
        {
            get
            {
                return _PayslipIsAnnualLeaveTakenIncluded;
            }
            set
            {
                if (_PayslipIsAnnualLeaveTakenIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsAnnualLeaveTakenIncluded");
                    _PayslipIsAnnualLeaveTakenIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsAnnualLeaveTakenIncluded");
                }
            }
        }
        private bool _PayslipIsAnnualLeaveTakenIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsAnnualLeaveRemainingIncluded
        {
            get
            {
                return _PayslipIsAnnualLeaveRemainingIncluded;
            }
            set
            {
                if (_PayslipIsAnnualLeaveRemainingIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsAnnualLeaveRemainingIncluded");
                    _PayslipIsAnnualLeaveRemainingIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsAnnualLeaveRemainingIncluded");
                }
            }
        }
        private bool _PayslipIsAnnualLeaveRemainingIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsAnnualLeaveBookedIncluded
        {
            get
            {
                return _PayslipIsAnnualLeaveBookedIncluded;
            }
            set
            {
                if (_PayslipIsAnnualLeaveBookedIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsAnnualLeaveBookedIncluded");
                    _PayslipIsAnnualLeaveBookedIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsAnnualLeaveBookedIncluded");
                }
            }
        }
        private bool _PayslipIsAnnualLeaveBookedIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsNotionalPayIncluded
        {
            get
            {
                return _PayslipIsNotionalPayIncluded;
            }
            set
            {
                if (_PayslipIsNotionalPayIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsNotionalPayIncluded");
                    _PayslipIsNotionalPayIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsNotionalPayIncluded");
                }
            }
        }
        private bool _PayslipIsNotionalPayIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsBenefitDescriptionIncluded
        {
            get
            {
                return _PayslipIsBenefitDescriptionIncluded;
            }
            set
            {
                if (_PayslipIsBenefitDescriptionIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsBenefitDescriptionIncluded");
                    _PayslipIsBenefitDescriptionIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsBenefitDescriptionIncluded");
                }
            }
        }
        private bool _PayslipIsBenefitDescriptionIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployerNicIncluded
        {
            get
            {
                return _PayslipIsEmployerNicIncluded;
            }
            set
            {
                if (_PayslipIsEmployerNicIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployerNicIncluded");
                    _PayslipIsEmployerNicIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployerNicIncluded");
                }
            }
        }
        private bool _PayslipIsEmployerNicIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployerYtdNicIncluded
        {
            get
            {
                return _PayslipIsEmployerYtdNicIncluded;
            }
            set
            {
                if (_PayslipIsEmployerYtdNicIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployerYtdNicIncluded");
                    _PayslipIsEmployerYtdNicIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployerYtdNicIncluded");
                }
            }
        }
        private bool _PayslipIsEmployerYtdNicIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployerPensionIncluded
        {
            get
            {
                return _PayslipIsEmployerPensionIncluded;
            }
            set
            {
                if (_PayslipIsEmployerPensionIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployerPensionIncluded");
                    _PayslipIsEmployerPensionIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployerPensionIncluded");
                }
            }
        }
        private bool _PayslipIsEmployerPensionIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsEmployerYtdPensionIncluded
        {
            get
            {
                return _PayslipIsEmployerYtdPensionIncluded;
            }
            set
            {
                if (_PayslipIsEmployerYtdPensionIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsEmployerYtdPensionIncluded");
                    _PayslipIsEmployerYtdPensionIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsEmployerYtdPensionIncluded");
                }
            }
        }
        private bool _PayslipIsEmployerYtdPensionIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsYtdStatutoryPayIncluded
        {
            get
            {
                return _PayslipIsYtdStatutoryPayIncluded;
            }
            set
            {
                if (_PayslipIsYtdStatutoryPayIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsYtdStatutoryPayIncluded");
                    _PayslipIsYtdStatutoryPayIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsYtdStatutoryPayIncluded");
                }
            }
        }
        private bool _PayslipIsYtdStatutoryPayIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsNetPayIncluded
        {
            get
            {
                return _PayslipIsNetPayIncluded;
            }
            set
            {
                if (_PayslipIsNetPayIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsNetPayIncluded");
                    _PayslipIsNetPayIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsNetPayIncluded");
                }
            }
        }
        private bool _PayslipIsNetPayIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool PayslipIsPaymentMethodIncluded
        {
            get
            {
                return _PayslipIsPaymentMethodIncluded;
            }
            set
            {
                if (_PayslipIsPaymentMethodIncluded != value)
                {
                    ReportPropertyChanging("PayslipIsPaymentMethodIncluded");
                    _PayslipIsPaymentMethodIncluded = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipIsPaymentMethodIncluded");
                }
            }
        }
        private bool _PayslipIsPaymentMethodIncluded;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool UseOneHundredPoundNotes
        {
            get
            {
                return _UseOneHundredPoundNotes;
            }
            set
            {
                if (_UseOneHundredPoundNotes != value)
                {
                    ReportPropertyChanging("UseOneHundredPoundNotes");
                    _UseOneHundredPoundNotes = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UseOneHundredPoundNotes");
                }
            }
        }
        private bool _UseOneHundredPoundNotes;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool UseFiftyPoundNotes
        {
            get
            {
                return _UseFiftyPoundNotes;
            }
            set
            {
                if (_UseFiftyPoundNotes != value)
                {
                    ReportPropertyChanging("UseFiftyPoundNotes");
                    _UseFiftyPoundNotes = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UseFiftyPoundNotes");
                }
            }
        }
        private bool _UseFiftyPoundNotes;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool UseTwentyPoundNotes
        {
            get
            {
                return _UseTwentyPoundNotes;
            }
            set
            {
                if (_UseTwentyPoundNotes != value)
                {
                    ReportPropertyChanging("UseTwentyPoundNotes");
                    _UseTwentyPoundNotes = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UseTwentyPoundNotes");
                }
            }
        }
        private bool _UseTwentyPoundNotes;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool UseTenPoundNotes
        {
            get
            {
                return _UseTenPoundNotes;
            }
            set
            {
                if (_UseTenPoundNotes != value)
                {
                    ReportPropertyChanging("UseTenPoundNotes");
                    _UseTenPoundNotes = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UseTenPoundNotes");
                }
            }
        }
        private bool _UseTenPoundNotes;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool UseFivePoundNotes
        {
            get
            {
                return _UseFivePoundNotes;
            }
            set
            {
                if (_UseFivePoundNotes != value)
                {
                    ReportPropertyChanging("UseFivePoundNotes");
                    _UseFivePoundNotes = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UseFivePoundNotes");
                }
            }
        }
        private bool _UseFivePoundNotes;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool UseTwoPoundCoins
        {
            get
            {
                return _UseTwoPoundCoins;
            }
            set
            {
                if (_UseTwoPoundCoins != value)
                {
                    ReportPropertyChanging("UseTwoPoundCoins");
                    _UseTwoPoundCoins = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UseTwoPoundCoins");
                }
            }
        }
        private bool _UseTwoPoundCoins;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool UseOnePoundCoins
        {
            get
            {
                return _UseOnePoundCoins;
            }
            set
            {
                if (_UseOnePoundCoins != value)
                {
                    ReportPropertyChanging("UseOnePoundCoins");
                    _UseOnePoundCoins = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UseOnePoundCoins");
                }
            }
        }
        private bool _UseOnePoundCoins;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool UseFiftyPenceCoins
        {
            get
            {
                return _UseFiftyPenceCoins;
            }
            set
            {
                if (_UseFiftyPenceCoins != value)
                {
                    ReportPropertyChanging("UseFiftyPenceCoins");
                    _UseFiftyPenceCoins = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UseFiftyPenceCoins");
                }
            }
        }
        private bool _UseFiftyPenceCoins;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool UseTwentyPenceCoins
        {
            get
            {
                return _UseTwentyPenceCoins;
            }
            set
            {
                if (_UseTwentyPenceCoins != value)
                {
                    ReportPropertyChanging("UseTwentyPenceCoins");
                    _UseTwentyPenceCoins = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UseTwentyPenceCoins");
                }
            }
        }
        private bool _UseTwentyPenceCoins;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool UseTenPenceCoins
        {
            get
            {
                return _UseTenPenceCoins;
            }
            set
            {
                if (_UseTenPenceCoins != value)
                {
                    ReportPropertyChanging("UseTenPenceCoins");
                    _UseTenPenceCoins = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UseTenPenceCoins");
                }
            }
        }
        private bool _UseTenPenceCoins;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool UseFivePenceCoins
        {
            get
            {
                return _UseFivePenceCoins;
            }
            set
            {
                if (_UseFivePenceCoins != value)
                {
                    ReportPropertyChanging("UseFivePenceCoins");
                    _UseFivePenceCoins = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UseFivePenceCoins");
                }
            }
        }
        private bool _UseFivePenceCoins;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool UseTwoPenceCoins
        {
            get
            {
                return _UseTwoPenceCoins;
            }
            set
            {
                if (_UseTwoPenceCoins != value)
                {
                    ReportPropertyChanging("UseTwoPenceCoins");
                    _UseTwoPenceCoins = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UseTwoPenceCoins");
                }
            }
        }
        private bool _UseTwoPenceCoins;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool UseOnePenceCoins
        {
            get
            {
                return _UseOnePenceCoins;
            }
            set
            {
                if (_UseOnePenceCoins != value)
                {
                    ReportPropertyChanging("UseOnePenceCoins");
                    _UseOnePenceCoins = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UseOnePenceCoins");
                }
            }
        }
        private bool _UseOnePenceCoins;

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

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? LogoWidth
        {
            get
            {
                return _LogoWidth;
            }
            set
            {
                if (_LogoWidth != value)
                {
                    ReportPropertyChanging("LogoWidth");
                    _LogoWidth = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LogoWidth");
                }
            }
        }
        private int? _LogoWidth;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? LogoHeight
        {
            get
            {
                return _LogoHeight;
            }
            set
            {
                if (_LogoHeight != value)
                {
                    ReportPropertyChanging("LogoHeight");
                    _LogoHeight = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LogoHeight");
                }
            }
        }
        private int? _LogoHeight;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public HmrcSenderType HmrcSenderType
        {
            get
            {
                return _HmrcSenderType;
            }
            set
            {
                if (_HmrcSenderType != value)
                {
                    ReportPropertyChanging("HmrcSenderType");
                    _HmrcSenderType = value;
                    ReportPropertyChanged("HmrcSenderType");
                }
            }
        }
        private HmrcSenderType _HmrcSenderType;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public HmrcSenderType HmrcCisSenderType
        {
            get
            {
                return _HmrcCisSenderType;
            }
            set
            {
                if (_HmrcCisSenderType != value)
                {
                    ReportPropertyChanging("HmrcCisSenderType");
                    _HmrcCisSenderType = value;
                    ReportPropertyChanged("HmrcCisSenderType");
                }
            }
        }
        private HmrcSenderType _HmrcCisSenderType;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long PeriodTypeId
        {
            get
            {
                return _PeriodTypeId;
            }
            set
            {
                if (_PeriodTypeId != value)
                {
                    ReportPropertyChanging("PeriodTypeId");
                    _PeriodTypeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodTypeId");
                }
            }
        }
        private long _PeriodTypeId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public PaymentCalculationMethod PaymentCalculationMethod
        {
            get
            {
                return _PaymentCalculationMethod;
            }
            set
            {
                if (_PaymentCalculationMethod != value)
                {
                    ReportPropertyChanging("PaymentCalculationMethod");
                    _PaymentCalculationMethod = value;
                    ReportPropertyChanged("PaymentCalculationMethod");
                }
            }
        }
        private PaymentCalculationMethod _PaymentCalculationMethod;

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
                    _PaymentMethod = value;
                    ReportPropertyChanged("PaymentMethod");
                }
            }
        }
        private PaymentMethod _PaymentMethod;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int LeaveYearStartDay
        {
            get
            {
                return _LeaveYearStartDay;
            }
            set
            {
                if (_LeaveYearStartDay != value)
                {
                    ReportPropertyChanging("LeaveYearStartDay");
                    _LeaveYearStartDay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("LeaveYearStartDay");
                }
            }
        }
        private int _LeaveYearStartDay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public AnnualLeaveEntitlementCalculationMethod AnnualLeaveEntitlementCalculationMethod
        {
            get
            {
                return _AnnualLeaveEntitlementCalculationMethod;
            }
            set
            {
                if (_AnnualLeaveEntitlementCalculationMethod != value)
                {
                    ReportPropertyChanging("AnnualLeaveEntitlementCalculationMethod");
                    _AnnualLeaveEntitlementCalculationMethod = value;
                    ReportPropertyChanged("AnnualLeaveEntitlementCalculationMethod");
                }
            }
        }
        private AnnualLeaveEntitlementCalculationMethod _AnnualLeaveEntitlementCalculationMethod;
    }
}
