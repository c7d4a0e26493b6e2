using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class SickLeave
    {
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

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? EndDate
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
        private DateTime? _EndDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? StatutoryPayStartDate
        {
            get
            {
                return _StatutoryPayStartDate;
            }
            set
            {
                if (_StatutoryPayStartDate != value)
                {
                    ReportPropertyChanging("StatutoryPayStartDate");
                    _StatutoryPayStartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StatutoryPayStartDate");
                }
            }
        }
        private DateTime? _StatutoryPayStartDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsOverridingAverageWeeklyEarnings
        {
            get
            {
                return _IsOverridingAverageWeeklyEarnings;
            }
            set
            {
                if (_IsOverridingAverageWeeklyEarnings != value)
                {
                    ReportPropertyChanging("IsOverridingAverageWeeklyEarnings");
                    _IsOverridingAverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsOverridingAverageWeeklyEarnings");
                }
            }
        }
        private bool _IsOverridingAverageWeeklyEarnings;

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
    }
}
