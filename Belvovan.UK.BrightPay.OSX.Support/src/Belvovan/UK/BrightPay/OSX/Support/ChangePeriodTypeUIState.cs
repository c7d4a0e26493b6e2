/*
 	# public access, anyone can access
	+ protected access, class members and inheritors can access
	~ internal access, only the assembly can access
	- private access, only members of the class can access
	/ protected internal access, either inheritors or within the assembly can access
	** readOnly
	*/
using System;

namespace Belvovan.UK.BrightPay.OSX.Support
{ 
    /// <summary>
    /// Holds the choices and derived values for changing a pay period type as bindable properties.
    /// Every setter raises PropertyChanging before storing and PropertyChanged after, and
    /// CallerMemberName names the property in each event. Both events are raised even when the
    /// assigned value equals the current one.
    /// </summary>
    public class ChangePeriodTypeUIState : StateNotifier, Belvovan.UK.BrightPay.Support.IChangePeriodTypeUIState
    {
        /// <summary>
        /// Unlike the other backing stores, this is a private auto-property rather than a field. It
        /// is read and written only through IsOverlappingPeriodsAllowed below, so it behaves the
        /// same way.
        /// </summary>
        bool _isOverlappingPeriodsAllowed { get; set; }

        public bool IsOverlappingPeriodsAllowed
        {
            get
            {
                
                return _isOverlappingPeriodsAllowed;
            }
            set
            {
                // PropertyChanging handlers still read the old value, because the store is written
                // only between the two notifications.
                OnPropertyChanging();
                this._isOverlappingPeriodsAllowed = value;
                OnPropertyChanged();
            }
        }

        bool _isUpdatePeriodPayments;

        public bool IsUpdatePeriodPayments
        {
            get
            {
                return _isUpdatePeriodPayments;
            }
            set
            {
                OnPropertyChanging();
                this._isUpdatePeriodPayments = value;
                OnPropertyChanged();
            }
        }

        bool _isUpdatePeriodPaymentsVisible;

        public bool IsUpdatePeriodPaymentsVisible
        {
            get
            {
                return _isUpdatePeriodPaymentsVisible;
            }
            set
            {
                OnPropertyChanging();
                this._isUpdatePeriodPaymentsVisible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Nullable, so null is a third state alongside true and false, and it is what the property
        /// returns until a value is assigned.
        /// </summary>
        bool? _isScheduleAlreadySetUp;

        public bool? IsScheduleAlreadySetUp
        {
            get
            {
                return _isScheduleAlreadySetUp;
            }
            set
            {
                OnPropertyChanging();
                this._isScheduleAlreadySetUp = value;
                OnPropertyChanged();
            }
        }

        bool _isPeriodsRemaining;

        public bool IsPeriodsRemaining
        {
            get
            {
                return _isPeriodsRemaining;
            }
            set
            {
                OnPropertyChanging();
                this._isPeriodsRemaining = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Notifications fire only when the reference is replaced. Changes made inside the assigned
        /// Entities object raise nothing from this class.
        /// </summary>
        Belvovan.UK.BrightPay.Data.Entities _entities;

        public Belvovan.UK.BrightPay.Data.Entities Entities   
        {
            get
            {
                return _entities;
            }
            set
            {
                OnPropertyChanging();
                this._entities = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null until assigned. The setter stores whatever string it is given, including null or
        /// empty, without checks.
        /// </summary>
        string _errorMessage;

        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                OnPropertyChanging();
                this._errorMessage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Like the other reference-typed stores, this starts as null and is not validated when
        /// set.
        /// </summary>
        Belvovan.UK.BrightPay.Data.Period _previousPeriod;

        public Belvovan.UK.BrightPay.Data.Period PreviousPeriod
        {
            get
            {
                return _previousPeriod;
            }
            set
            {
                OnPropertyChanging();
                this._previousPeriod = value;
                OnPropertyChanged();
            }
        }

        Belvovan.UK.BrightPay.Data.PeriodType _newPeriodType;

        public Belvovan.UK.BrightPay.Data.PeriodType NewPeriodType
        {
            get
            {
                return _newPeriodType;
            }
            set
            {
                OnPropertyChanging();
                this._newPeriodType = value;
                OnPropertyChanged();
            }
        }

        Belvovan.UK.BrightPay.Data.Period _startingPeriod;

        public Belvovan.UK.BrightPay.Data.Period StartingPeriod
        {
            get
            {
                return _startingPeriod;
            }
            set
            {
                OnPropertyChanging();
                this._startingPeriod = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Nullable, unlike StartingEndMonth below, so a weekly end date can stay unset as null.
        /// </summary>
        DateTime? _startingWeeklyPeriodEndDate;

        public DateTime? StartingWeeklyPeriodEndDate
        {
            get
            {
                return _startingWeeklyPeriodEndDate;
            }
            set
            {
                OnPropertyChanging();
                this._startingWeeklyPeriodEndDate = value;
                OnPropertyChanged();
            }
        }

        Belvovan.UK.BrightPay.Data.PayDateOffsetRule _payDateOffsetRule;

        public Belvovan.UK.BrightPay.Data.PayDateOffsetRule  PayDateOffsetRule
        {
            get
            {
                return _payDateOffsetRule;
            }
            set
            {
                OnPropertyChanging();
                this._payDateOffsetRule = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Reads 0 until assigned. Any int, including a negative, is stored as given.
        /// </summary>
        int _payDateOffsetNumber;

        public int PayDateOffsetNumber
        {
            get
            {
                return _payDateOffsetNumber;
            }
            set
            {
                OnPropertyChanging();
                this._payDateOffsetNumber = value;
                OnPropertyChanged();
            }
        }

        Belvovan.UK.BrightPay.Data.MonthlyPeriodEndDateRule _startingMonthlyPeriodEndDateRule;

        public Belvovan.UK.BrightPay.Data.MonthlyPeriodEndDateRule StartingMonthlyPeriodEndDateRule
        {
            get
            {
                return _startingMonthlyPeriodEndDateRule;
            }
            set
            {
                OnPropertyChanging();
                this._startingMonthlyPeriodEndDateRule = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A non-nullable DateTime, so before any assignment it reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        DateTime _startingEndMonth;

        public DateTime  StartingEndMonth
        {
            get
            {
                return _startingEndMonth;
            }
            set
            {
                OnPropertyChanging();
                this._startingEndMonth = value;
                OnPropertyChanged();
            }
        }
    }
}
