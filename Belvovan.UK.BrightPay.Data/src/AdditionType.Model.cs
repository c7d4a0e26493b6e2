using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A kind of addition the employer defines once and uses on payslips: how it is calculated
    /// and what it is subject to.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "AdditionType")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class AdditionType : EntityObject, IEntity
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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public AdditionCalculationMethod CalculationMethod
        {
            get
            {
                return _CalculationMethod;
            }
            set
            {
                if (_CalculationMethod != value)
                {
                    ReportPropertyChanging("CalculationMethod");
                    _CalculationMethod = (AdditionCalculationMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("CalculationMethod");
                }
            }
        }
        private AdditionCalculationMethod _CalculationMethod;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                if (_Amount != value)
                {
                    ReportPropertyChanging("Amount");
                    _Amount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Amount");
                }
            }
        }
        private decimal _Amount;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public RepetitionMethod RepetitionMethod
        {
            get
            {
                return _RepetitionMethod;
            }
            set
            {
                if (_RepetitionMethod != value)
                {
                    ReportPropertyChanging("RepetitionMethod");
                    _RepetitionMethod = (RepetitionMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("RepetitionMethod");
                }
            }
        }
        private RepetitionMethod _RepetitionMethod;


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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsNotional
        {
            get
            {
                return _IsNotional;
            }
            set
            {
                if (_IsNotional != value)
                {
                    ReportPropertyChanging("IsNotional");
                    _IsNotional = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsNotional");
                }
            }
        }
        private bool _IsNotional;

        #endregion
    }
}
