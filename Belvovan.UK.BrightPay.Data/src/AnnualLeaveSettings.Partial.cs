/*
 * Holds one employee's annual leave settings, with every setting except the leave year start date
 * stored on the employee itself. Each property is read and written by reflection, using the
 * property's own name, or that name plus "_Year2" when IsYear2 is set. Every write raises
 * PropertyChanging and PropertyChanged. The constructor derives the leave year start date from the
 * employee's LeaveYearStartDay and the payroll calendar constants. GetAnnualLeaveEntitlement
 * builds an entitlement up to a given date using one of six calculation methods; it adds the
 * carried-over balance, leave used and booked, a step-by-step explanation, and runs of consecutive
 * leave days. CalculateAnnualLeaveCarryOver works out the closing balance of the year before a
 * given start date and stores it as the carried-over figures.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Belvovan.BrightPay.Cloud.Data.Annotations;
using Belvovan.Utilities;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Exposes the employee-backed settings through change notifications so that a bound view sees
    /// the same events whichever employee property, plain or "_Year2", is actually written.
    /// </summary>
    public sealed class AnnualLeaveSettings : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// LeaveYearStartDate is the only value kept locally; it is derived in
        /// UpdateLeaveYearStartDate rather than stored on the employee.
        /// </summary>
        private DateTime _leaveYearStartDate;
        /// <summary>
        /// Source and destination of every GetValue and SetValue call and of all payslip and
        /// leave-day queries. It is dereferenced during construction, so it must be set when the
        /// object is created.
        /// </summary>
        private readonly Employee _employee;
        /// <summary>
        /// Reentrancy guard for the weeks/days pair. Setting either one sets the other, whose
        /// setter would otherwise convert back again and recurse without end.
        /// </summary>
        private bool _isConvertingAnnualLeaveAllowance;

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The getter resolves through CallerMemberName to the employee property of the same name,
        /// or with the "_Year2" suffix, and casts the boxed result.
        /// </summary>
        public AnnualLeaveEntitlementCalculationMethod AnnualLeaveEntitlementCalculationMethod
        {
            get
            {
                return GetValue<AnnualLeaveEntitlementCalculationMethod>();
            }
            set
            {
                // There is no equality check, so every assignment raises both events and writes to
                // the employee even when the value is unchanged.
                OnPropertyChanging();
                SetValue(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Weekly rate of leave. It feeds the working-days accrual directly and, through
        /// ConvertWeeksAllowanceToHoursAllowance, the per-hour rate of the four hours-worked
        /// methods.
        /// </summary>
        public decimal AnnualLeaveWeeksAllowance
        {
            get
            {
                return GetValue<decimal>();
            }
            set
            {
                OnPropertyChanging("AnnualLeaveWeeksAllowance");
                SetValue(value);
                // The employee is updated and listeners are told before the matching days figure
                // is recomputed, so handlers briefly see the old days value.
                OnPropertyChanged();

                // True only while the days setter is assigning this property as its own
                // conversion. Returning here keeps the days value that the user actually entered.
                if (_isConvertingAnnualLeaveAllowance)
                {
                    return;
                }

                // The flag is raised before the days setter runs, so that setter stores the
                // converted value but skips converting back. The flag is then cleared so that the
                // next direct assignment converts again.
                _isConvertingAnnualLeaveAllowance = true;
                NumberOfAnnualLeaveDaysInYear = Constants.AnnualLeave.ConvertWeeksAllowanceToDaysAllowance(value);
                _isConvertingAnnualLeaveAllowance = false;
            }
        }

        /// <summary>
        /// Null means no carried-over day figure has been entered. GetAnnualLeaveEntitlement reads
        /// null as 0, except in year 2, where null on the relevant unit makes it compute the figure
        /// from the previous year instead.
        /// </summary>
        public decimal? NumberOfAnnualLeaveDaysFromPreviousYear
        {
            get
            {
                return GetValue<decimal?>();
            }
            set
            {
                OnPropertyChanging();
                SetValue(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Hours counterpart of the carried-over days. It is the one consulted for the year 2 null
        /// check when the method is hourly based.
        /// </summary>
        public decimal? NumberOfAnnualLeaveHoursFromPreviousYear
        {
            get
            {
                return GetValue<decimal?>();
            }
            set
            {
                OnPropertyChanging();
                SetValue(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fixed yearly day allowance used by the NumberOfAnnualLeaveDaysInYear method. Setting it
        /// also recomputes AnnualLeaveWeeksAllowance, with the same guard as the weeks setter.
        /// </summary>
        public decimal NumberOfAnnualLeaveDaysInYear
        {
            get
            {
                return GetValue<decimal>();
            }
            set
            {
                OnPropertyChanging("NumberOfAnnualLeaveDaysInYear");
                SetValue(value);
                OnPropertyChanged();

                // Stops the second leg of the conversion when this setter was triggered by the
                // weeks setter.
                if (_isConvertingAnnualLeaveAllowance)
                {
                    return;
                }

                _isConvertingAnnualLeaveAllowance = true;
                AnnualLeaveWeeksAllowance = Constants.AnnualLeave.ConvertDaysAllowanceToWeeksAllowance(value);
                _isConvertingAnnualLeaveAllowance = false;
            }
        }

        /// <summary>
        /// Divisor that turns accrued leave hours into days in the two non-"ByHour" hours-worked
        /// methods. A value of 0 makes those methods accrue 0 days instead of dividing by zero.
        /// </summary>
        public decimal NumberOfHoursInDay
        {
            get
            {
                return GetValue<decimal>();
            }
            set
            {
                OnPropertyChanging();
                SetValue(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// When false, GetAnnualLeaveEntitlement zeroes both carried-over figures before seeding
        /// the entitlement, whatever values are stored.
        /// </summary>
        public bool IsAnnualLeaveCarriedOver
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                OnPropertyChanging();
                SetValue(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// An adjustment is applied only when this flag is true and the adjustment for the method's
        /// unit is non-zero.
        /// </summary>
        public bool IsAnnualLeaveAdjusted
        {
            get
            {
                return GetValue<bool>();
            }
            set
            {
                OnPropertyChanging();
                SetValue(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Extra days added after accrual in the three day-based accrual methods.
        /// </summary>
        public decimal NumberOfAnnualLeaveDaysAdjustment
        {
            get
            {
                return GetValue<decimal>();
            }
            set
            {
                OnPropertyChanging();
                SetValue(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Extra hours added after accrual in the two "ByHour" methods.
        /// </summary>
        public decimal NumberOfAnnualLeaveHoursAdjustment
        {
            get
            {
                return GetValue<decimal>();
            }
            set
            {
                OnPropertyChanging();
                SetValue(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Private setter, so only UpdateLeaveYearStartDate changes it. Because
        /// PreviousLeaveYearEndDate is derived from this value, notifications are raised for both
        /// around the single field write.
        /// </summary>
        public DateTime LeaveYearStartDate
        {
            get { return _leaveYearStartDate; }
            private set
            {
                // An unchanged value raises no events. This differs from the employee-backed
                // setters, which always notify.
                if (value.Equals(_leaveYearStartDate))
                {
                    return;
                }

                OnPropertyChanging();
                OnPropertyChanging("PreviousLeaveYearEndDate");
                _leaveYearStartDate = value;
                OnPropertyChanged();
                OnPropertyChanged("PreviousLeaveYearEndDate");
            }
        }

        /// <summary>
        /// The day before the leave year starts. DateTime.MinValue is passed through unchanged
        /// because AddDays(-1) on MinValue would throw ArgumentOutOfRangeException.
        /// </summary>
        public DateTime PreviousLeaveYearEndDate => (LeaveYearStartDate == DateTime.MinValue ? DateTime.MinValue : LeaveYearStartDate.AddDays(-1));

        /// <summary>
        /// Fixed at construction. It selects the "_Year2" employee properties and keeps the
        /// computed start date in the later of the two leave years.
        /// </summary>
        public bool IsYear2 { get; }

        /// <summary>
        /// The start date is computed at once, so the employee's LeaveYearStartDay must already
        /// hold its final value or UpdateLeaveYearStartDate must be called again later.
        /// </summary>
        public AnnualLeaveSettings(Employee employee, bool isYear2 = false)
        {
            _employee = employee;
            IsYear2 = isYear2;
            UpdateLeaveYearStartDate();
        }

        /// <summary>
        /// Treats LeaveYearStartDay as a one-based day offset from
        /// Constants.StartOfPayrollCalendar. A value of 1 returns that date directly, for year 1
        /// and year 2 alike, without the leap-day or year shift below.
        /// </summary>
        internal void UpdateLeaveYearStartDate()
        {
            if (_employee.LeaveYearStartDay == 1)
            {
                LeaveYearStartDate = Constants.StartOfPayrollCalendar;
                return;
            }

            // Example: a LeaveYearStartDay of 10 gives StartOfPayrollCalendar plus 9 days.
            var leaveYearStartDate = Constants.StartOfPayrollCalendar.AddDays(_employee.LeaveYearStartDay - 1);

            //Add an extra day if this period doesn't start on a leap day but a leap day occurs during it
            if (DateTime.IsLeapYear(Constants.StartOfFollowingPayrollCalendar.Year)
                && leaveYearStartDate >= Constants.StartOfFollowingPayrollCalendar.Year.Utc(2, 29))
            {
                // Moving the start one day later keeps it on the same calendar date once the
                // offset has crossed the extra February day of a leap year.
                leaveYearStartDate = leaveYearStartDate.AddDays(1);
            }

            // Year 1 moves the computed date back one year; year 2 keeps it. Assigning through the
            // property raises notifications only when the date actually changes.
            LeaveYearStartDate = leaveYearStartDate.AddYears(IsYear2 ? 0 : -1);
        }

        /// <summary>
        /// Looks up a public property on the employee's runtime type by the caller's name plus the
        /// optional suffix. A missing property yields null, which can be cast only when T is a
        /// reference type or nullable.
        /// </summary>
        private T GetValue<T>([CallerMemberName] string propertyName = null)
        {
            return (T)_employee.GetType().GetProperty(propertyName + (IsYear2 ? "_Year2" : null))?.GetValue(_employee);
        }

        /// <summary>
        /// When no matching property exists, the null-conditional call makes the write do nothing,
        /// without any error.
        /// </summary>
        private void SetValue(object value, [CallerMemberName] string propertyName = null)
        {
            _employee.GetType().GetProperty(propertyName + (IsYear2 ? "_Year2" : null))?.SetValue(_employee, value);
        }

        private void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        /// <summary>
        /// Internal, so other code in the assembly can raise PropertyChanged for this object
        /// directly.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        internal void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// True only for the two "ByHour" methods. The other two hours-worked methods still produce
        /// days, so they count as day-based here and in every branch that calls this.
        /// </summary>
        public bool IsHourlyBased()
        {
            return AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfHoursWorkedByHourIncludingOvertime ||
                        AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfHoursWorkedByHourExcludingOvertime;
        }

        /// <summary>
        /// Returns null for an unrecognised calculation method. disableDays skips building the
        /// AnnualLeaves and UpcomingAnnualLeaves ranges, and disableInstructions leaves the
        /// instruction list null and skips every explanation row.
        /// </summary>
        internal AnnualLeaveEntitlement GetAnnualLeaveEntitlement(DateTime toDate, bool disableDays = false, bool disableInstructions = false)
        {
            // Runs before any leave-day query below, so that those queries see the employee's
            // materialised annual leave days.
            _employee.MaterialiseAnnualLeaveDays();

            var leaveYearStartDate = LeaveYearStartDate;
            decimal numberOfAnnualLeaveDaysFromPreviousYear, numberOfAnnualLeaveHoursFromPreviousYear;

            // A date before this leave year is handled by walking back one whole year at a time
            // until the year that contains toDate is reached. In this branch toDate itself is left
            // as given.
            if (toDate < leaveYearStartDate)
            {
                var counter = 0;

                while (toDate < leaveYearStartDate)
                {
                    leaveYearStartDate = leaveYearStartDate.AddYears(-1);
                    counter += 1;
                }

                // A start day of 1 carries nothing over into an earlier year.
                if (_employee.LeaveYearStartDay == 1)
                {
                    numberOfAnnualLeaveDaysFromPreviousYear = 0;
                    numberOfAnnualLeaveHoursFromPreviousYear = 0;
                }
                else if (counter == 0)
                {
                    numberOfAnnualLeaveDaysFromPreviousYear = NumberOfAnnualLeaveDaysFromPreviousYear ?? 0;
                    numberOfAnnualLeaveHoursFromPreviousYear = NumberOfAnnualLeaveHoursFromPreviousYear ?? 0;
                }
                else
                {
                    numberOfAnnualLeaveDaysFromPreviousYear = 0;
                    numberOfAnnualLeaveHoursFromPreviousYear = 0;
                }
            }
            else
            {
                // A date past this leave year is clamped to its last day. For example, with the
                // year starting on day S, any later toDate becomes S plus one year minus one day.
                if (toDate >= leaveYearStartDate.AddYears(1))
                {
                    toDate = leaveYearStartDate.AddYears(1).AddDays(-1);
                }

                // The stored carried-over figures are used when the start day is 1, in year 1, or
                // in year 2 when a value has been entered for the relevant unit (hours if hourly
                // based, otherwise days). Only year 2 with no entered value derives the balance
                // from the previous year.
                if (_employee.LeaveYearStartDay == 1 || !IsYear2 || (IsYear2 && (IsHourlyBased() ? NumberOfAnnualLeaveHoursFromPreviousYear.HasValue : NumberOfAnnualLeaveDaysFromPreviousYear.HasValue)))
                {
                    numberOfAnnualLeaveDaysFromPreviousYear = NumberOfAnnualLeaveDaysFromPreviousYear ?? 0;
                    numberOfAnnualLeaveHoursFromPreviousYear = NumberOfAnnualLeaveHoursFromPreviousYear ?? 0;
                }
                else
                {
                    // Computes the entitlement held by the employee's AnnualLeaveSettings as of
                    // the day before this leave year, without ranges or instructions, and carries
                    // its remaining balance forward. A null result, which occurs for an
                    // unrecognised method, counts as 0.
                    var previousAnnualLeaveEntitlement = _employee.AnnualLeaveSettings.GetAnnualLeaveEntitlement(PreviousLeaveYearEndDate, true, true);

                    if (IsHourlyBased())
                    {
                        numberOfAnnualLeaveDaysFromPreviousYear = 0;
                        numberOfAnnualLeaveHoursFromPreviousYear = previousAnnualLeaveEntitlement?.NumberOfHoursRemaining ?? 0;
                    }
                    else
                    {
                        numberOfAnnualLeaveDaysFromPreviousYear = previousAnnualLeaveEntitlement?.NumberOfDaysRemaining ?? 0;
                        numberOfAnnualLeaveHoursFromPreviousYear = 0;
                    }
                }
            }

            // Applied after both branches, so turning carry-over off wins over both stored and
            // derived balances.
            if (!IsAnnualLeaveCarriedOver)
            {
                numberOfAnnualLeaveDaysFromPreviousYear = 0;
                numberOfAnnualLeaveHoursFromPreviousYear = 0;
            }

            // The carried-over amounts become the starting entitlement. Each method branch below
            // then adds its accrued amount to the days or hours total.
            var entitlement = new AnnualLeaveEntitlement(_employee.FullName, AnnualLeaveEntitlementCalculationMethod)
            {
                LeaveYearStartDate = leaveYearStartDate,
                ToDate = toDate,
                NumberOfDaysEntitled = numberOfAnnualLeaveDaysFromPreviousYear,
                NumberOfHoursEntitled = numberOfAnnualLeaveHoursFromPreviousYear
            };

            // Left null when instructions are disabled, which is why every Add below is guarded by
            // the same flag.
            List<StepByStepInstruction> instructions = null;

            if (!disableInstructions)
            {
                instructions = entitlement.InstructionSet.Instructions;
                instructions.Add(new StepByStepInstruction("Calculated to date", toDate, StepByStepInstructionValueFormat.Date));
                instructions.Add(new StepByStepInstruction("For annual leave year starting", leaveYearStartDate, StepByStepInstructionValueFormat.Date));
            }

            // Letter of the instruction row that holds the accrued amount. The day-based formula
            // at the end builds its letters relative to it: 'A' for days in year, 'C' for working
            // days and 'D' for the two hours-to-days methods. The "ByHour" branches leave it
            // unchanged and use fixed letters.
            var charRef = 'A';

            // Used as a rate per hour worked. The instruction text shows it multiplied by 100 as a
            // percentage of the hours worked.
            var numberOfAnnualLeaveHoursInYear = Constants.AnnualLeave.ConvertWeeksAllowanceToHoursAllowance(AnnualLeaveWeeksAllowance);

            if (AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfAnnualLeaveDaysInYear)
            {
                // Fraction of the leave year the employee is employed. It stays 1 when neither the
                // start date nor the leave date falls inside this leave year.
                var ratio = 1m;
                var numberOfAnnualLeaveDaysInYear = NumberOfAnnualLeaveDaysInYear;

                //Scenario 1: Employment start date and leave date are both in the leave year
                if (_employee.StartDate.HasValue && _employee.StartDate.Value.IsInRange(leaveYearStartDate, leaveYearStartDate.AddYears(1).AddMilliseconds(-1)) &&
                    _employee.LeaveDate.HasValue && _employee.LeaveDate.Value.IsInRange(leaveYearStartDate, leaveYearStartDate.AddYears(1).AddMilliseconds(-1)))
                {
                    // Both dates are inside the year, so the days from start to leave are counted
                    // inclusively. Example: start offset 30 and leave offset 119 in a 365-day year
                    // give (119 - 30 + 1) / 365 = 90/365, about 0.2466. The year length comes from
                    // AddYears(1), so it is 366 across a leap day.
                    ratio = ((decimal)_employee.LeaveDate.Value.Subtract(leaveYearStartDate).Days - (decimal)_employee.StartDate.Value.Subtract(leaveYearStartDate).Days + 1m) / (decimal)leaveYearStartDate.AddYears(1).Subtract(leaveYearStartDate).Days;
                }
                //Scenario 2: Employment start date is in the leave year but leave date isn't
                else if (_employee.StartDate.HasValue && _employee.StartDate.Value.IsInRange(leaveYearStartDate, leaveYearStartDate.AddYears(1).AddMilliseconds(-1)))
                {
                    // Only the part of the year before the start date is removed. Example: start
                    // offset 73 in a 365-day year gives 1 - 73/365 = 0.8.
                    ratio = 1m - ((decimal)_employee.StartDate.Value.Subtract(leaveYearStartDate).Days / (decimal)leaveYearStartDate.AddYears(1).Subtract(leaveYearStartDate).Days);
                }
                //Scenario 3: Employment start date isn't in the leave year but leave date is
                else if (_employee.LeaveDate.HasValue && _employee.LeaveDate.Value.IsInRange(leaveYearStartDate, leaveYearStartDate.AddYears(1).AddMilliseconds(-1)))
                {
                    // The year is counted up to the leave date's offset. Example: leave offset 146
                    // in a 365-day year gives 146/365 = 0.4.
                    ratio = ((decimal)_employee.LeaveDate.Value.Subtract(leaveYearStartDate).Days / (decimal)leaveYearStartDate.AddYears(1).Subtract(leaveYearStartDate).Days);
                }

                // Only a partial year adds the set, percentage and proportionate rows, with letter
                // A on the proportionate figure. A full year shows the set figure as row A
                // instead.
                if (ratio < 1)
                {
                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Set number of annual leave days in year", numberOfAnnualLeaveDaysInYear, StepByStepInstructionValueFormat.NumberDecimal3DecimalPlaces));
                    }

                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Percentage of year in employment", ratio, StepByStepInstructionValueFormat.Percent2DecimalPlaces));
                    }

                    numberOfAnnualLeaveDaysInYear *= ratio;

                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Proportionate number of annual leave days in year", numberOfAnnualLeaveDaysInYear, StepByStepInstructionValueFormat.NumberDecimal3DecimalPlaces, charRef.ToString()));
                    }
                }
                else
                {
                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Set number of annual leave days in year", numberOfAnnualLeaveDaysInYear, StepByStepInstructionValueFormat.NumberDecimal3DecimalPlaces, charRef.ToString()));
                    }
                }

                // Both conditions must hold. The adjustment becomes row B and is added after
                // proration, so it is never scaled by the ratio.
                if (IsAnnualLeaveAdjusted && NumberOfAnnualLeaveDaysAdjustment != 0)
                {
                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Additional annual leave days", NumberOfAnnualLeaveDaysAdjustment, "B"));
                    }

                    numberOfAnnualLeaveDaysInYear += NumberOfAnnualLeaveDaysAdjustment;
                }

                entitlement.NumberOfDaysEntitled += numberOfAnnualLeaveDaysInYear;
            }
            else if (AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfWorkingDays)
            {
                // Steps through the leave year in 7-day blocks from its start up to toDate. Each
                // block adds its working days (counted with a filter on LeaveType.AnnualLeave)
                // times the weekly allowance, and the total is averaged per block.
                var numberOfPaidWorkingWeeks = 0;
                var numberOfPaidWorkingDays = 0;
                var numberOfPaidWorkingDaysAccrued = 0m;

                for (var date = leaveYearStartDate; date <= toDate; date = date.AddDays(7))
                {
                    numberOfPaidWorkingWeeks += 1;
                    var numberOfWorkingDays = _employee.CountWorkingDaysInRange(date, date.AddDays(6), e => e == LeaveType.AnnualLeave);
                    numberOfPaidWorkingDays += numberOfWorkingDays;
                    numberOfPaidWorkingDaysAccrued += numberOfWorkingDays * AnnualLeaveWeeksAllowance;
                }

                // The average is rounded up to 2 decimal places. Example: 3 weeks and 14 days at
                // an allowance of 0.1 give 1.4 / 3 = 0.4666…, so ceiling(46.66…) = 47 and the
                // result is 0.47. No weeks give 0.
                var numberOfPaidWorkingDaysAccruedAverage = numberOfPaidWorkingWeeks == 0
                    ? 0
                    : Math.Ceiling(numberOfPaidWorkingDaysAccrued / numberOfPaidWorkingWeeks * 100) * 0.01m;

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of paid working weeks", numberOfPaidWorkingWeeks, "A"));
                }

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of eligible paid working days (max 5 per week)", numberOfPaidWorkingDays, "B"));
                }

                // Rows A and B hold the counts, so the accrued figure is row C and a later
                // adjustment becomes row D.
                charRef = 'C';

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of annual leave days accrued", numberOfPaidWorkingDaysAccruedAverage, $"C = (B * {AnnualLeaveWeeksAllowance}) / A"));
                }

                if (IsAnnualLeaveAdjusted && NumberOfAnnualLeaveDaysAdjustment != 0)
                {
                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Additional annual leave days", NumberOfAnnualLeaveDaysAdjustment, "D"));
                    }

                    numberOfPaidWorkingDaysAccruedAverage += NumberOfAnnualLeaveDaysAdjustment;
                }

                entitlement.NumberOfDaysEntitled += numberOfPaidWorkingDaysAccruedAverage;
            }
            else if (AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfHoursWorkedIncludingOvertime)
            {
                // Hours worked are the hours of accrue-flagged hourly payments on non-scheduled
                // payslips whose period ends within this leave year and on or before toDate.
                // Accrue hours from past payslips ending in the same window are added to them.
                var numberOfHoursWorked = _employee.Payslips.Where(e => !e.IsScheduled && e.Period.EndDate >= leaveYearStartDate && e.Period.EndDate < leaveYearStartDate.AddYears(1) && e.Period.EndDate <= toDate).SelectMany(e => e.HourlyPayments.Where(f => f.IsAccrueAnnualLeave)).Sum(e => e.Hours) +
                                                   _employee.PastPayslips.Where(e => e.PeriodEndDate >= leaveYearStartDate && e.PeriodEndDate < leaveYearStartDate.AddYears(1) && e.PeriodEndDate <= toDate).Sum(e => e.NumberOfAccrueAnnualLeaveHoursWorked);

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of hours worked (including overtime)", numberOfHoursWorked.ToString("#,0.##"), "A"));
                }

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Set number of hours in working day", NumberOfHoursInDay.ToString("#,0.##"), "B"));
                }

                if (!disableInstructions)
                {
                    // Row C shows the unrounded hours product; only the day figure in row D is
                    // rounded.
                    instructions.Add(new StepByStepInstruction("Number of annual leave hours accrued", (numberOfHoursWorked * numberOfAnnualLeaveHoursInYear).ToString("#,0.##"), "C = " + (numberOfAnnualLeaveHoursInYear * 100).ToString("#,0.##") + "% of A"));
                }

                // Converts accrued hours to days and floors the result to 2 decimal places.
                // Example: 200 hours at a rate of 0.12 with a 7-hour day give 24 / 7 = 3.428…,
                // which floors to 3.42.
                var numberOfAnnualLeaveDaysAccrued = NumberOfHoursInDay == 0 ? 0 : Math.Floor(100 * numberOfHoursWorked * numberOfAnnualLeaveHoursInYear / NumberOfHoursInDay) * 0.01m;

                // Rows A to C are hours and the working day, so the accrued days are row D and any
                // adjustment becomes row E.
                charRef = 'D';

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of annual leave days accrued", numberOfAnnualLeaveDaysAccrued.ToString("#,0.##"), "D = C / B"));
                }

                if (IsAnnualLeaveAdjusted && NumberOfAnnualLeaveDaysAdjustment != 0)
                {
                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Additional annual leave days", NumberOfAnnualLeaveDaysAdjustment, "E"));
                    }

                    numberOfAnnualLeaveDaysAccrued += NumberOfAnnualLeaveDaysAdjustment;
                }

                entitlement.NumberOfDaysEntitled += numberOfAnnualLeaveDaysAccrued;
            }
            else if (AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfHoursWorkedExcludingOvertime)
            {
                // Same windows as the including-overtime branch. Payments flagged IsOvertime are
                // dropped, and past payslips contribute their accrue hours minus their overtime
                // accrue hours.
                var numberOfHoursWorked = _employee.Payslips.Where(e => !e.IsScheduled && e.Period.EndDate >= leaveYearStartDate && e.Period.EndDate < leaveYearStartDate.AddYears(1) && e.Period.EndDate <= toDate).SelectMany(e => e.HourlyPayments.Where(f => f.IsAccrueAnnualLeave)).Where(f => !f.IsOvertime).Sum(e => e.Hours) +
                                                   _employee.PastPayslips.Where(e => e.PeriodEndDate >= leaveYearStartDate && e.PeriodEndDate < leaveYearStartDate.AddYears(1) && e.PeriodEndDate <= toDate).Sum(e => e.NumberOfAccrueAnnualLeaveHoursWorked - e.NumberOfAccrueAnnualLeaveOvertimeHoursWorked);

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of hours worked (excluding overtime)", numberOfHoursWorked.ToString("#,0.##"), "A"));
                }

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Set number of hours in working day", NumberOfHoursInDay.ToString("#,0.##"), "B"));
                }

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of annual leave hours accrued", (numberOfHoursWorked * numberOfAnnualLeaveHoursInYear).ToString("#,0.##"), "C = " + (numberOfAnnualLeaveHoursInYear * 100).ToString("#,0.##") + "% of A"));
                }

                var numberOfAnnualLeaveDaysAccrued = NumberOfHoursInDay == 0 ? 0 : Math.Floor(100 * numberOfHoursWorked * numberOfAnnualLeaveHoursInYear / NumberOfHoursInDay) * 0.01m;

                charRef = 'D';

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of annual leave days accrued", numberOfAnnualLeaveDaysAccrued.ToString("#,0.##"), "D = C / B"));
                }

                if (IsAnnualLeaveAdjusted && NumberOfAnnualLeaveDaysAdjustment != 0)
                {
                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Additional annual leave days", NumberOfAnnualLeaveDaysAdjustment, "E"));
                    }

                    numberOfAnnualLeaveDaysAccrued += NumberOfAnnualLeaveDaysAdjustment;
                }

                entitlement.NumberOfDaysEntitled += numberOfAnnualLeaveDaysAccrued;
            }
            else if (AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfHoursWorkedByHourIncludingOvertime)
            {
                var numberOfHoursWorked = _employee.Payslips.Where(e => !e.IsScheduled && e.Period.EndDate >= leaveYearStartDate && e.Period.EndDate < leaveYearStartDate.AddYears(1) && e.Period.EndDate <= toDate).SelectMany(e => e.HourlyPayments.Where(f => f.IsAccrueAnnualLeave)).Sum(e => e.Hours) +
                                                   _employee.PastPayslips.Where(e => e.PeriodEndDate >= leaveYearStartDate && e.PeriodEndDate < leaveYearStartDate.AddYears(1) && e.PeriodEndDate <= toDate).Sum(e => e.NumberOfAccrueAnnualLeaveHoursWorked);
                // Accrual stays in hours: hours worked times the rate, floored to 2 decimal
                // places. Example: 150 hours at 0.1207 give 18.105, which floors to 18.10.
                var numberOfAnnualLeaveHoursAccrued = Math.Floor(100 * numberOfHoursWorked * numberOfAnnualLeaveHoursInYear) * 0.01m;

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of hours worked (including overtime)", numberOfHoursWorked.ToString("#,0.##"), "A"));
                    instructions.Add(new StepByStepInstruction("Number of annual leave hours accrued", numberOfAnnualLeaveHoursAccrued.ToString("#,0.##"), "B = " + (numberOfAnnualLeaveHoursInYear * 100).ToString("#,0.##") + "% of A"));
                }

                // Hourly methods use the hours adjustment, shown as row C, and add to
                // NumberOfHoursEntitled rather than to days.
                if (IsAnnualLeaveAdjusted && NumberOfAnnualLeaveHoursAdjustment != 0)
                {
                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Additional annual leave hours", NumberOfAnnualLeaveHoursAdjustment, "C"));
                    }

                    numberOfAnnualLeaveHoursAccrued += NumberOfAnnualLeaveHoursAdjustment;
                }

                entitlement.NumberOfHoursEntitled += numberOfAnnualLeaveHoursAccrued;
            }
            else if (AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfHoursWorkedByHourExcludingOvertime)
            {
                // Excludes overtime in the same way as the day-based excluding-overtime branch.
                var numberOfHoursWorked = _employee.Payslips.Where(e => !e.IsScheduled && e.Period.EndDate >= leaveYearStartDate && e.Period.EndDate < leaveYearStartDate.AddYears(1) && e.Period.EndDate <= toDate).SelectMany(e => e.HourlyPayments.Where(f => f.IsAccrueAnnualLeave)).Where(f => !f.IsOvertime).Sum(e => e.Hours) +
                                                   _employee.PastPayslips.Where(e => e.PeriodEndDate >= leaveYearStartDate && e.PeriodEndDate < leaveYearStartDate.AddYears(1) && e.PeriodEndDate <= toDate).Sum(e => e.NumberOfAccrueAnnualLeaveHoursWorked - e.NumberOfAccrueAnnualLeaveOvertimeHoursWorked);
                var numberOfAnnualLeaveHoursAccrued = Math.Floor(100 * numberOfHoursWorked * numberOfAnnualLeaveHoursInYear) * 0.01m;

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of hours worked (excluding overtime)", numberOfHoursWorked.ToString("#,0.##"), "A"));
                    instructions.Add(new StepByStepInstruction("Number of annual leave hours accrued", numberOfAnnualLeaveHoursAccrued.ToString("#,0.##"), "B = " + (numberOfAnnualLeaveHoursInYear * 100).ToString("#,0.##") + "% of A"));
                }

                if (IsAnnualLeaveAdjusted && NumberOfAnnualLeaveHoursAdjustment != 0)
                {
                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Additional annual leave hours", NumberOfAnnualLeaveHoursAdjustment, "C"));
                    }

                    numberOfAnnualLeaveHoursAccrued += NumberOfAnnualLeaveHoursAdjustment;
                }

                entitlement.NumberOfHoursEntitled += numberOfAnnualLeaveHoursAccrued;
            }
            else
            {
                // No entitlement is produced for an unrecognised method, and the used, booked and
                // range steps below are skipped.
                return null;
            }

            if (IsHourlyBased())
            {
                // Used is the holiday hours from the leave year start through toDate. Booked is
                // the holiday hours after toDate through the entitlement's LeaveYearEndDate.
                // Remaining deducts only the used hours, never the booked ones.
                entitlement.NumberOfHoursUsed = _employee.GetDaysFromContext(e => e.Date >= leaveYearStartDate && e.Date <= toDate && e.IsHolidayLeave).Sum(e => e.NumberOfHours);
                entitlement.NumberOfHoursBooked = _employee.GetDaysFromContext(e => e.Date > toDate && e.Date <= entitlement.LeaveYearEndDate && e.IsHolidayLeave).Sum(e => e.NumberOfHours);
                entitlement.NumberOfHoursRemaining = entitlement.NumberOfHoursEntitled - entitlement.NumberOfHoursUsed;

                if (!disableInstructions)
                {
                    // Row letters follow the hourly rows above: with an adjustment in row C,
                    // carry-over is D and used is E, giving "B + C + D - E"; without one they are
                    // C, D and "B + C - D". The carry-over row is listed even when carry-over is
                    // off, and then shows 0.
                    var isAnnualLeaveAdjusted = IsAnnualLeaveAdjusted && NumberOfAnnualLeaveHoursAdjustment != 0;

                    instructions.Add(new StepByStepInstruction("Number of annual leave hours carried over from previous year", numberOfAnnualLeaveHoursFromPreviousYear, StepByStepInstructionValueFormat.NumberDecimal3DecimalPlaces, isAnnualLeaveAdjusted ? "D" : "C"));
                    instructions.Add(new StepByStepInstruction("Number of annual leave hours used to date", entitlement.NumberOfHoursUsed, StepByStepInstructionValueFormat.NumberDecimal3DecimalPlaces, isAnnualLeaveAdjusted ? "E" : "D"));
                    instructions.Add(new StepByStepInstruction("Number of annual leave hours remaining", entitlement.NumberOfHoursRemaining, StepByStepInstructionValueFormat.NumberDecimal3DecimalPlaces, isAnnualLeaveAdjusted ? "B + C + D - E" : "B + C - D") { IsBold = true });
                    instructions.Add(new StepByStepInstruction("Number of upcoming annual leave hours booked", entitlement.NumberOfHoursBooked, StepByStepInstructionValueFormat.NumberDecimal3DecimalPlaces));
                }
            }
            else
            {
                var isAnnualLeaveAdjusted = IsAnnualLeaveAdjusted && NumberOfAnnualLeaveDaysAdjustment != 0;

                // Letters sit after charRef and skip one extra letter when an adjustment row
                // exists. Example: working days (charRef C) with an adjustment put carry-over at E
                // and used at F, giving "C + D + E - F". Days in year with no adjustment give
                // carry-over B, used C and "A + B - C".
                var daysCharRef = (char)(charRef + 1 + (isAnnualLeaveAdjusted ? 1 : 0));
                var usedCharRef = (char)(charRef + 2 + (isAnnualLeaveAdjusted ? 1 : 0));

                // The carry-over row is shown only when carry-over is enabled.
                if (!disableInstructions && IsAnnualLeaveCarriedOver)
                {
                    instructions.Add(new StepByStepInstruction("Number of annual leave days carried over from previous year", numberOfAnnualLeaveDaysFromPreviousYear, StepByStepInstructionValueFormat.NumberDecimal3DecimalPlaces, daysCharRef.ToString()));
                }

                // Same windows as the hourly case, but summing NumberOfDays. Booked days after
                // toDate are reported separately and are not subtracted from the remaining
                // balance.
                var numberOfDays = _employee.GetDaysFromContext(e => e.Date >= leaveYearStartDate && e.Date <= toDate && e.IsHolidayLeave).Sum(e => e.NumberOfDays);
                var numberOfDaysScheduled = _employee.GetDaysFromContext(e => e.Date > toDate && e.Date <= entitlement.LeaveYearEndDate && e.IsHolidayLeave).Sum(e => e.NumberOfDays);
                entitlement.NumberOfDaysUsed = numberOfDays;

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of annual leave days used to date", numberOfDays, StepByStepInstructionValueFormat.NumberDecimal3DecimalPlaces, usedCharRef.ToString()));
                }

                // The entitled total already holds carry-over, accrual and any adjustment, so only
                // the days used to date are subtracted.
                entitlement.NumberOfDaysRemaining = entitlement.NumberOfDaysEntitled - numberOfDays;

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of annual leave days remaining", entitlement.NumberOfDaysRemaining, StepByStepInstructionValueFormat.NumberDecimal3DecimalPlaces, isAnnualLeaveAdjusted ? $"{charRef} + {(char)(charRef + 1)} + {daysCharRef} - {usedCharRef}" : $"{charRef} + {daysCharRef} - {usedCharRef}") { IsBold = true });
                }

                entitlement.NumberOfDaysBooked = numberOfDaysScheduled;

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of upcoming annual leave days booked", entitlement.NumberOfDaysBooked, StepByStepInstructionValueFormat.NumberDecimal3DecimalPlaces));
                }
            }

            //Annual leave days
            if (!disableDays)
            {
                // Merges leave days in date order into runs of consecutive dates. A day exactly
                // one day after the last run's end extends that run and adds to its count; any
                // other day starts a new run. Example: leave on days 3, 4, 5 and 8 gives two runs,
                // 3 to 5 and 8 to 8.
                foreach (var day in _employee.GetDaysFromContext(e => e.Date >= entitlement.LeaveYearStartDate && e.Date <= entitlement.ToDate && e.IsHolidayLeave).OrderBy(e => e.Date).ToList())
                {
                    // Run counts are hours for hourly methods and days otherwise, matching the
                    // unit of the entitlement totals.
                    var numberOfDays = IsHourlyBased() ? day.NumberOfHours : day.NumberOfDays;

                    if (entitlement.AnnualLeaves.Count > 0 && day.Date == entitlement.AnnualLeaves.Last().EndDate.AddDays(1))
                    {
                        entitlement.AnnualLeaves.Last().EndDate = day.Date;
                        entitlement.AnnualLeaves.Last().Count += numberOfDays;
                    }
                    else
                    {
                        entitlement.AnnualLeaves.Add(new DateRange(day.Date, day.Date, numberOfDays));
                    }
                }

                // Applies the same run merging to leave booked after toDate up to the end of the
                // leave year.
                foreach (var day in _employee.GetDaysFromContext(e => e.Date > entitlement.ToDate && e.Date <= entitlement.LeaveYearEndDate && e.IsHolidayLeave).OrderBy(e => e.Date).ToList())
                {
                    var numberOfDays = IsHourlyBased() ? day.NumberOfHours : day.NumberOfDays;

                    if (entitlement.UpcomingAnnualLeaves.Count > 0 && day.Date == entitlement.UpcomingAnnualLeaves.Last().EndDate.AddDays(1))
                    {
                        entitlement.UpcomingAnnualLeaves.Last().EndDate = day.Date;
                        entitlement.UpcomingAnnualLeaves.Last().Count += numberOfDays;
                    }
                    else
                    {
                        entitlement.UpcomingAnnualLeaves.Add(new DateRange(day.Date, day.Date, numberOfDays));
                    }
                }
            }

            return entitlement;
        }

        /// <summary>
        /// Computes the closing balance of the leave year ending the day before leaveYearStartDate
        /// and stores it as this object's carried-over figures. The balance is the previous
        /// carry-over passed in, plus that year's accrual, minus holiday leave taken in that year.
        /// The method and allowances come from the parameters; employment dates, payslips and days
        /// come from the employee. No adjustments are applied and accrual is not capped at any
        /// to-date.
        /// </summary>
        internal void CalculateAnnualLeaveCarryOver(DateTime leaveYearStartDate, AnnualLeaveEntitlementCalculationMethod calculationMethod, decimal weeksAllowance, decimal _numberOfAnnualLeaveDaysInYear, decimal numberOfHoursInDay, decimal numberOfAnnualLeaveDaysFromPreviousYear, decimal numberOfAnnualLeaveHoursFromPreviousYear)
        {
            // Same per-hour rate as in GetAnnualLeaveEntitlement, here taken from the passed-in
            // weeks allowance.
            var numberOfAnnualLeaveHoursInYear = Constants.AnnualLeave.ConvertWeeksAllowanceToHoursAllowance(weeksAllowance);

            if (calculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfAnnualLeaveDaysInYear)
            {
                // The window being closed runs from one year before leaveYearStartDate up to the
                // millisecond before it.
                var previousLeaveYearStartDate = leaveYearStartDate.AddYears(-1);
                var ratio = 1m;
                var numberOfAnnualLeaveDaysInYear = _numberOfAnnualLeaveDaysInYear;

                //Scenario 1: Employment start date and leave date are both in the leave year
                if (_employee.StartDate.HasValue && _employee.StartDate.Value.IsInRange(previousLeaveYearStartDate, leaveYearStartDate.AddMilliseconds(-1)) &&
                    _employee.LeaveDate.HasValue && _employee.LeaveDate.Value.IsInRange(previousLeaveYearStartDate, leaveYearStartDate.AddMilliseconds(-1)))
                {
                    // Same inclusive proration as GetAnnualLeaveEntitlement, measured against the
                    // previous year's start and length.
                    ratio = ((decimal) _employee.LeaveDate.Value.Subtract(previousLeaveYearStartDate).Days - (decimal) _employee.StartDate.Value.Subtract(previousLeaveYearStartDate).Days + 1m) / (decimal) previousLeaveYearStartDate.AddYears(1).Subtract(previousLeaveYearStartDate).Days;
                }
                //Scenario 2: Employment start date is in the leave year but leave date isn't
                else if (_employee.StartDate.HasValue && _employee.StartDate.Value.IsInRange(previousLeaveYearStartDate, leaveYearStartDate.AddMilliseconds(-1)))
                {
                    ratio = 1m - ((decimal) _employee.StartDate.Value.Subtract(previousLeaveYearStartDate).Days / (decimal) previousLeaveYearStartDate.AddYears(1).Subtract(previousLeaveYearStartDate).Days);
                }
                //Scenario 3: Employment start date isn't in the leave year but leave date is
                else if (_employee.LeaveDate.HasValue && _employee.LeaveDate.Value.IsInRange(previousLeaveYearStartDate, leaveYearStartDate.AddMilliseconds(-1)))
                {
                    ratio = (decimal) _employee.LeaveDate.Value.Subtract(previousLeaveYearStartDate).Days / (decimal) previousLeaveYearStartDate.AddYears(1).Subtract(previousLeaveYearStartDate).Days;
                }

                // Only a partial year is scaled; a full year keeps the passed-in day allowance.
                if (ratio < 1)
                {
                    numberOfAnnualLeaveDaysInYear *= ratio;
                }

                // Example: a carried-in 2 days plus 20 days prorated at 0.8 (16) minus 12 holiday
                // days taken in the window leaves 6 days. The hours figure is zeroed because this
                // is a day-based method.
                NumberOfAnnualLeaveDaysFromPreviousYear = numberOfAnnualLeaveDaysFromPreviousYear + numberOfAnnualLeaveDaysInYear - _employee.Days.Where(e => e.Date >= previousLeaveYearStartDate && e.Date < leaveYearStartDate && e.IsHolidayLeave).Sum(e => e.NumberOfDays);
                NumberOfAnnualLeaveHoursFromPreviousYear = 0;
            }
            else if (calculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfWorkingDays)
            {
                var numberOfPaidWorkingWeeks = 0;
                var numberOfPaidWorkingDays = 0;
                var numberOfPaidWorkingDaysAccrued = 0m;

                // Weekly blocks cover the previous leave year, stopping before leaveYearStartDate.
                for (var date = leaveYearStartDate.AddYears(-1); date < leaveYearStartDate; date = date.AddDays(7))
                {
                    numberOfPaidWorkingWeeks += 1;
                    var numberOfWorkingDays = _employee.CountWorkingDaysInRange(date, date.AddDays(6));
                    numberOfPaidWorkingDays += numberOfWorkingDays;
                    numberOfPaidWorkingDaysAccrued += numberOfWorkingDays * weeksAllowance;
                }

                // Rounds the weekly average up to 2 decimal places; dividing by 100 gives the same
                // result as multiplying by 0.01.
                var numberOfPaidWorkingDaysAccruedAverage = numberOfPaidWorkingWeeks == 0
                    ? 0
                    : Math.Ceiling(numberOfPaidWorkingDaysAccrued / numberOfPaidWorkingWeeks * 100) / 100;

                NumberOfAnnualLeaveDaysFromPreviousYear = numberOfAnnualLeaveDaysFromPreviousYear + numberOfPaidWorkingDaysAccruedAverage - _employee.Days.Where(e => e.Date >= leaveYearStartDate.AddYears(-1) && e.Date < leaveYearStartDate && e.IsHolidayLeave).Sum(e => e.NumberOfDays);
                NumberOfAnnualLeaveHoursFromPreviousYear = 0;
            }
            else if (calculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfHoursWorkedIncludingOvertime)
            {
                // Payslip windows cover the whole previous leave year, with no to-date limit.
                var numberOfHoursWorked = _employee.Payslips.Where(e => !e.IsScheduled && e.Period.EndDate >= leaveYearStartDate.AddYears(-1) && e.Period.EndDate < leaveYearStartDate).SelectMany(e => e.HourlyPayments.Where(f => f.IsAccrueAnnualLeave)).Sum(e => e.Hours) +
                                                   _employee.PastPayslips.Where(e => e.PeriodEndDate >= leaveYearStartDate.AddYears(-1) && e.PeriodEndDate < leaveYearStartDate).Sum(e => e.NumberOfAccrueAnnualLeaveHoursWorked);
                // Floors to 2 decimal places as in the entitlement calculation; an hours-per-day
                // value of 0 gives 0 days.
                var numberOfAnnualLeaveDaysAccrued = numberOfHoursInDay == 0 ? 0 : Math.Floor(100 * numberOfHoursWorked * numberOfAnnualLeaveHoursInYear / numberOfHoursInDay) * 0.01m;

                NumberOfAnnualLeaveDaysFromPreviousYear = numberOfAnnualLeaveDaysFromPreviousYear + numberOfAnnualLeaveDaysAccrued - _employee.Days.Where(e => e.Date >= leaveYearStartDate.AddYears(-1) && e.Date < leaveYearStartDate && e.IsHolidayLeave).Sum(e => e.NumberOfDays);
                NumberOfAnnualLeaveHoursFromPreviousYear = 0;
            }
            else if (calculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfHoursWorkedExcludingOvertime)
            {
                var numberOfHoursWorked = _employee.Payslips.Where(e => !e.IsScheduled && e.Period.EndDate >= leaveYearStartDate.AddYears(-1) && e.Period.EndDate < leaveYearStartDate).SelectMany(e => e.HourlyPayments.Where(f => f.IsAccrueAnnualLeave)).Where(f => !f.IsOvertime).Sum(e => e.Hours) +
                                                   _employee.PastPayslips.Where(e => e.PeriodEndDate >= leaveYearStartDate.AddYears(-1) && e.PeriodEndDate < leaveYearStartDate).Sum(e => e.NumberOfAccrueAnnualLeaveHoursWorked - e.NumberOfAccrueAnnualLeaveOvertimeHoursWorked);
                var numberOfAnnualLeaveDaysAccrued = numberOfHoursInDay == 0 ? 0 : Math.Floor(100 * numberOfHoursWorked * numberOfAnnualLeaveHoursInYear / numberOfHoursInDay) * 0.01m;

                NumberOfAnnualLeaveDaysFromPreviousYear = numberOfAnnualLeaveDaysFromPreviousYear + numberOfAnnualLeaveDaysAccrued - _employee.Days.Where(e => e.Date >= leaveYearStartDate.AddYears(-1) && e.Date < leaveYearStartDate && e.IsHolidayLeave).Sum(e => e.NumberOfDays);
                NumberOfAnnualLeaveHoursFromPreviousYear = 0;
            }
            else if (calculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfHoursWorkedByHourIncludingOvertime)
            {
                // Hourly methods store the balance in hours and zero the day figure, subtracting
                // holiday NumberOfHours rather than days.
                var numberOfHoursWorked = _employee.Payslips.Where(e => !e.IsScheduled && e.Period.EndDate >= leaveYearStartDate.AddYears(-1) && e.Period.EndDate < leaveYearStartDate).SelectMany(e => e.HourlyPayments.Where(f => f.IsAccrueAnnualLeave)).Sum(e => e.Hours) +
                                                   _employee.PastPayslips.Where(e => e.PeriodEndDate >= leaveYearStartDate.AddYears(-1) && e.PeriodEndDate < leaveYearStartDate).Sum(e => e.NumberOfAccrueAnnualLeaveHoursWorked);
                var numberOfAnnualLeaveHoursAccrued = Math.Floor(100 * numberOfHoursWorked * numberOfAnnualLeaveHoursInYear) * 0.01m;

                NumberOfAnnualLeaveDaysFromPreviousYear = 0;
                NumberOfAnnualLeaveHoursFromPreviousYear = numberOfAnnualLeaveHoursFromPreviousYear + numberOfAnnualLeaveHoursAccrued - _employee.Days.Where(e => e.Date >= leaveYearStartDate.AddYears(-1) && e.Date < leaveYearStartDate && e.IsHolidayLeave).Sum(e => e.NumberOfHours);
            }
            else if (calculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfHoursWorkedByHourExcludingOvertime)
            {
                var numberOfHoursWorked = _employee.Payslips.Where(e => !e.IsScheduled && e.Period.EndDate >= leaveYearStartDate.AddYears(-1) && e.Period.EndDate < leaveYearStartDate).SelectMany(e => e.HourlyPayments.Where(f => f.IsAccrueAnnualLeave)).Where(f => !f.IsOvertime).Sum(e => e.Hours) +
                                                   _employee.PastPayslips.Where(e => e.PeriodEndDate >= leaveYearStartDate.AddYears(-1) && e.PeriodEndDate < leaveYearStartDate).Sum(e => e.NumberOfAccrueAnnualLeaveHoursWorked - e.NumberOfAccrueAnnualLeaveOvertimeHoursWorked);
                var numberOfAnnualLeaveHoursAccrued = Math.Floor(100 * numberOfHoursWorked * numberOfAnnualLeaveHoursInYear) * 0.01m;

                NumberOfAnnualLeaveDaysFromPreviousYear = 0;
                NumberOfAnnualLeaveHoursFromPreviousYear = numberOfAnnualLeaveHoursFromPreviousYear + numberOfAnnualLeaveHoursAccrued - _employee.Days.Where(e => e.Date >= leaveYearStartDate.AddYears(-1) && e.Date < leaveYearStartDate && e.IsHolidayLeave).Sum(e => e.NumberOfHours);
            }
            else
            {
                // An unrecognised method clears both carried-over figures.
                NumberOfAnnualLeaveDaysFromPreviousYear = 0;
                NumberOfAnnualLeaveHoursFromPreviousYear = 0;
            }
        }
    }
}
