using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Payslip
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsZeroPayTaxRefundWithheld
        {
            get
            {
                return _IsZeroPayTaxRefundWithheld;
            }
            set
            {
                if (_IsZeroPayTaxRefundWithheld != value)
                {
                    ReportPropertyChanging("IsZeroPayTaxRefundWithheld");
                    _IsZeroPayTaxRefundWithheld = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsZeroPayTaxRefundWithheld");
                }
            }
        }
        private bool _IsZeroPayTaxRefundWithheld;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsUsingAlternateSickPayScheme
        {
            get
            {
                return _IsUsingAlternateSickPayScheme;
            }
            set
            {
                if (_IsUsingAlternateSickPayScheme != value)
                {
                    ReportPropertyChanging("IsUsingAlternateSickPayScheme");
                    _IsUsingAlternateSickPayScheme = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUsingAlternateSickPayScheme");
                }
            }
        }
        private bool _IsUsingAlternateSickPayScheme;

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
        public bool IsIrregularPaymentPattern
        {
            get
            {
                return _IsIrregularPaymentPattern;
            }
            set
            {
                if (_IsIrregularPaymentPattern != value)
                {
                    ReportPropertyChanging("IsIrregularPaymentPattern");
                    _IsIrregularPaymentPattern = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsIrregularPaymentPattern");
                }
            }
        }
        private bool _IsIrregularPaymentPattern;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsNonIndividual
        {
            get
            {
                return _IsNonIndividual;
            }
            set
            {
                if (_IsNonIndividual != value)
                {
                    ReportPropertyChanging("IsNonIndividual");
                    _IsNonIndividual = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsNonIndividual");
                }
            }
        }
        private bool _IsNonIndividual;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsFlexibleDrawdown
        {
            get
            {
                return _IsFlexibleDrawdown;
            }
            set
            {
                if (_IsFlexibleDrawdown != value)
                {
                    ReportPropertyChanging("IsFlexibleDrawdown");
                    _IsFlexibleDrawdown = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFlexibleDrawdown");
                }
            }
        }
        private bool _IsFlexibleDrawdown;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsFlexiblyAccessingPensionRights
        {
            get
            {
                return _IsFlexiblyAccessingPensionRights;
            }
            set
            {
                if (_IsFlexiblyAccessingPensionRights != value)
                {
                    ReportPropertyChanging("IsFlexiblyAccessingPensionRights");
                    _IsFlexiblyAccessingPensionRights = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsFlexiblyAccessingPensionRights");
                }
            }
        }
        private bool _IsFlexiblyAccessingPensionRights;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsPensionDeathBenefit
        {
            get
            {
                return _IsPensionDeathBenefit;
            }
            set
            {
                if (_IsPensionDeathBenefit != value)
                {
                    ReportPropertyChanging("IsPensionDeathBenefit");
                    _IsPensionDeathBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPensionDeathBenefit");
                }
            }
        }
        private bool _IsPensionDeathBenefit;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsSeriousIllHealthLumpSum
        {
            get
            {
                return _IsSeriousIllHealthLumpSum;
            }
            set
            {
                if (_IsSeriousIllHealthLumpSum != value)
                {
                    ReportPropertyChanging("IsSeriousIllHealthLumpSum");
                    _IsSeriousIllHealthLumpSum = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSeriousIllHealthLumpSum");
                }
            }
        }
        private bool _IsSeriousIllHealthLumpSum;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsTrivialCommutationPayment
        {
            get
            {
                return _IsTrivialCommutationPayment;
            }
            set
            {
                if (_IsTrivialCommutationPayment != value)
                {
                    ReportPropertyChanging("IsTrivialCommutationPayment");
                    _IsTrivialCommutationPayment = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsTrivialCommutationPayment");
                }
            }
        }
        private bool _IsTrivialCommutationPayment;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal FlexibleDrawdownTaxablePayment
        {
            get
            {
                return _FlexibleDrawdownTaxablePayment;
            }
            set
            {
                if (_FlexibleDrawdownTaxablePayment != value)
                {
                    ReportPropertyChanging("FlexibleDrawdownTaxablePayment");
                    _FlexibleDrawdownTaxablePayment = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FlexibleDrawdownTaxablePayment");
                }
            }
        }
        private decimal _FlexibleDrawdownTaxablePayment;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal FlexibleDrawdownNonTaxablePayment
        {
            get
            {
                return _FlexibleDrawdownNonTaxablePayment;
            }
            set
            {
                if (_FlexibleDrawdownNonTaxablePayment != value)
                {
                    ReportPropertyChanging("FlexibleDrawdownNonTaxablePayment");
                    _FlexibleDrawdownNonTaxablePayment = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("FlexibleDrawdownNonTaxablePayment");
                }
            }
        }
        private decimal _FlexibleDrawdownNonTaxablePayment;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal TrivialCommutationPaymentA
        {
            get
            {
                return _TrivialCommutationPaymentA;
            }
            set
            {
                if (_TrivialCommutationPaymentA != value)
                {
                    ReportPropertyChanging("TrivialCommutationPaymentA");
                    _TrivialCommutationPaymentA = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TrivialCommutationPaymentA");
                }
            }
        }
        private decimal _TrivialCommutationPaymentA;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal TrivialCommutationPaymentB
        {
            get
            {
                return _TrivialCommutationPaymentB;
            }
            set
            {
                if (_TrivialCommutationPaymentB != value)
                {
                    ReportPropertyChanging("TrivialCommutationPaymentB");
                    _TrivialCommutationPaymentB = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TrivialCommutationPaymentB");
                }
            }
        }
        private decimal _TrivialCommutationPaymentB;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal TrivialCommutationPaymentC
        {
            get
            {
                return _TrivialCommutationPaymentC;
            }
            set
            {
                if (_TrivialCommutationPaymentC != value)
                {
                    ReportPropertyChanging("TrivialCommutationPaymentC");
                    _TrivialCommutationPaymentC = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TrivialCommutationPaymentC");
                }
            }
        }
        private decimal _TrivialCommutationPaymentC;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployerPensionablePay
        {
            get
            {
                return _EmployerPensionablePay;
            }
            set
            {
                if (_EmployerPensionablePay != value)
                {
                    ReportPropertyChanging("EmployerPensionablePay");
                    _EmployerPensionablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerPensionablePay");
                }
            }
        }
        private decimal _EmployerPensionablePay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public HoursWorkedStatus HoursWorkedStatus
        {
            get
            {
                return _HoursWorkedStatus;
            }
            set
            {
                if (_HoursWorkedStatus != value)
                {
                    ReportPropertyChanging("HoursWorkedStatus");
                    _HoursWorkedStatus = value;
                    ReportPropertyChanged("HoursWorkedStatus");
                }
            }
        }
        private HoursWorkedStatus _HoursWorkedStatus;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string FpsPaymentFrequency
        {
            get
            {
                return _FpsPaymentFrequency;
            }
            set
            {
                if (_FpsPaymentFrequency != value)
                {
                    ReportPropertyChanging("FpsPaymentFrequency");
                    _FpsPaymentFrequency = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("FpsPaymentFrequency");
                }
            }
        }
        private string _FpsPaymentFrequency;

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
    }
}
