using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class MaternityLeave
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime ExpectedBirthDate
        {
            get
            {
                return _ExpectedBirthDate;
            }
            set
            {
                if (_ExpectedBirthDate != value)
                {
                    ReportPropertyChanging("ExpectedBirthDate");
                    _ExpectedBirthDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ExpectedBirthDate");
                }
            }
        }
        private DateTime _ExpectedBirthDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime ExpectedWeekOfChildbirth
        {
            get
            {
                return _ExpectedWeekOfChildbirth;
            }
            set
            {
                if (_ExpectedWeekOfChildbirth != value)
                {
                    ReportPropertyChanging("ExpectedWeekOfChildbirth");
                    _ExpectedWeekOfChildbirth = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ExpectedWeekOfChildbirth");
                }
            }
        }
        private DateTime _ExpectedWeekOfChildbirth;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime QualifyingWeek
        {
            get
            {
                return _QualifyingWeek;
            }
            set
            {
                if (_QualifyingWeek != value)
                {
                    ReportPropertyChanging("QualifyingWeek");
                    _QualifyingWeek = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("QualifyingWeek");
                }
            }
        }
        private DateTime _QualifyingWeek;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? ActualBirthDate
        {
            get
            {
                return _ActualBirthDate;
            }
            set
            {
                if (_ActualBirthDate != value)
                {
                    ReportPropertyChanging("ActualBirthDate");
                    _ActualBirthDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ActualBirthDate");
                }
            }
        }
        private DateTime? _ActualBirthDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? DesiredStartDate
        {
            get
            {
                return _DesiredStartDate;
            }
            set
            {
                if (_DesiredStartDate != value)
                {
                    ReportPropertyChanging("DesiredStartDate");
                    _DesiredStartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DesiredStartDate");
                }
            }
        }
        private DateTime? _DesiredStartDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? PregnancyRelatedIllnessStartDate
        {
            get
            {
                return _PregnancyRelatedIllnessStartDate;
            }
            set
            {
                if (_PregnancyRelatedIllnessStartDate != value)
                {
                    ReportPropertyChanging("PregnancyRelatedIllnessStartDate");
                    _PregnancyRelatedIllnessStartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PregnancyRelatedIllnessStartDate");
                }
            }
        }
        private DateTime? _PregnancyRelatedIllnessStartDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public AverageWeeklyEarningsCalculationMethod AverageWeeklyEarningsCalculationMethod
        {
            get
            {
                return _AverageWeeklyEarningsCalculationMethod;
            }
            set
            {
                if (_AverageWeeklyEarningsCalculationMethod != value)
                {
                    ReportPropertyChanging("AverageWeeklyEarningsCalculationMethod");
                    _AverageWeeklyEarningsCalculationMethod = value;
                    ReportPropertyChanged("AverageWeeklyEarningsCalculationMethod");
                }
            }
        }
        private AverageWeeklyEarningsCalculationMethod _AverageWeeklyEarningsCalculationMethod;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal Auto_AverageWeeklyEarnings
        {
            get
            {
                return _Auto_AverageWeeklyEarnings;
            }
            set
            {
                if (_Auto_AverageWeeklyEarnings != value)
                {
                    ReportPropertyChanging("Auto_AverageWeeklyEarnings");
                    _Auto_AverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Auto_AverageWeeklyEarnings");
                }
            }
        }
        private decimal _Auto_AverageWeeklyEarnings;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal ManualByEarnings_AverageWeeklyEarnings
        {
            get
            {
                return _ManualByEarnings_AverageWeeklyEarnings;
            }
            set
            {
                if (_ManualByEarnings_AverageWeeklyEarnings != value)
                {
                    ReportPropertyChanging("ManualByEarnings_AverageWeeklyEarnings");
                    _ManualByEarnings_AverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ManualByEarnings_AverageWeeklyEarnings");
                }
            }
        }
        private decimal _ManualByEarnings_AverageWeeklyEarnings;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal ManualByAmount_AverageWeeklyEarnings
        {
            get
            {
                return _ManualByAmount_AverageWeeklyEarnings;
            }
            set
            {
                if (_ManualByAmount_AverageWeeklyEarnings != value)
                {
                    ReportPropertyChanging("ManualByAmount_AverageWeeklyEarnings");
                    _ManualByAmount_AverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ManualByAmount_AverageWeeklyEarnings");
                }
            }
        }
        private decimal _ManualByAmount_AverageWeeklyEarnings;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string ManualByEarnings_Data
        {
            get
            {
                return _ManualByEarnings_Data;
            }
            set
            {
                if (_ManualByEarnings_Data != value)
                {
                    ReportPropertyChanging("ManualByEarnings_Data");
                    _ManualByEarnings_Data = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("ManualByEarnings_Data");
                }
            }
        }
        private string _ManualByEarnings_Data;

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
    }
}
