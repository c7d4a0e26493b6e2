using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class PaternityLeave
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long StatutoryPaymentMethodId
        {
            get
            {
                return _StatutoryPaymentMethodId;
            }
            set
            {
                if (_StatutoryPaymentMethodId != value)
                {
                    ReportPropertyChanging("StatutoryPaymentMethodId");
                    _StatutoryPaymentMethodId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StatutoryPaymentMethodId");
                }
            }
        }
        private long _StatutoryPaymentMethodId;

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

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime StartDate
        {
            get
            {
                return _StartDate;
            }
            set
            {
                if (_StartDate != value)
                {
                    ReportPropertyChanging("StartDate");
                    _StartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartDate");
                }
            }
        }
        private DateTime _StartDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime EndDate
        {
            get
            {
                return _EndDate;
            }
            set
            {
                if (_EndDate != value)
                {
                    ReportPropertyChanging("EndDate");
                    _EndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EndDate");
                }
            }
        }
        private DateTime _EndDate;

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

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsUsingCalculatedAverageWeeklyEarnings
        {
            get
            {
                return _IsUsingCalculatedAverageWeeklyEarnings;
            }
            set
            {
                if (_IsUsingCalculatedAverageWeeklyEarnings != value)
                {
                    ReportPropertyChanging("IsUsingCalculatedAverageWeeklyEarnings");
                    _IsUsingCalculatedAverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUsingCalculatedAverageWeeklyEarnings");
                }
            }
        }
        private bool _IsUsingCalculatedAverageWeeklyEarnings;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal AverageWeeklyEarnings
        {
            get
            {
                return _AverageWeeklyEarnings;
            }
            set
            {
                if (_AverageWeeklyEarnings != value)
                {
                    ReportPropertyChanging("AverageWeeklyEarnings");
                    _AverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AverageWeeklyEarnings");
                }
            }
        }
        private decimal _AverageWeeklyEarnings;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? OverridingAverageWeeklyEarnings
        {
            get
            {
                return _OverridingAverageWeeklyEarnings;
            }
            set
            {
                if (_OverridingAverageWeeklyEarnings != value)
                {
                    ReportPropertyChanging("OverridingAverageWeeklyEarnings");
                    _OverridingAverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OverridingAverageWeeklyEarnings");
                }
            }
        }
        private decimal? _OverridingAverageWeeklyEarnings;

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
