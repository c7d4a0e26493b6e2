/*
 * Holds one employee's annual leave entitlement figures for a leave year, in days and in hours,
 * and raises PropertyChanged on each change so that bound views refresh. The constructor copies
 * the employee's name and calculation method once, so later changes to the employee are not
 * reflected here. Callers fill in the dates, the day and hour totals, and the two leave lists
 * afterwards. No total is recalculated from another, so remaining is never derived from entitled
 * minus used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    public class AnnualLeaveEntitlement : INotifyPropertyChanged
    {
        /// <summary>
        /// The employee must not be null, because its members are read straight away. When
        /// disableInstructions is true, InstructionSet stays null, so callers must check it before
        /// use.
        /// </summary>
        public AnnualLeaveEntitlement(Employee employee, bool disableInstructions = false)
        {
            EmployeeName = employee.FullName;
            AnnualLeaveEntitlementCalculationMethod = employee.AnnualLeaveEntitlementCalculationMethod;
            // Stores the enum's description text alongside the enum value, for display.
            AnnualLeaveEntitlementCalculationMethodName =
                Utilities.EnumUtilities.GetDescription(employee.AnnualLeaveEntitlementCalculationMethod);

            if (!disableInstructions)
            {
                InstructionSet = new StepByStepInstructionSet();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string EmployeeName { get; private set; }

        public AnnualLeaveEntitlementCalculationMethod AnnualLeaveEntitlementCalculationMethod { get; private set; }

        public string AnnualLeaveEntitlementCalculationMethodName { get; private set; }

        #region Entitlement Dates

        public DateTime LeaveYearStartDate
        {
            get => _leaveYearStartDate;
            // Also raises a change for LeaveYearEndDate, because that value is computed from this
            // one and has no setter that could announce it.
            set
            {
                _leaveYearStartDate = value;
                OnPropertyChanged(nameof(LeaveYearStartDate));
                OnPropertyChanged(nameof(LeaveYearEndDate));
            }
        }

        private DateTime _leaveYearStartDate;

        public DateTime LeaveYearEndDate
        {
            // Returns the day before the same date one year later, so the year is inclusive at
            // both ends. For example, a year that starts on the 1st of a month ends on the last
            // day of the previous month a year on.
            get => (LeaveYearStartDate.AddYears(1)).AddDays(-1);
        }

        public DateTime ToDate
        {
            get => _toDate;
            set
            {
                _toDate = value;
                OnPropertyChanged(nameof(ToDate));
            }
        }

        private DateTime _toDate;

        #endregion


        public decimal NumberOfDaysEntitled
        {
            get => _numberOfDaysEntitled;
            set
            {
                _numberOfDaysEntitled = value;
                OnPropertyChanged(nameof(NumberOfDaysEntitled));
            }
        }

        private decimal _numberOfDaysEntitled;

        public decimal NumberOfDaysUsed
        {
            get => _numberOfDaysUsed;
            set
            {
                _numberOfDaysUsed = value;
                OnPropertyChanged(nameof(NumberOfDaysUsed));
            }
        }

        private decimal _numberOfDaysUsed;

        /// <summary>
        /// Set directly by the caller and kept separate from the entitled and used values.
        /// </summary>
        public decimal NumberOfDaysRemaining
        {
            get => _numberOfDaysRemaining;
            set
            {
                _numberOfDaysRemaining = value;
                OnPropertyChanged(nameof(NumberOfDaysRemaining));
            }
        }

        private decimal _numberOfDaysRemaining;

        public decimal NumberOfDaysBooked
        {
            get => _numberOfDaysBooked;
            set
            {
                _numberOfDaysBooked = value;
                OnPropertyChanged(nameof(NumberOfDaysBooked));
            }
        }

        private decimal _numberOfDaysBooked;

        /// <summary>
        /// The hour figures mirror the day figures and are also set independently. IsHourlyBased
        /// tells which set applies.
        /// </summary>
        public decimal NumberOfHoursEntitled
        {
            get => _numberOfHoursEntitled;
            set
            {
                _numberOfHoursEntitled = value;
                OnPropertyChanged(nameof(NumberOfHoursEntitled));
            }
        }

        private decimal _numberOfHoursEntitled;

        public decimal NumberOfHoursUsed
        {
            get => _numberOfHoursUsed;
            set
            {
                _numberOfHoursUsed = value;
                OnPropertyChanged(nameof(NumberOfHoursUsed));
            }
        }

        private decimal _numberOfHoursUsed;

        public decimal NumberOfHoursRemaining
        {
            get => _numberOfHoursRemaining;
            set
            {
                _numberOfHoursRemaining = value;
                OnPropertyChanged(nameof(NumberOfHoursRemaining));
            }
        }

        private decimal _numberOfHoursRemaining;

        public decimal NumberOfHoursBooked
        {
            get => _numberOfHoursBooked;
            set
            {
                _numberOfHoursBooked = value;
                OnPropertyChanged(nameof(NumberOfHoursBooked));
            }
        }

        private decimal _numberOfHoursBooked;

        /// <summary>
        /// List of annual leaves - submitted by user - that are relevant to this calculation
        /// </summary>
        public List<DateRange> AnnualLeaves
        {
            // Created on first read and never replaced, because there is no setter. Callers add
            // ranges to the list this returns.
            get => _annualLeaves ?? (_annualLeaves = new List<DateRange>());
        }

        private List<DateRange> _annualLeaves;

        /// <summary>
        /// List of annual leaves - submitted by user - that are upcoming from this point in time
        /// </summary>
        public List<DateRange> UpcomingAnnualLeaves
        {
            // Created lazily in the same way as AnnualLeaves, so it is never null.
            get => _upcomingAnnualLeaves ?? (_upcomingAnnualLeaves = new List<DateRange>());
        }

        private List<DateRange> _upcomingAnnualLeaves;

        public string GetDocumentTitle(Employee employee)
        {
            // Uses the name of the employee passed in, not the stored EmployeeName, and formats
            // ToDate as day, short month name and four-digit year.
            return $"{employee.FullName} - Annual Leave Entitlement to {ToDate:d MMM yyyy}";
        }

        /// <summary>
        /// Get-only, so it can only be assigned in the constructor.
        /// </summary>
        public StepByStepInstructionSet InstructionSet { get; }

        public bool IsHourlyBased()
        {
            // True for only this one calculation method. Every other method counts as day-based.
            return AnnualLeaveEntitlementCalculationMethod ==
                   AnnualLeaveEntitlementCalculationMethod.EightPercentOfHoursWorkedByHour;
        }

        private void OnPropertyChanged(string propertyName)
        {
            // The null check stops a NullReferenceException when nothing is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
