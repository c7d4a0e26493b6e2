using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class AdoptionLeave
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime MatchingDate
        {
            get
            {
                return _MatchingDate;
            }
            set
            {
                if (_MatchingDate != value)
                {
                    ReportPropertyChanging("MatchingDate");
                    _MatchingDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MatchingDate");
                }
            }
        }
        private DateTime _MatchingDate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime MatchingWeek
        {
            get
            {
                return _MatchingWeek;
            }
            set
            {
                if (_MatchingWeek != value)
                {
                    ReportPropertyChanging("MatchingWeek");
                    _MatchingWeek = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MatchingWeek");
                }
            }
        }
        private DateTime _MatchingWeek;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? PlacementDate
        {
            get
            {
                return _PlacementDate;
            }
            set
            {
                if (_PlacementDate != value)
                {
                    ReportPropertyChanging("PlacementDate");
                    _PlacementDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PlacementDate");
                }
            }
        }
        private DateTime? _PlacementDate;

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
