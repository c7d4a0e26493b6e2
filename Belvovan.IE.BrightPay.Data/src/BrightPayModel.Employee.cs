/*
 * Computes an employee's annual leave position for one leave year, up to a given date, as part of
 * the partial Employee class. GetAnnualLeaveEntitlement finds the leave year that holds the date.
 * It seeds an AnnualLeaveEntitlement with carried-over leave, which comes from
 * CalculateAnnualLeaveCarryOver when the year is current and LeaveYearStartDay is not 1. It then
 * adds the accrual for the configured calculation method, subtracts holiday leave taken, and
 * totals leave booked later in the year. It can also build lettered step-by-step instructions and
 * group holiday days into consecutive ranges, and two flags switch these extras off.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using System.Linq;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Xml.Serialization;
    using Belvovan.IE.Workings;
    using Belvovan.Utilities;
    using Belvovan.Utilities.Importing;
    using Belvovan.BrightPay.Cloud.Data;

    /// <summary>
    /// A Employee object.
    /// </summary>
    public partial class Employee : INotifyAfterAdded, INotifyAfterDeleted, IEmployee
    {
        /// <summary>
        /// Get the calculated annual leave entitlement up to any specific date.
        /// </summary>
        /// <param name="toDate">Target date to calculate accrued annual leave entitlement.</param>
        /// <param name="disableDays">The disable days.</param>
        /// <param name="disableInstructions">The disable instructions.</param>
        /// <returns>AnnualLeaveEntitlement.</returns>
        public AnnualLeaveEntitlement GetAnnualLeaveEntitlement(DateTime toDate, bool disableDays = false, bool disableInstructions = false)
        {
            // Determine start date of current leave year
            DateTime leaveYearStartDate = GetLeaveYearStartDate();
            // Both carry-over values are set on every path before use: by one of the branches
            // below, and then possibly zeroed by the IsAnnualLeaveCarriedOver check.
            decimal numberOfDaysCarriedOver;
            decimal numberOfHoursCarriedOver;

            // A target date before the current leave year selects an earlier year. toDate is left
            // unclamped in this branch, since it already falls inside the year found.
            if (toDate < leaveYearStartDate)
            {
                // We're asking for entitlement from before the current leave year start date. This should bring back the previous leave year’s data.
                while (toDate < leaveYearStartDate)
                {
                    // Steps back one whole year at a time until the start is on or before toDate.
                    // Example: start 1 Jan 2024 and toDate 15 Jun 2022 go to 1 Jan 2023, then 1
                    // Jan 2022, where the loop stops.
                    leaveYearStartDate = leaveYearStartDate.AddYears(-1);
                }

                // For an earlier year, the stored previous-year figures are used only when
                // LeaveYearStartDay is not 1. When it is 1, the carry-over starts at zero.
                if (LeaveYearStartDay == 1)
                {
                    numberOfDaysCarriedOver = 0M;
                    numberOfHoursCarriedOver = 0M;
                }
                else
                {
                    numberOfDaysCarriedOver = NumberOfAnnualLeaveDaysFromPreviousYear;
                    numberOfHoursCarriedOver = NumberOfAnnualLeaveHoursFromPreviousYear;
                }
            }
            else
            {
                // Clamps a target date beyond the current leave year to that year's last day.
                // Example: start 1 Jan 2024 and toDate 3 Mar 2025 give 31 Dec 2024.
                if (toDate >= leaveYearStartDate.AddYears(1))
                {
                    toDate = leaveYearStartDate.AddYears(1).AddDays(-1d);
                }

                // In the current year, LeaveYearStartDay of 1 takes the stored previous-year
                // figures as they are. Any other value recomputes the balance from the prior
                // year's accrual and leave.
                if (LeaveYearStartDay == 1)
                {
                    numberOfDaysCarriedOver = NumberOfAnnualLeaveDaysFromPreviousYear;
                    numberOfHoursCarriedOver = NumberOfAnnualLeaveHoursFromPreviousYear;
                }
                else
                {
                    CalculateAnnualLeaveCarryOver(leaveYearStartDate, out numberOfDaysCarriedOver, out numberOfHoursCarriedOver);
                }
            }

            // Runs after both branches, so turning carry-over off zeroes it whatever way it was
            // obtained.
            if (!IsAnnualLeaveCarriedOver)
            {
                numberOfDaysCarriedOver = 0M;
                numberOfHoursCarriedOver = 0M;
            }

            // The entitlement starts with the carry-over only. Each method branch below adds its
            // accrual with +=, so the entitled total ends up as carry-over plus accrual.
            AnnualLeaveEntitlement entitlement = new AnnualLeaveEntitlement(this, false)
            {
                LeaveYearStartDate = leaveYearStartDate,
                ToDate = toDate,
                NumberOfDaysEntitled = numberOfDaysCarriedOver,
                NumberOfHoursEntitled = numberOfHoursCarriedOver
            };

            // Stays null when instructions are disabled. Every Add below is guarded by the same
            // flag, so the null list is never touched.
            List<StepByStepInstruction> instructions = null;

            if (!disableInstructions)
            {
                StepByStepInstructionSet instructionSet = entitlement.InstructionSet;
                instructions = instructionSet.Instructions;

                instructions.Add(new StepByStepInstruction("Calculated to date", toDate, StepByStepInstructionValueFormat.DDMMYYYY));
                instructions.Add(new StepByStepInstruction("For annual leave year starting", leaveYearStartDate, StepByStepInstructionValueFormat.DDMMYYYY));
            }

            // Holds the letter of the last accrual step: A for days per year, C for days per
            // month, D for a ratio of hours. The days path of the final block derives its
            // following letters from it.
            char stepLetter = 'A';

            // 1. Number of days per year type employee

            if (AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfDaysPerYear)
            {
                // Fraction of the leave year the employee is employed. It stays 1 when neither a
                // start date nor a leave date falls on or after the year start.
                decimal dayFactor = 1M;
                decimal totalNumberOfDaysPerYear = NumberOfAnnualLeaveDaysInYear;

                // Year length is taken from AddYears(1), so it is 365 or 366 days. Example: in a
                // year from 1 Jan 2023, start 1 Mar (offset 59) and leave 30 Jun (offset 180) give
                // (180 - 59 + 1) / 365 = 122 / 365, about 0.334.
                if (StartDate.HasValue && StartDate.Value >= leaveYearStartDate && LeaveDate.HasValue && LeaveDate >= leaveYearStartDate)
                {
                    dayFactor = ((decimal) (LeaveDate.Value.Subtract(leaveYearStartDate).Days - StartDate.Value.Subtract(leaveYearStartDate).Days) + 1) / (decimal) (leaveYearStartDate.AddYears(1).Subtract(leaveYearStartDate).Days);
                }
                else if (StartDate.HasValue && StartDate.Value >= leaveYearStartDate)
                {
                    // Only the start date is in this year, so the days before it are removed.
                    // Example: start 1 Mar 2023 gives 1 - 59 / 365, about 0.838.
                    dayFactor = 1M - ((decimal) StartDate.Value.Subtract(leaveYearStartDate).Days / (decimal) (leaveYearStartDate.AddYears(1).Subtract(leaveYearStartDate).Days));
                }
                else if (LeaveDate.HasValue && LeaveDate >= leaveYearStartDate)
                {
                    // Only the leave date is in this year, so the fraction is its offset over the
                    // year length, with no +1. Example: 30 Jun 2023 gives 180 / 365, about 0.493.
                    dayFactor = ((decimal) LeaveDate.Value.Subtract(leaveYearStartDate).Days / (decimal) (leaveYearStartDate.AddYears(1).Subtract(leaveYearStartDate).Days));
                }

                // Only a factor below 1 prorates. A factor of 1 or more is treated as a full year
                // and keeps the configured days.
                if (dayFactor < 1M)
                {
                    // Percentage not one, therefore pro rata / proportionate entitlement
                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Set number of annual leave days in year", totalNumberOfDaysPerYear, StepByStepInstructionValueFormat.NumberNoDecimalPlaces));
                    }

                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Percentage of year in employment", dayFactor, StepByStepInstructionValueFormat.PercentTwoPlaces));
                    }

                    // Not rounded here. Example: 20 days at a factor of 0.838 give 16.76 days.
                    totalNumberOfDaysPerYear *= dayFactor;

                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Proportionate number of annual leave days in year", totalNumberOfDaysPerYear, StepByStepInstructionValueFormat.NumberNoDecimalPlaces, stepLetter.ToString()));
                    }
                }
                else
                {
                    // Entire year, no need to calculate pro rata
                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Set number of annual leave days in year", totalNumberOfDaysPerYear, StepByStepInstructionValueFormat.NumberNoDecimalPlaces, stepLetter.ToString()));
                    }
                }

                // Added on top of the carry-over already seeded in the entitlement.
                entitlement.NumberOfDaysEntitled += totalNumberOfDaysPerYear;
            }
            else if (AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfDaysPerMonth)
            {
                int qualifyingMonthsCount = 0;

                // Walks month starts from the leave year start while they are on or before toDate.
                // A month whose start is reached is checked as a whole month, even when toDate
                // falls mid-month. Example: toDate 15 Mar in a January year checks January,
                // February and March.
                for (DateTime startOfMonth = leaveYearStartDate; startOfMonth <= toDate; startOfMonth = startOfMonth.AddMonths(1))
                {
                    // The month's last day is the next month's start minus one day. Working days
                    // in that range are turned into hours with the configured hours per day.
                    var totalWorkingHours = CountWorkingDaysInRange(startOfMonth, startOfMonth.AddMonths(1).AddDays(-1), null, true) * NumberOfHoursInDay;
                    // Example with an 8-hour day: 15 working days give 120 hours and qualify,
                    // while 14 give 112 and do not.
                    if (totalWorkingHours >= 117M)
                    {
                        qualifyingMonthsCount++;
                    }
                }

                // Example: 3 qualifying months at 2 days per month give 6 days.
                decimal totalNumberOfDaysPerYear = NumberOfAnnualLeaveDaysInMonth * qualifyingMonthsCount;

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction($@"Number of months of at least {117M} working hours", qualifyingMonthsCount, StepByStepInstructionValueFormat.NumberNoDecimalPlaces, "A"));
                }

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of annual leave days per qualifying month ", NumberOfAnnualLeaveDaysInMonth, StepByStepInstructionValueFormat.NumberNoDecimalPlaces, "B"));
                }

                // Set to C so the final block labels carry-over, days used and days remaining with
                // the letters after it.
                stepLetter = 'C';

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of annual leave days accrued", totalNumberOfDaysPerYear, "C = A * B"));
                }

                // The adjustment is added only when adjustments are switched on and the amount is
                // not zero.
                if (IsAnnualLeaveAdjusted && NumberOfAnnualLeaveDaysAdjustment != 0M)
                {
                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Additional annual leave days accrued", NumberOfAnnualLeaveDaysAdjustment, "D"));
                    }

                    totalNumberOfDaysPerYear += NumberOfAnnualLeaveDaysAdjustment;
                }

                entitlement.NumberOfDaysEntitled += totalNumberOfDaysPerYear;
            }
            else if (AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.EightPercentOfHoursWorked)
            {
                // Hours come from two sources, both limited to periods ending in this leave year
                // and on or before toDate. Current payslips are counted when not scheduled, using
                // only hourly payments flagged to accrue leave. Past payslips are counted by their
                // stored accruing hours.
                var totalNumberOfHoursWorked = Payslips.Where(e => !e.IsScheduled && e.Period.EndDate >= leaveYearStartDate && e.Period.EndDate < leaveYearStartDate.AddYears(1) && e.Period.EndDate <= toDate).SelectMany(e => e.HourlyPayments).Where(f => f.IsAccrueAnnualLeave).Sum(e => e.Hours) +
                                               PastPayslips.Where(e => e.PeriodEndDate >= leaveYearStartDate && e.PeriodEndDate < leaveYearStartDate.AddYears(1) && e.PeriodEndDate <= toDate).Sum(e => e.NumberOfAccrueAnnualLeaveHoursWorked);

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of hours worked", totalNumberOfHoursWorked, StepByStepInstructionValueFormat.Hours, "A"));
                }

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Set number of hours in working day", NumberOfHoursInDay, StepByStepInstructionValueFormat.Hours, "B"));
                }

                if (!disableInstructions)
                {
                    // The accrued hours are shown as a two-decimal string. The ratio from
                    // GetAnnualLeaveHoursRatio is shown as a percentage in the step label.
                    instructions.Add(new StepByStepInstruction("Number of annual leave hours accrued", (totalNumberOfHoursWorked * GetAnnualLeaveHoursRatio()).ToString("N02"), StepByStepInstructionValueFormat.Hours, $"C = {GetAnnualLeaveHoursRatio() * 100M:#,0.##}% of A"));
                }

                // Zero hours per day yields zero days rather than dividing by zero. Example: 400
                // hours at a ratio of 0.08 give 32 hours, which is 4 days at 8 hours per day.
                var totalNumberOfDaysPerYear = NumberOfHoursInDay == 0M ? 0M : totalNumberOfHoursWorked * GetAnnualLeaveHoursRatio() / NumberOfHoursInDay;

                // Makes the last accrual step D, which the final block's letters follow on from.
                stepLetter = 'D';

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of annual leave days accrued", totalNumberOfDaysPerYear, StepByStepInstructionValueFormat.Hours, $"{stepLetter} = C / B"));
                }

                if (IsAnnualLeaveAdjusted && NumberOfAnnualLeaveDaysAdjustment != 0M)
                {
                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Additional annual leave days accrued", NumberOfAnnualLeaveDaysAdjustment, "E"));
                    }

                    totalNumberOfDaysPerYear += NumberOfAnnualLeaveDaysAdjustment;
                }

                entitlement.NumberOfDaysEntitled += totalNumberOfDaysPerYear;
            }
            else if (AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.EightPercentOfHoursWorkedByHour)
            {
                // Uses the same hours query as the day-based ratio method, but the result stays in
                // hours.
                var totalNumberOfHoursWorked = Payslips.Where(e => !e.IsScheduled && e.Period.EndDate >= leaveYearStartDate && e.Period.EndDate < leaveYearStartDate.AddYears(1) && e.Period.EndDate <= toDate).SelectMany(e => e.HourlyPayments).Where(f => f.IsAccrueAnnualLeave).Sum(e => e.Hours) +
                                               PastPayslips.Where(e => e.PeriodEndDate >= leaveYearStartDate && e.PeriodEndDate < leaveYearStartDate.AddYears(1) && e.PeriodEndDate <= toDate).Sum(e => e.NumberOfAccrueAnnualLeaveHoursWorked);

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of hours worked", totalNumberOfHoursWorked, StepByStepInstructionValueFormat.Hours, "A"));
                }

                // Not converted to days. This value and the adjustment feed NumberOfHoursEntitled,
                // not the day fields.
                var totalNumberOfHoursPerYear = totalNumberOfHoursWorked * GetAnnualLeaveHoursRatio();

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of annual leave hours accrued", totalNumberOfHoursPerYear.ToString("N02"), StepByStepInstructionValueFormat.Hours, $"B = {GetAnnualLeaveHoursRatio() * 100M:#,0.##}% of A"));
                }

                // Uses the hours adjustment rather than the days adjustment, and adds it under the
                // same enabled and non-zero rule.
                if (IsAnnualLeaveAdjusted && NumberOfAnnualLeaveHoursAdjustment != 0M)
                {
                    if (!disableInstructions)
                    {
                        instructions.Add(new StepByStepInstruction("Additional annual leave hours accrued", NumberOfAnnualLeaveHoursAdjustment, "C"));
                    }

                    totalNumberOfHoursPerYear += NumberOfAnnualLeaveHoursAdjustment;
                }

                stepLetter = 'C';

                entitlement.NumberOfHoursEntitled += totalNumberOfHoursPerYear;
            }
            else
            {
                // An unrecognised method returns null before any leave is counted, so callers must
                // handle a null result.
                return null;
            }

            // Hour-based entitlements track used, booked and remaining leave in hours. All other
            // methods use days.
            if (AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.EightPercentOfHoursWorkedByHour)
            {
                // Used covers holiday leave from the year start through toDate inclusive. Booked
                // covers leave after toDate up to the entitlement's LeaveYearEndDate, so the two
                // never overlap.
                entitlement.NumberOfHoursUsed = Days.Where(e => e.Date >= leaveYearStartDate && e.Date <= toDate && e.IsHolidayLeave).Sum(e => e.NumberOfHours);
                entitlement.NumberOfHoursBooked = Days.Where(e => e.Date > toDate && e.Date <= entitlement.LeaveYearEndDate && e.IsHolidayLeave).Sum(e => e.NumberOfHours);

                // Booked leave is reported but not subtracted from the remaining balance.
                entitlement.NumberOfHoursRemaining = entitlement.NumberOfHoursEntitled - entitlement.NumberOfHoursUsed;

                if (!disableInstructions)
                {
                    if (IsAnnualLeaveCarriedOver)
                    {
                        // Listed only when carry-over is on. When it is off, the carry-over was
                        // already zeroed above.
                        instructions.Add(new StepByStepInstruction("Number of annual leave hours carried over from previous year", numberOfHoursCarriedOver, StepByStepInstructionValueFormat.NumberNoDecimalPlaces, "C"));
                    }

                    instructions.Add(new StepByStepInstruction("Number of annual leave hours used to date", entitlement.NumberOfHoursUsed, StepByStepInstructionValueFormat.NumberNoDecimalPlaces, "D"));
                    instructions.Add(new StepByStepInstruction("Number of annual leave hours remaining", entitlement.NumberOfHoursRemaining, StepByStepInstructionValueFormat.NumberNoDecimalPlaces, "E = B + C - D") { IsBold = true });
                    instructions.Add(new StepByStepInstruction("Number of upcoming annual leave hours booked", entitlement.NumberOfHoursBooked, StepByStepInstructionValueFormat.NumberNoDecimalPlaces));
                }
            }
            else
            {
                // Letters after the last accrual step. Example: days per month ends at C, so
                // carry-over is D, used is E, and remaining is F = C + D - E.
                char stepLetterPlusOne = (char)(stepLetter + 1);
                char stepLetterPlusTwo = (char)(stepLetter + 2);
                char stepLetterPlusThree = (char)(stepLetter + 3);

                // The carry-over line appears only when carry-over is on. The remaining-days
                // formula still names its letter.
                if (!disableInstructions && IsAnnualLeaveCarriedOver)
                {
                    instructions.Add(new StepByStepInstruction("Number of annual leave days carried over from previous year", numberOfDaysCarriedOver, StepByStepInstructionValueFormat.NumberNoDecimalPlaces, stepLetterPlusOne.ToString()));
                }

                // Same windows as the hour path: taken runs up to toDate inclusive, and booked
                // runs after it to the year end.
                decimal numberOfDaysTaken = Days.Where(e => e.Date >= leaveYearStartDate && e.Date <= toDate && e.IsHolidayLeave).Sum(e => e.NumberOfDays);
                decimal numberOfDaysBooked = Days.Where(e => e.Date > toDate && e.Date <= entitlement.LeaveYearEndDate && e.IsHolidayLeave).Sum(e => e.NumberOfDays);

                entitlement.NumberOfDaysUsed = numberOfDaysTaken;

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of annual leave days used to date", numberOfDaysTaken, StepByStepInstructionValueFormat.NumberNoDecimalPlaces, stepLetterPlusTwo.ToString()));
                }

                // Remaining is the entitled total (carry-over plus accrual) minus leave taken.
                // Booked leave is not deducted.
                entitlement.NumberOfDaysRemaining = entitlement.NumberOfDaysEntitled - numberOfDaysTaken;

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of annual leave days remaining", entitlement.NumberOfDaysRemaining, StepByStepInstructionValueFormat.NumberNoDecimalPlaces, $"{stepLetterPlusThree} = {stepLetter} + {stepLetterPlusOne} - {stepLetterPlusTwo}") { IsBold = true });
                }

                entitlement.NumberOfDaysBooked = numberOfDaysBooked;

                if (!disableInstructions)
                {
                    instructions.Add(new StepByStepInstruction("Number of upcoming annual leave days booked", entitlement.NumberOfDaysBooked, StepByStepInstructionValueFormat.NumberNoDecimalPlaces));
                }
            }

            // Builds lists of leave ranges unless disabled. The figures above are unaffected by
            // this flag.
            if (!disableDays)
            {
                // List of dates entitlements taken;
                var days = Days.Where(e => e.Date >= entitlement.LeaveYearStartDate && e.Date <= entitlement.ToDate && e.IsHolidayLeave).OrderBy(e => e.Date).ToList();

                // Days are sorted by date. A day exactly one calendar day after the last range's
                // end extends that range and adds to its count. Example: 3, 4, 5 and 8 Jul give
                // ranges 3–5 Jul (3) and 8–8 Jul (1). A repeated date starts a new range on that
                // date.
                foreach (var day in days)
                {
                    // The count is in hours when the entitlement reports itself hourly-based, and
                    // in days otherwise.
                    var numberOfDaysTaken = entitlement.IsHourlyBased() ? day.NumberOfHours : day.NumberOfDays;

                    if (entitlement.AnnualLeaves.Count > 0 && day.Date == entitlement.AnnualLeaves.Last().EndDate.AddDays(1D))
                    {
                        entitlement.AnnualLeaves.Last().EndDate = day.Date;
                        entitlement.AnnualLeaves.Last().Count += numberOfDaysTaken;
                    }
                    else
                    {
                        entitlement.AnnualLeaves.Add(new DateRange(day.Date, day.Date, numberOfDaysTaken));
                    }
                }

                // List of upcoming leaves
                var upcomingDays = Days.Where(e => e.Date > entitlement.ToDate && e.Date <= entitlement.LeaveYearEndDate && e.IsHolidayLeave).OrderBy(e => e.Date).ToList();

                // Upcoming leave after ToDate through the year end is grouped the same way into
                // its own list.
                foreach (var day in upcomingDays)
                {
                    var numberOfDaysTaken = entitlement.IsHourlyBased() ? day.NumberOfHours : day.NumberOfDays;

                    if (entitlement.UpcomingAnnualLeaves.Count > 0 && day.Date == entitlement.UpcomingAnnualLeaves.Last().EndDate.AddDays(1D))
                    {
                        entitlement.UpcomingAnnualLeaves.Last().EndDate = day.Date;
                        entitlement.UpcomingAnnualLeaves.Last().Count += numberOfDaysTaken;
                    }
                    else
                    {
                        entitlement.UpcomingAnnualLeaves.Add(new DateRange(day.Date, day.Date, numberOfDaysTaken));
                    }
                }
            }

            return entitlement;
        }

        /// <summary>
        /// Computes the balance left from the leave year before leaveYearStartDate. It adds the
        /// stored previous-year figure and that year's accrual, subtracts holiday leave taken in
        /// it, and adds the adjustment. Only the output matching the method's unit is non-zero, and
        /// an unrecognised method sets both to zero.
        /// </summary>
        public void CalculateAnnualLeaveCarryOver(DateTime leaveYearStartDate, out decimal numberOfDays, out decimal numberOfHours)
        {
            if (AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfDaysPerYear)
            {
                // The previous year runs from one year before leaveYearStartDate up to, but not
                // including, leaveYearStartDate.
                DateTime previousLeaveYearStartDate = leaveYearStartDate.AddYears(-1);
                decimal dayFactor = 1M;
                decimal totalNumberOfDaysPerYear = NumberOfAnnualLeaveDaysInYear;

                // Same proration rules as the main method, measured against the previous year's
                // start and length.
                if (StartDate.HasValue && StartDate.Value >= previousLeaveYearStartDate && LeaveDate.HasValue && LeaveDate >= previousLeaveYearStartDate)
                {
                    dayFactor = ((decimal) (LeaveDate.Value.Subtract(previousLeaveYearStartDate).Days - StartDate.Value.Subtract(previousLeaveYearStartDate).Days) + 1) / (decimal) (previousLeaveYearStartDate.AddYears(1).Subtract(previousLeaveYearStartDate).Days);
                }
                else if (StartDate.HasValue && StartDate.Value >= previousLeaveYearStartDate)
                {
                    dayFactor = 1M - ((decimal) StartDate.Value.Subtract(previousLeaveYearStartDate).Days / (decimal) (previousLeaveYearStartDate.AddYears(1).Subtract(previousLeaveYearStartDate).Days));
                }
                else if (LeaveDate.HasValue && LeaveDate >= previousLeaveYearStartDate)
                {
                    dayFactor = ((decimal) LeaveDate.Value.Subtract(previousLeaveYearStartDate).Days / (decimal) (previousLeaveYearStartDate.AddYears(1).Subtract(previousLeaveYearStartDate).Days));
                }

                if (dayFactor < 1M)
                {
                    totalNumberOfDaysPerYear *= dayFactor;
                }

                // Example: 5 stored days plus 20 accrued minus 18 taken plus a 0 adjustment give 7
                // days carried over.
                numberOfDays = NumberOfAnnualLeaveDaysFromPreviousYear + totalNumberOfDaysPerYear - Days.Where(e => e.Date >= previousLeaveYearStartDate && e.Date < leaveYearStartDate && e.IsHolidayLeave).Sum(e => e.NumberOfDays) + NumberOfAnnualLeaveDaysAdjustment;
                numberOfHours = 0M;
            }
            else if (AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.NumberOfDaysPerMonth)
            {
                int qualifyingMonthsCount = 0;

                // Walks month starts through the previous year, stopping before
                // leaveYearStartDate, with the same 117-hour test per month.
                for (DateTime startOfMonth = leaveYearStartDate.AddYears(-1); startOfMonth < leaveYearStartDate; startOfMonth = startOfMonth.AddMonths(1))
                {
                    var totalWorkingHours = CountWorkingDaysInRange(startOfMonth, startOfMonth.AddMonths(1).AddDays(-1), null, true) * NumberOfHoursInDay;
                    if (totalWorkingHours >= 117M)
                    {
                        qualifyingMonthsCount++;
                    }
                }

                decimal totalNumberOfDaysPerYear = NumberOfAnnualLeaveDaysInMonth * qualifyingMonthsCount;

                numberOfDays = NumberOfAnnualLeaveDaysFromPreviousYear + totalNumberOfDaysPerYear - Days.Where(e => e.Date >= leaveYearStartDate.AddYears(-1) && e.Date < leaveYearStartDate && e.IsHolidayLeave).Sum(e => e.NumberOfDays) + NumberOfAnnualLeaveDaysAdjustment;
                numberOfHours = 0M;
            }
            else if (AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.EightPercentOfHoursWorked)
            {
                // Unlike the main method, there is no toDate cut-off: every period ending in the
                // previous year counts.
                var totalNumberOfHoursWorked = Payslips.Where(e => !e.IsScheduled && e.Period.EndDate >= leaveYearStartDate.AddYears(-1) && e.Period.EndDate < leaveYearStartDate).SelectMany(e => e.HourlyPayments).Where(f => f.IsAccrueAnnualLeave).Sum(e => e.Hours) +
                                               PastPayslips.Where(e => e.PeriodEndDate >= leaveYearStartDate.AddYears(-1) && e.PeriodEndDate < leaveYearStartDate).Sum(e => e.NumberOfAccrueAnnualLeaveHoursWorked);

                var totalNumberOfDaysPerYear = NumberOfHoursInDay == 0M ? 0M : totalNumberOfHoursWorked * GetAnnualLeaveHoursRatio() / NumberOfHoursInDay;

                numberOfDays = NumberOfAnnualLeaveDaysFromPreviousYear + totalNumberOfDaysPerYear - Days.Where(e => e.Date >= leaveYearStartDate.AddYears(-1) && e.Date < leaveYearStartDate && e.IsHolidayLeave).Sum(e => e.NumberOfDays) + NumberOfAnnualLeaveDaysAdjustment;
                numberOfHours = 0M;
            }
            else if (AnnualLeaveEntitlementCalculationMethod == AnnualLeaveEntitlementCalculationMethod.EightPercentOfHoursWorkedByHour)
            {
                var totalNumberOfHoursWorked = Payslips.Where(e => !e.IsScheduled && e.Period.EndDate >= leaveYearStartDate.AddYears(-1) && e.Period.EndDate < leaveYearStartDate).SelectMany(e => e.HourlyPayments).Where(f => f.IsAccrueAnnualLeave).Sum(e => e.Hours) +
                                               PastPayslips.Where(e => e.PeriodEndDate >= leaveYearStartDate.AddYears(-1) && e.PeriodEndDate < leaveYearStartDate).Sum(e => e.NumberOfAccrueAnnualLeaveHoursWorked);

                // Kept in hours. The hour-based balance is returned through numberOfHours, while
                // numberOfDays is zero.
                var totalNumberOfHoursPerYear = totalNumberOfHoursWorked * GetAnnualLeaveHoursRatio();

                numberOfDays = 0M;
                // Leave taken is subtracted in hours. The hours adjustment is added.
                numberOfHours = NumberOfAnnualLeaveHoursFromPreviousYear + totalNumberOfHoursPerYear - Days.Where(e => e.Date >= leaveYearStartDate.AddYears(-1) && e.Date < leaveYearStartDate && e.IsHolidayLeave).Sum(e => e.NumberOfHours) + NumberOfAnnualLeaveHoursAdjustment;
            }
            else
            {
                // Unrecognised methods carry nothing over.
                numberOfDays = 0M;
                numberOfHours = 0M;
            }
        }
    }
}
