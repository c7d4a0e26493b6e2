using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The Payslip entity of the BrightPayModel: its key and foreign keys, the employee's settings as
    /// they stand on the payslip, and the figures its calculation stores.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "Payslip")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class Payslip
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

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long PeriodId
        {
            get
            {
                return _PeriodId;
            }
            set
            {
                if (_PeriodId != value)
                {
                    ReportPropertyChanging("PeriodId");
                    _PeriodId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodId");
                }
            }
        }
        private long _PeriodId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? AeContributionId
        {
            get
            {
                return _AeContributionId;
            }
            set
            {
                if (_AeContributionId != value)
                {
                    ReportPropertyChanging("AeContributionId");
                    _AeContributionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeContributionId");
                }
            }
        }
        private long? _AeContributionId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? AeEnrolmentId
        {
            get
            {
                return _AeEnrolmentId;
            }
            set
            {
                if (_AeEnrolmentId != value)
                {
                    ReportPropertyChanging("AeEnrolmentId");
                    _AeEnrolmentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeEnrolmentId");
                }
            }
        }
        private long? _AeEnrolmentId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string TaxCode
        {
            get
            {
                return _TaxCode;
            }
            set
            {
                if (_TaxCode != value)
                {
                    ReportPropertyChanging("TaxCode");
                    _TaxCode = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TaxCode");
                }
            }
        }
        private string _TaxCode;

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

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public MinimumWageProfile MinimumWageProfile
        {
            get
            {
                return _MinimumWageProfile;
            }
            set
            {
                if (_MinimumWageProfile != value)
                {
                    ReportPropertyChanging("MinimumWageProfile");
                    _MinimumWageProfile = (MinimumWageProfile)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("MinimumWageProfile");
                }
            }
        }
        private MinimumWageProfile _MinimumWageProfile;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsWeek53
        {
            get
            {
                return _IsWeek53;
            }
            set
            {
                if (_IsWeek53 != value)
                {
                    ReportPropertyChanging("IsWeek53");
                    _IsWeek53 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsWeek53");
                }
            }
        }
        private bool _IsWeek53;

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
        public decimal BasicPay
        {
            get
            {
                return _BasicPay;
            }
            set
            {
                if (_BasicPay != value)
                {
                    ReportPropertyChanging("BasicPay");
                    _BasicPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BasicPay");
                }
            }
        }
        private decimal _BasicPay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal GrossPay
        {
            get
            {
                return _GrossPay;
            }
            set
            {
                if (_GrossPay != value)
                {
                    ReportPropertyChanging("GrossPay");
                    _GrossPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("GrossPay");
                }
            }
        }
        private decimal _GrossPay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal GrossPayForPercentageAdditions
        {
            get
            {
                return _GrossPayForPercentageAdditions;
            }
            set
            {
                if (_GrossPayForPercentageAdditions != value)
                {
                    ReportPropertyChanging("GrossPayForPercentageAdditions");
                    _GrossPayForPercentageAdditions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("GrossPayForPercentageAdditions");
                }
            }
        }
        private decimal _GrossPayForPercentageAdditions;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NetPay
        {
            get
            {
                return _NetPay;
            }
            set
            {
                if (_NetPay != value)
                {
                    ReportPropertyChanging("NetPay");
                    _NetPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NetPay");
                }
            }
        }
        private decimal _NetPay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal OverridingPaymentAmount
        {
            get
            {
                return _OverridingPaymentAmount;
            }
            set
            {
                if (_OverridingPaymentAmount != value)
                {
                    ReportPropertyChanging("OverridingPaymentAmount");
                    _OverridingPaymentAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OverridingPaymentAmount");
                }
            }
        }
        private decimal _OverridingPaymentAmount;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal AdditionalPreviousTax
        {
            get
            {
                return _AdditionalPreviousTax;
            }
            set
            {
                if (_AdditionalPreviousTax != value)
                {
                    ReportPropertyChanging("AdditionalPreviousTax");
                    _AdditionalPreviousTax = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdditionalPreviousTax");
                }
            }
        }
        private decimal _AdditionalPreviousTax;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal TaxablePay
        {
            get
            {
                return _TaxablePay;
            }
            set
            {
                if (_TaxablePay != value)
                {
                    ReportPropertyChanging("TaxablePay");
                    _TaxablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TaxablePay");
                }
            }
        }
        private decimal _TaxablePay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal CumulativeTaxablePay
        {
            get
            {
                return _CumulativeTaxablePay;
            }
            set
            {
                if (_CumulativeTaxablePay != value)
                {
                    ReportPropertyChanging("CumulativeTaxablePay");
                    _CumulativeTaxablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeTaxablePay");
                }
            }
        }
        private decimal _CumulativeTaxablePay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal CumulativeTax
        {
            get
            {
                return _CumulativeTax;
            }
            set
            {
                if (_CumulativeTax != value)
                {
                    ReportPropertyChanging("CumulativeTax");
                    _CumulativeTax = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeTax");
                }
            }
        }
        private decimal _CumulativeTax;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal FreePay
        {
            get
            {
                return _FreePay;
            }
            set
            {
                if (_FreePay != value)
                {
                    ReportPropertyChanging("FreePay");
                    _FreePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FreePay");
                }
            }
        }
        private decimal _FreePay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal TaxBeforeRegulatoryLimit
        {
            get
            {
                return _TaxBeforeRegulatoryLimit;
            }
            set
            {
                if (_TaxBeforeRegulatoryLimit != value)
                {
                    ReportPropertyChanging("TaxBeforeRegulatoryLimit");
                    _TaxBeforeRegulatoryLimit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TaxBeforeRegulatoryLimit");
                }
            }
        }
        private decimal _TaxBeforeRegulatoryLimit;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal Tax
        {
            get
            {
                return _Tax;
            }
            set
            {
                if (_Tax != value)
                {
                    ReportPropertyChanging("Tax");
                    _Tax = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Tax");
                }
            }
        }
        private decimal _Tax;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NicablePay
        {
            get
            {
                return _NicablePay;
            }
            set
            {
                if (_NicablePay != value)
                {
                    ReportPropertyChanging("NicablePay");
                    _NicablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NicablePay");
                }
            }
        }
        private decimal _NicablePay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EarningsToLel
        {
            get
            {
                return _EarningsToLel;
            }
            set
            {
                if (_EarningsToLel != value)
                {
                    ReportPropertyChanging("EarningsToLel");
                    _EarningsToLel = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsToLel");
                }
            }
        }
        private decimal _EarningsToLel;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EarningsFromLelToPt
        {
            get
            {
                return _EarningsFromLelToPt;
            }
            set
            {
                if (_EarningsFromLelToPt != value)
                {
                    ReportPropertyChanging("EarningsFromLelToPt");
                    _EarningsFromLelToPt = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsFromLelToPt");
                }
            }
        }
        private decimal _EarningsFromLelToPt;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EarningsFromPtToUel
        {
            get
            {
                return _EarningsFromPtToUel;
            }
            set
            {
                if (_EarningsFromPtToUel != value)
                {
                    ReportPropertyChanging("EarningsFromPtToUel");
                    _EarningsFromPtToUel = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsFromPtToUel");
                }
            }
        }
        private decimal _EarningsFromPtToUel;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EarningsFromLelToSt
        {
            get
            {
                return _EarningsFromLelToSt;
            }
            set
            {
                if (_EarningsFromLelToSt != value)
                {
                    ReportPropertyChanging("EarningsFromLelToSt");
                    _EarningsFromLelToSt = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsFromLelToSt");
                }
            }
        }
        private decimal _EarningsFromLelToSt;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EarningsFromStToUst
        {
            get
            {
                return _EarningsFromStToUst;
            }
            set
            {
                if (_EarningsFromStToUst != value)
                {
                    ReportPropertyChanging("EarningsFromStToUst");
                    _EarningsFromStToUst = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsFromStToUst");
                }
            }
        }
        private decimal _EarningsFromStToUst;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployeeNIContribution
        {
            get
            {
                return _EmployeeNIContribution;
            }
            set
            {
                if (_EmployeeNIContribution != value)
                {
                    ReportPropertyChanging("EmployeeNIContribution");
                    _EmployeeNIContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeNIContribution");
                }
            }
        }
        private decimal _EmployeeNIContribution;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployerNIContribution
        {
            get
            {
                return _EmployerNIContribution;
            }
            set
            {
                if (_EmployerNIContribution != value)
                {
                    ReportPropertyChanging("EmployerNIContribution");
                    _EmployerNIContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerNIContribution");
                }
            }
        }
        private decimal _EmployerNIContribution;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployeeNIRefund
        {
            get
            {
                return _EmployeeNIRefund;
            }
            set
            {
                if (_EmployeeNIRefund != value)
                {
                    ReportPropertyChanging("EmployeeNIRefund");
                    _EmployeeNIRefund = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeNIRefund");
                }
            }
        }
        private decimal _EmployeeNIRefund;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployeeNIContributionMinusRefund
        {
            get
            {
                return _EmployeeNIContributionMinusRefund;
            }
            set
            {
                if (_EmployeeNIContributionMinusRefund != value)
                {
                    ReportPropertyChanging("EmployeeNIContributionMinusRefund");
                    _EmployeeNIContributionMinusRefund = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeNIContributionMinusRefund");
                }
            }
        }
        private decimal _EmployeeNIContributionMinusRefund;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployerNIClass1aContribution
        {
            get
            {
                return _EmployerNIClass1aContribution;
            }
            set
            {
                if (_EmployerNIClass1aContribution != value)
                {
                    ReportPropertyChanging("EmployerNIClass1aContribution");
                    _EmployerNIClass1aContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerNIClass1aContribution");
                }
            }
        }
        private decimal _EmployerNIClass1aContribution;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal CumulativeTerminationAwards
        {
            get
            {
                return _CumulativeTerminationAwards;
            }
            set
            {
                if (_CumulativeTerminationAwards != value)
                {
                    ReportPropertyChanging("CumulativeTerminationAwards");
                    _CumulativeTerminationAwards = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CumulativeTerminationAwards");
                }
            }
        }
        private decimal _CumulativeTerminationAwards;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal StudentLoanDeduction
        {
            get
            {
                return _StudentLoanDeduction;
            }
            set
            {
                if (_StudentLoanDeduction != value)
                {
                    ReportPropertyChanging("StudentLoanDeduction");
                    _StudentLoanDeduction = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StudentLoanDeduction");
                }
            }
        }
        private decimal _StudentLoanDeduction;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal PostgraduateLoanDeduction
        {
            get
            {
                return _PostgraduateLoanDeduction;
            }
            set
            {
                if (_PostgraduateLoanDeduction != value)
                {
                    ReportPropertyChanging("PostgraduateLoanDeduction");
                    _PostgraduateLoanDeduction = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PostgraduateLoanDeduction");
                }
            }
        }
        private decimal _PostgraduateLoanDeduction;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployeePensionablePay
        {
            get
            {
                return _EmployeePensionablePay;
            }
            set
            {
                if (_EmployeePensionablePay != value)
                {
                    ReportPropertyChanging("EmployeePensionablePay");
                    _EmployeePensionablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeePensionablePay");
                }
            }
        }
        private decimal _EmployeePensionablePay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsStarter
        {
            get
            {
                return _IsStarter;
            }
            set
            {
                if (_IsStarter != value)
                {
                    ReportPropertyChanging("IsStarter");
                    _IsStarter = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsStarter");
                }
            }
        }
        private bool _IsStarter;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal PreviousEmploymentCumulativePay
        {
            get
            {
                return _PreviousEmploymentCumulativePay;
            }
            set
            {
                if (_PreviousEmploymentCumulativePay != value)
                {
                    ReportPropertyChanging("PreviousEmploymentCumulativePay");
                    _PreviousEmploymentCumulativePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreviousEmploymentCumulativePay");
                }
            }
        }
        private decimal _PreviousEmploymentCumulativePay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal PreviousEmploymentCumulativeTax
        {
            get
            {
                return _PreviousEmploymentCumulativeTax;
            }
            set
            {
                if (_PreviousEmploymentCumulativeTax != value)
                {
                    ReportPropertyChanging("PreviousEmploymentCumulativeTax");
                    _PreviousEmploymentCumulativeTax = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PreviousEmploymentCumulativeTax");
                }
            }
        }
        private decimal _PreviousEmploymentCumulativeTax;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public AeStatus AeStatus
        {
            get
            {
                return _AeStatus;
            }
            set
            {
                if (_AeStatus != value)
                {
                    ReportPropertyChanging("AeStatus");
                    _AeStatus = (AeStatus)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("AeStatus");
                }
            }
        }
        private AeStatus _AeStatus;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public AeWorkerCategory AeWorkerCategory
        {
            get
            {
                return _AeWorkerCategory;
            }
            set
            {
                if (_AeWorkerCategory != value)
                {
                    ReportPropertyChanging("AeWorkerCategory");
                    _AeWorkerCategory = (AeWorkerCategory)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("AeWorkerCategory");
                }
            }
        }
        private AeWorkerCategory _AeWorkerCategory;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? AeAssessmentDate
        {
            get
            {
                return _AeAssessmentDate;
            }
            set
            {
                if (_AeAssessmentDate != value)
                {
                    ReportPropertyChanging("AeAssessmentDate");
                    _AeAssessmentDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeAssessmentDate");
                }
            }
        }
        private DateTime? _AeAssessmentDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? AeDeferralDate
        {
            get
            {
                return _AeDeferralDate;
            }
            set
            {
                if (_AeDeferralDate != value)
                {
                    ReportPropertyChanging("AeDeferralDate");
                    _AeDeferralDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeDeferralDate");
                }
            }
        }
        private DateTime? _AeDeferralDate;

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
        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPiecePayment", "PiecePayment")]
        public EntityCollection<PiecePayment> PiecePayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PiecePayment>("BrightPayModel.PayslipPiecePayment", "PiecePayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PiecePayment>("BrightPayModel.PayslipPiecePayment", "PiecePayment", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipStatutoryNeonatalCarePayPayment", "StatutoryNeonatalCarePayPayment")]
        public EntityCollection<StatutoryNeonatalCarePayPayment> StatutoryNeonatalCarePayPayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryNeonatalCarePayPayment>("BrightPayModel.PayslipStatutoryNeonatalCarePayPayment", "StatutoryNeonatalCarePayPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<StatutoryNeonatalCarePayPayment>("BrightPayModel.PayslipStatutoryNeonatalCarePayPayment", "StatutoryNeonatalCarePayPayment", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipStatutoryParentalBereavementPayPayment", "StatutoryParentalBereavementPayPayment")]
        public EntityCollection<StatutoryParentalBereavementPayPayment> StatutoryParentalBereavementPayPayments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryParentalBereavementPayPayment>("BrightPayModel.PayslipStatutoryParentalBereavementPayPayment", "StatutoryParentalBereavementPayPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<StatutoryParentalBereavementPayPayment>("BrightPayModel.PayslipStatutoryParentalBereavementPayPayment", "StatutoryParentalBereavementPayPayment", value);
                }
            }
        }

        #endregion
    }
}
