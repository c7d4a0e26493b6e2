using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Day
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsWorkingDay
        {
            get
            {
                return _IsWorkingDay;
            }
            set
            {
                if (_IsWorkingDay != value)
                {
                    ReportPropertyChanging("IsWorkingDay");
                    _IsWorkingDay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsWorkingDay");
                }
            }
        }
        private bool _IsWorkingDay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAbsent
        {
            get
            {
                return _IsAbsent;
            }
            set
            {
                if (_IsAbsent != value)
                {
                    ReportPropertyChanging("IsAbsent");
                    _IsAbsent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAbsent");
                }
            }
        }
        private bool _IsAbsent;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsStrike
        {
            get
            {
                return _IsStrike;
            }
            set
            {
                if (_IsStrike != value)
                {
                    ReportPropertyChanging("IsStrike");
                    _IsStrike = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsStrike");
                }
            }
        }
        private bool _IsStrike;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsSspPeriodOfIncapacityToWork
        {
            get
            {
                return _IsSspPeriodOfIncapacityToWork;
            }
            set
            {
                if (_IsSspPeriodOfIncapacityToWork != value)
                {
                    ReportPropertyChanging("IsSspPeriodOfIncapacityToWork");
                    _IsSspPeriodOfIncapacityToWork = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSspPeriodOfIncapacityToWork");
                }
            }
        }
        private bool _IsSspPeriodOfIncapacityToWork;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsSspWaitingDay
        {
            get
            {
                return _IsSspWaitingDay;
            }
            set
            {
                if (_IsSspWaitingDay != value)
                {
                    ReportPropertyChanging("IsSspWaitingDay");
                    _IsSspWaitingDay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSspWaitingDay");
                }
            }
        }
        private bool _IsSspWaitingDay;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? MppMaternityLeaveId
        {
            get
            {
                return _MppMaternityLeaveId;
            }
            set
            {
                if (_MppMaternityLeaveId != value)
                {
                    ReportPropertyChanging("MppMaternityLeaveId");
                    _MppMaternityLeaveId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MppMaternityLeaveId");
                }
            }
        }
        private long? _MppMaternityLeaveId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NumberOfHours
        {
            get
            {
                return _NumberOfHours;
            }
            set
            {
                if (_NumberOfHours != value)
                {
                    ReportPropertyChanging("NumberOfHours");
                    _NumberOfHours = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfHours");
                }
            }
        }
        private decimal _NumberOfHours;
    }
}
