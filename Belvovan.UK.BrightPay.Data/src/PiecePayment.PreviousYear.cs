using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class PiecePayment
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsZeroisedWhenRepeated
        {
            get
            {
                return _IsZeroisedWhenRepeated;
            }
            set
            {
                if (_IsZeroisedWhenRepeated != value)
                {
                    ReportPropertyChanging("IsZeroisedWhenRepeated");
                    _IsZeroisedWhenRepeated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsZeroisedWhenRepeated");
                }
            }
        }
        private bool _IsZeroisedWhenRepeated;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsEmployeePensionDeducted
        {
            get
            {
                return _IsEmployeePensionDeducted;
            }
            set
            {
                if (_IsEmployeePensionDeducted != value)
                {
                    ReportPropertyChanging("IsEmployeePensionDeducted");
                    _IsEmployeePensionDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployeePensionDeducted");
                }
            }
        }
        private bool _IsEmployeePensionDeducted;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsEmployerPensionDeducted
        {
            get
            {
                return _IsEmployerPensionDeducted;
            }
            set
            {
                if (_IsEmployerPensionDeducted != value)
                {
                    ReportPropertyChanging("IsEmployerPensionDeducted");
                    _IsEmployerPensionDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployerPensionDeducted");
                }
            }
        }
        private bool _IsEmployerPensionDeducted;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsVisibleOnPayslip
        {
            get
            {
                return _IsVisibleOnPayslip;
            }
            set
            {
                if (_IsVisibleOnPayslip != value)
                {
                    ReportPropertyChanging("IsVisibleOnPayslip");
                    _IsVisibleOnPayslip = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsVisibleOnPayslip");
                }
            }
        }
        private bool _IsVisibleOnPayslip;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsContributesToMinimumWageGross
        {
            get
            {
                return _IsContributesToMinimumWageGross;
            }
            set
            {
                if (_IsContributesToMinimumWageGross != value)
                {
                    ReportPropertyChanging("IsContributesToMinimumWageGross");
                    _IsContributesToMinimumWageGross = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsContributesToMinimumWageGross");
                }
            }
        }
        private bool _IsContributesToMinimumWageGross;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsCisDeductionDeducted
        {
            get
            {
                return _IsCisDeductionDeducted;
            }
            set
            {
                if (_IsCisDeductionDeducted != value)
                {
                    ReportPropertyChanging("IsCisDeductionDeducted");
                    _IsCisDeductionDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsCisDeductionDeducted");
                }
            }
        }
        private bool _IsCisDeductionDeducted;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string DescriptionOnPayslip
        {
            get
            {
                return _DescriptionOnPayslip;
            }
            set
            {
                if (_DescriptionOnPayslip != value)
                {
                    ReportPropertyChanging("DescriptionOnPayslip");
                    _DescriptionOnPayslip = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DescriptionOnPayslip");
                }
            }
        }
        private string _DescriptionOnPayslip;
    }
}
