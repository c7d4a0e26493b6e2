using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A kind of deduction the employer defines once and uses on payslips: how it is calculated
    /// and what it is taken before.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "DeductionType")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class DeductionType : EntityObject, IEntity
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
        public DeductionCalculationMethod CalculationMethod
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
                    _CalculationMethod = (DeductionCalculationMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("CalculationMethod");
                }
            }
        }
        private DeductionCalculationMethod _CalculationMethod;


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
        public bool IsDeductedBeforePaye
        {
            get
            {
                return _IsDeductedBeforePaye;
            }
            set
            {
                if (_IsDeductedBeforePaye != value)
                {
                    ReportPropertyChanging("IsDeductedBeforePaye");
                    _IsDeductedBeforePaye = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforePaye");
                }
            }
        }
        private bool _IsDeductedBeforePaye;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsDeductedBeforeNationalInsurance
        {
            get
            {
                return _IsDeductedBeforeNationalInsurance;
            }
            set
            {
                if (_IsDeductedBeforeNationalInsurance != value)
                {
                    ReportPropertyChanging("IsDeductedBeforeNationalInsurance");
                    _IsDeductedBeforeNationalInsurance = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeNationalInsurance");
                }
            }
        }
        private bool _IsDeductedBeforeNationalInsurance;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsDeductedBeforeEmployeePension
        {
            get
            {
                return _IsDeductedBeforeEmployeePension;
            }
            set
            {
                if (_IsDeductedBeforeEmployeePension != value)
                {
                    ReportPropertyChanging("IsDeductedBeforeEmployeePension");
                    _IsDeductedBeforeEmployeePension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeEmployeePension");
                }
            }
        }
        private bool _IsDeductedBeforeEmployeePension;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsDeductedBeforeEmployerPension
        {
            get
            {
                return _IsDeductedBeforeEmployerPension;
            }
            set
            {
                if (_IsDeductedBeforeEmployerPension != value)
                {
                    ReportPropertyChanging("IsDeductedBeforeEmployerPension");
                    _IsDeductedBeforeEmployerPension = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeEmployerPension");
                }
            }
        }
        private bool _IsDeductedBeforeEmployerPension;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsDeductedBeforeCisDeduction
        {
            get
            {
                return _IsDeductedBeforeCisDeduction;
            }
            set
            {
                if (_IsDeductedBeforeCisDeduction != value)
                {
                    ReportPropertyChanging("IsDeductedBeforeCisDeduction");
                    _IsDeductedBeforeCisDeduction = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsDeductedBeforeCisDeduction");
                }
            }
        }
        private bool _IsDeductedBeforeCisDeduction;

        #endregion
    }
}
