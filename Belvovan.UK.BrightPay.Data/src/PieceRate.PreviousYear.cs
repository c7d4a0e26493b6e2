using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class PieceRate
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsPayeDeducted
        {
            get
            {
                return _IsPayeDeducted;
            }
            set
            {
                if (_IsPayeDeducted != value)
                {
                    ReportPropertyChanging("IsPayeDeducted");
                    _IsPayeDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPayeDeducted");
                }
            }
        }
        private bool _IsPayeDeducted;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsNationalInsuranceDeducted
        {
            get
            {
                return _IsNationalInsuranceDeducted;
            }
            set
            {
                if (_IsNationalInsuranceDeducted != value)
                {
                    ReportPropertyChanging("IsNationalInsuranceDeducted");
                    _IsNationalInsuranceDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsNationalInsuranceDeducted");
                }
            }
        }
        private bool _IsNationalInsuranceDeducted;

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
    }
}
