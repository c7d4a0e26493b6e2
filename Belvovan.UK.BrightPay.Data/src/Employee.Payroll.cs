using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The Employee entity's payment, rate, National Insurance, student loan and director
    /// properties, which the other partials of Employee and its payslips read.
    /// </summary>
    public partial class Employee
    {
        #region Primitive Properties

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
        public NationalInsuranceAge NationalInsuranceAge
        {
            get
            {
                return _NationalInsuranceAge;
            }
            set
            {
                if (_NationalInsuranceAge != value)
                {
                    ReportPropertyChanging("NationalInsuranceAge");
                    _NationalInsuranceAge = (NationalInsuranceAge)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("NationalInsuranceAge");
                }
            }
        }
        private NationalInsuranceAge _NationalInsuranceAge;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public StudentLoanPlan StudentLoanPlan
        {
            get
            {
                return _StudentLoanPlan;
            }
            set
            {
                if (_StudentLoanPlan != value)
                {
                    ReportPropertyChanging("StudentLoanPlan");
                    _StudentLoanPlan = (StudentLoanPlan)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("StudentLoanPlan");
                }
            }
        }
        private StudentLoanPlan _StudentLoanPlan;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? StudentLoanStartDate
        {
            get
            {
                return _StudentLoanStartDate;
            }
            set
            {
                if (_StudentLoanStartDate != value)
                {
                    ReportPropertyChanging("StudentLoanStartDate");
                    _StudentLoanStartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StudentLoanStartDate");
                }
            }
        }
        private DateTime? _StudentLoanStartDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? StudentLoanStopDate
        {
            get
            {
                return _StudentLoanStopDate;
            }
            set
            {
                if (_StudentLoanStopDate != value)
                {
                    ReportPropertyChanging("StudentLoanStopDate");
                    _StudentLoanStopDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StudentLoanStopDate");
                }
            }
        }
        private DateTime? _StudentLoanStopDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public PostgraduateLoanPlan PostgraduateLoanPlan
        {
            get
            {
                return _PostgraduateLoanPlan;
            }
            set
            {
                if (_PostgraduateLoanPlan != value)
                {
                    ReportPropertyChanging("PostgraduateLoanPlan");
                    _PostgraduateLoanPlan = (PostgraduateLoanPlan)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("PostgraduateLoanPlan");
                }
            }
        }
        private PostgraduateLoanPlan _PostgraduateLoanPlan;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? PostgraduateLoanStartDate
        {
            get
            {
                return _PostgraduateLoanStartDate;
            }
            set
            {
                if (_PostgraduateLoanStartDate != value)
                {
                    ReportPropertyChanging("PostgraduateLoanStartDate");
                    _PostgraduateLoanStartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PostgraduateLoanStartDate");
                }
            }
        }
        private DateTime? _PostgraduateLoanStartDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? PostgraduateLoanStopDate
        {
            get
            {
                return _PostgraduateLoanStopDate;
            }
            set
            {
                if (_PostgraduateLoanStopDate != value)
                {
                    ReportPropertyChanging("PostgraduateLoanStopDate");
                    _PostgraduateLoanStopDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PostgraduateLoanStopDate");
                }
            }
        }
        private DateTime? _PostgraduateLoanStopDate;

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
        public bool IsDirectorDuringYear
        {
            get
            {
                return _IsDirectorDuringYear;
            }
            set
            {
                if (_IsDirectorDuringYear != value)
                {
                    ReportPropertyChanging("IsDirectorDuringYear");
                    _IsDirectorDuringYear = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDirectorDuringYear");
                }
            }
        }
        private bool _IsDirectorDuringYear;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? DirectorStartDate
        {
            get
            {
                return _DirectorStartDate;
            }
            set
            {
                if (_DirectorStartDate != value)
                {
                    ReportPropertyChanging("DirectorStartDate");
                    _DirectorStartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DirectorStartDate");
                }
            }
        }
        private DateTime? _DirectorStartDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? DirectorEndDate
        {
            get
            {
                return _DirectorEndDate;
            }
            set
            {
                if (_DirectorEndDate != value)
                {
                    ReportPropertyChanging("DirectorEndDate");
                    _DirectorEndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DirectorEndDate");
                }
            }
        }
        private DateTime? _DirectorEndDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsOffPayrollWorker
        {
            get
            {
                return _IsOffPayrollWorker;
            }
            set
            {
                if (_IsOffPayrollWorker != value)
                {
                    ReportPropertyChanging("IsOffPayrollWorker");
                    _IsOffPayrollWorker = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsOffPayrollWorker");
                }
            }
        }
        private bool _IsOffPayrollWorker;

        /// <summary>
        /// The gender as its number (the data file holds Gender).
        /// </summary>
        public long GenderId
        {
            get { return (long)Gender; }
            set { Gender = (Gender)value; }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsPeriodOneBasis
        {
            get
            {
                return _IsPeriodOneBasis;
            }
            set
            {
                if (_IsPeriodOneBasis != value)
                {
                    ReportPropertyChanging("IsPeriodOneBasis");
                    _IsPeriodOneBasis = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPeriodOneBasis");
                }
            }
        }
        private bool _IsPeriodOneBasis;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public NationalInsuranceCircumstance NationalInsuranceCircumstance
        {
            get
            {
                return _NationalInsuranceCircumstance;
            }
            set
            {
                if (_NationalInsuranceCircumstance != value)
                {
                    ReportPropertyChanging("NationalInsuranceCircumstance");
                    _NationalInsuranceCircumstance = (NationalInsuranceCircumstance)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("NationalInsuranceCircumstance");
                }
            }
        }
        private NationalInsuranceCircumstance _NationalInsuranceCircumstance;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public NationalInsuranceLocation NationalInsuranceLocation
        {
            get
            {
                return _NationalInsuranceLocation;
            }
            set
            {
                if (_NationalInsuranceLocation != value)
                {
                    ReportPropertyChanging("NationalInsuranceLocation");
                    _NationalInsuranceLocation = (NationalInsuranceLocation)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("NationalInsuranceLocation");
                }
            }
        }
        private NationalInsuranceLocation _NationalInsuranceLocation;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public NationalInsuranceTable NationalInsuranceTable
        {
            get
            {
                return _NationalInsuranceTable;
            }
            set
            {
                if (_NationalInsuranceTable != value)
                {
                    ReportPropertyChanging("NationalInsuranceTable");
                    _NationalInsuranceTable = (NationalInsuranceTable)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("NationalInsuranceTable");
                }
            }
        }
        private NationalInsuranceTable _NationalInsuranceTable;
        #endregion
    }
}
