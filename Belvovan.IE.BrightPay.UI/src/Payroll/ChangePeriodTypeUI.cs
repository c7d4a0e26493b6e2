/*
 * Works out, checks and applies a move of employees from one pay period type to another, reading
 * and writing a shared IChangePeriodTypeUIState. PayslipsForPeriod and PreviousPeriodForPayslips
 * find the employees' current payslips and the latest closed period behind them.
 * OnNewPeriodTypeChanged then picks a starting period from an existing schedule, or proposes a
 * weekly end date or monthly end month when no periods of the new type exist yet.
 * OnStartingPeriodEndDateChanged reads those fields and stops at the first problem it finds,
 * setting ErrorMessage. ChangePeriodType generates the schedule if needed, moves each employee and
 * saves once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Serialization;
using Ionic.Zip;
using Belvovan.BrightPay.Cloud.Wpf;
using Belvovan.IE.Workings;
using System.Data.OleDb;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.IE.BrightPay.Data;
using PeriodTypeBasis = Belvovan.IE.BrightPay.Data.PeriodTypeBasis;

namespace Belvovan.IE.BrightPay.UI.Payroll
{
	public class ChangePeriodTypeUI
	{
		public static
		List<Payslip>
		PayslipsForPeriod(Period period)
		{
			// Keeps each open payslip that is not prepaid, scheduled or after leaving, so that
			// only current regular payslips are moved.
			return period.Payslips.Where(e => e.IsOpen == true && (e.PrePayingPeriodNumber == null && e.IsScheduled == false && e.IsAfterLeaving == false)).ToList();
		}
		public static
		Period
		PreviousPeriodForPayslips(List<Payslip> payslips)
		{
			// Employees with no closed payslip drop out; the result is the period with the latest
			// end date, or null when none of them has one.
			return payslips.Select(e => e.Employee.GetMostRecentlyClosedPayslip()).Where(e => e != null).Select(e => e.Period).OrderByDescending(e => e.EndDate).FirstOrDefault();
		}
		public static
		void
		OnNewPeriodTypeChanged(IChangePeriodTypeUIState ui)
		{
			ui.ErrorMessage = null;
			// The option to update period payments is shown only when the previous period's type
			// differs from the new type.
			ui.IsUpdatePeriodPaymentsVisible = ui.PreviousPeriod != null && ui.NewPeriodType != null && ui.PreviousPeriod.PeriodTypeId != ui.NewPeriodType.Id ? true : false;

			if(ui.NewPeriodType == null)
			{
				return;
			}

			// A schedule counts as set up when any period of the new type already exists.
			ui.IsScheduleAlreadySetUp = ui.Entities.Periods.Any(e => e.PeriodTypeId == ui.NewPeriodType.Id);
			ui.StartingPeriod = null;
			ui.IsPeriodsRemaining = false;

			if(ui.IsScheduleAlreadySetUp == true)
			{
				// With a previous period, takes the lowest-numbered period of the new type that
				// starts strictly after its end; without one, the lowest-numbered period of the
				// type.
				ui.StartingPeriod = (ui.PreviousPeriod != null ? ui.Entities.Periods.Where(e => e.PeriodTypeId == ui.NewPeriodType.Id && e.StartDate > ui.PreviousPeriod.EndDate) : ui.Entities.Periods.Where(e => e.PeriodTypeId == ui.NewPeriodType.Id)).
					OrderBy(e => e.Number).
					FirstOrDefault();

				if(ui.StartingPeriod == null)
				{
					ui.ErrorMessage = "There are no remaining " + ui.NewPeriodType.Name.ToLower() + "s which start after the " + ui.PreviousPeriod.Type.Name.ToLower() + " ending " + ui.PreviousPeriod.EndDateDMMMM + ".";
				}

				// True when the gap is longer than one old period. For example, a weekly period (7
				// days) ending the 7th and a new start on the 20th gives 13 > 7, so old periods
				// would be skipped.
				ui.IsPeriodsRemaining = ui.PreviousPeriod != null && ui.StartingPeriod != null && ui.StartingPeriod.StartDate.Subtract(ui.PreviousPeriod.EndDate).Days > ui.PreviousPeriod.Type.LengthInDays;

				return;
			}

			if(ui.IsScheduleAlreadySetUp == false)
			{
				if(ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Weekly)
				{
					var date = Constants.StartOfPayrollCalendar;
					// Moves forward from the calendar start to the first Friday, which becomes the
					// end of the first weekly-basis period.
					for(; date.DayOfWeek != DayOfWeek.Friday; date = date.AddDays(1))
					{}
					// Shifts by the extra length beyond one week, so a 14-day type first ends a
					// week after that Friday.
					date = date.AddDays(ui.NewPeriodType.LengthInDays - 7);
					if(ui.PreviousPeriod != null)
					{
						// Steps one new period at a time until the candidate's start (end − length
						// + 1) falls after the previous period's end. For example, weekly ending
						// Fri 10th starts Sat 4th; if the previous period ends on the 5th, it
						// moves on to the 17th, which starts on the 11th.
						for(; (date.AddDays(-ui.NewPeriodType.LengthInDays + 1) <= ui.PreviousPeriod.EndDate); date = date.AddDays(ui.NewPeriodType.LengthInDays))
						{}
					}

					ui.StartingWeeklyPeriodEndDate = date;

					return;
				}
				else if(ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Monthly)
				{
					// With a previous period, gives the last day of the month Length months after
					// its end month; for example, an end of 31 March with Length 1 gives 1 March +
					// 2 months − 1 day = 30 April. Without one, gives the last day of the month
					// Length − 1 months after the calendar's start month.
					var nextMonth = ui.PreviousPeriod != null ? DateTimeUtilities.Utc(ui.PreviousPeriod.EndDate.Year, ui.PreviousPeriod.EndDate.Month, 1).AddMonths(ui.NewPeriodType.Length + 1).AddDays(-1) : DateTimeUtilities.Utc(Constants.StartOfPayrollCalendar.Year, Constants.StartOfPayrollCalendar.Month, 1).AddMonths(ui.NewPeriodType.Length).AddDays(-1);

					// Only the month is kept; StartingMonthlyPeriodEndDateRule later picks the
					// actual end day.
					ui.StartingEndMonth = DateTimeUtilities.Utc(nextMonth.Year, nextMonth.Month, 1);
				}
			}
		}
		public static
		void
		OnStartingPeriodEndDateChanged(IChangePeriodTypeUIState ui, List<Employee> employees)
		{
			ui.ErrorMessage = null;

			// The pay date is checked only for a schedule that will be generated, since existing
			// periods already carry their own dates.
			if(ui.StartingPeriod == null)
			{
				if((ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Weekly && ui.StartingWeeklyPeriodEndDate != null) || ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Monthly)
				{
					var firstPayDate = ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Weekly ? ui.PayDateOffsetRule.GetPayDate(ui.StartingWeeklyPeriodEndDate.Value, ui.PayDateOffsetNumber) : ui.PayDateOffsetRule.GetPayDate(ui.StartingMonthlyPeriodEndDateRule.ApplyTo(ui.StartingEndMonth), ui.PayDateOffsetNumber);

					// The first pay date must fall on or after the calendar start and before the
					// next calendar's start.
					if(firstPayDate < Constants.StartOfPayrollCalendar || firstPayDate >= Constants.StartOfFollowingPayrollCalendar)
					{
						ui.ErrorMessage = "The pay date of period being switched to must be in the 2026 tax year.";

						return;
					}
				}
			}

			var employeesForWhomGoodStartDateCheckIsApplicable = employees.Where(e => e.StartDate != null);

			if(employeesForWhomGoodStartDateCheckIsApplicable.Any() == true)
			{
				// Starts at the maximum, so no employee fails when no end date can be worked out.
				var goodStartDateCheckEndDate = DateTimeUtilities.UtcMaxValue;

				if(ui.StartingPeriod != null)
				{
					goodStartDateCheckEndDate = ui.StartingPeriod.EndDate;
				}
				else if(ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Weekly && ui.StartingWeeklyPeriodEndDate != null)
				{
					goodStartDateCheckEndDate = ui.StartingWeeklyPeriodEndDate.Value;
				}
				else if(ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Monthly)
				{
					goodStartDateCheckEndDate = ui.StartingMonthlyPeriodEndDateRule.ApplyTo(ui.StartingEndMonth);
				}

				// An employee who starts after the first new period ends would get a payslip
				// before starting; only the first such employee is reported.
				var employeeWithBadStartDate = employeesForWhomGoodStartDateCheckIsApplicable.FirstOrDefault(e => e.StartDate > goodStartDateCheckEndDate);

				if(employeeWithBadStartDate != null)
				{
					ui.ErrorMessage = "{0} {1} cannot be switched to the {2} ending {3} because {4} has a start date of {5}. Switching to the {2} ending {3} would result in an invalid payslip being created for {0} {1}.".FormatWith(employeeWithBadStartDate.Name, employeeWithBadStartDate.Surname, ui.NewPeriodType.Name.ToLower(), goodStartDateCheckEndDate.ToString("d MMMM"), employeeWithBadStartDate.HeOrShe, employeeWithBadStartDate.StartDate.Value.ToString("d MMMM"));

					return;
				}
			}

			var employeesForWhomGoodLeaveDateCheckIsApplicable = employees.Where(e => e.LeaveDate != null);

			if(employeesForWhomGoodLeaveDateCheckIsApplicable.Any() == true)
			{
				// Starts at the minimum, so no leave date fails when no start date can be worked
				// out.
				var goodLeaveDateCheckStartDate = DateTimeUtilities.UtcMinValue;

				if(ui.StartingPeriod != null)
				{
					goodLeaveDateCheckStartDate = ui.StartingPeriod.StartDate;
				}
				else if(ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Weekly && ui.StartingWeeklyPeriodEndDate != null)
				{
					goodLeaveDateCheckStartDate =  ui.StartingWeeklyPeriodEndDate.Value.AddDays(-ui.NewPeriodType.LengthInDays + 1);
				}
				else if(ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Monthly)
				{
					var date = ui.StartingMonthlyPeriodEndDateRule.ApplyTo(ui.StartingEndMonth);
					goodLeaveDateCheckStartDate = date.AddDays(-ui.NewPeriodType.LengthInDays + 1);
				}

				// An employee who leaves before the first new period starts is rejected.
				var employeeWithBadLeaveDate = employeesForWhomGoodLeaveDateCheckIsApplicable.FirstOrDefault(e => e.LeaveDate < goodLeaveDateCheckStartDate);

				if(employeeWithBadLeaveDate != null)
				{
					ui.ErrorMessage = "{0} {1} cannot be switched to the {2} starting {3} because {4} has a leave date of {6}. Switching to the {2} starting {3} would result in an invalid payslip being created, and would cause {0} {1} to miss {5} leaver FPS.".FormatWith(employeeWithBadLeaveDate.Name, employeeWithBadLeaveDate.Surname, ui.NewPeriodType.Name.ToLower(), goodLeaveDateCheckStartDate.ToString("d MMMM"), employeeWithBadLeaveDate.HeOrShe, employeeWithBadLeaveDate.HisOrHer, employeeWithBadLeaveDate.LeaveDate.Value.ToString("d MMMM"));

					return;
				}
			}
			
			
			// Cleared before recomputing, so any return below leaves it false.
			ui.IsPeriodsRemaining = false;

			DateTime startDate;
			if(ui.StartingPeriod != null)
			{
				startDate = ui.StartingPeriod.StartDate;
			}
			else if((ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Weekly && ui.StartingWeeklyPeriodEndDate != null))
			{
				// The period start is its end minus the length plus one day.
				startDate = ui.StartingWeeklyPeriodEndDate.Value.AddDays(-ui.NewPeriodType.LengthInDays).AddDays(1);
			}
			else if(ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Monthly)
			{
				var date = ui.StartingMonthlyPeriodEndDateRule.ApplyTo(ui.StartingEndMonth);
				startDate = date.AddDays(-ui.NewPeriodType.LengthInDays).AddDays(1);
			}
			else
			{
				// A weekly type with no end date chosen leaves nothing more to check.
				return;
			}

			// A start on or before the previous period's end is rejected unless overlapping
			// periods are allowed.
			if(ui.PreviousPeriod != null && startDate <= ui.PreviousPeriod.EndDate && ui.IsOverlappingPeriodsAllowed == false)
			{
				ui.ErrorMessage = "The selected employee(s) cannot be switched to a " + ui.NewPeriodType.Name.ToLower() + " which starts on or before the " + ui.PreviousPeriod.Type.Name.ToLower() + " ending " + ui.PreviousPeriod.EndDateDMMMM + ".";

				return;
			}

			ui.IsPeriodsRemaining = ui.PreviousPeriod != null && startDate.Subtract(ui.PreviousPeriod.EndDate).Days > ui.PreviousPeriod.Type.LengthInDays;
		}
		public static
		Period
		ChangePeriodType(IChangePeriodTypeUIState ui, List<Employee> employees)
		{
			// An existing starting period is applied to every employee unchanged.
			Period startingPeriod = null;

			if(ui.StartingPeriod != null)
			{
				startingPeriod = ui.StartingPeriod;
			}

			foreach(var employee in employees)
			{
				if(startingPeriod != null)
				{
					employee.ChangePeriodType(startingPeriod, ui.IsUpdatePeriodPayments);

					continue;
				}

				// With no existing period, the schedule is generated on the first pass. That pass
				// sets startingPeriod, so later employees take the branch above.
				if((ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Weekly && ui.StartingWeeklyPeriodEndDate != null) || ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Monthly)
				{
					if(ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Weekly && ui.StartingWeeklyPeriodEndDate != null)
					{
						var periodEndDate = ui.StartingWeeklyPeriodEndDate.Value;
						// Steps back one period at a time while the earlier period's pay date
						// still falls on or after the calendar start. The result is the first end
						// date of the year, so the generated schedule also covers periods before
						// the chosen one.
						do
						{
							var previousPeriodEndDate = periodEndDate.AddDays(-ui.NewPeriodType.LengthInDays);
							if(ui.PayDateOffsetRule.GetPayDate(previousPeriodEndDate, ui.PayDateOffsetNumber) < Constants.StartOfPayrollCalendar)
							{
								break;
							}
							periodEndDate = previousPeriodEndDate;
						}
						while(true);
						ui.NewPeriodType.FirstWeeklyPeriodEndDate = periodEndDate;
					}
					else if(ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Monthly)
					{ 
						var periodEndMonth = ui.StartingEndMonth;
						do
						{
							// Does the same by months, applying the end-date rule to each earlier
							// month before checking its pay date.
							var previousPeriodEndMonth = periodEndMonth.AddMonths(-ui.NewPeriodType.Length);
							var previousPeriodEndDateRule = ui.StartingMonthlyPeriodEndDateRule.ApplyTo(previousPeriodEndMonth);
							if(ui.PayDateOffsetRule.GetPayDate(previousPeriodEndDateRule, ui.PayDateOffsetNumber) < Constants.StartOfPayrollCalendar)
							{
								break;
							}
							periodEndMonth = previousPeriodEndMonth;
						}
						while(true);
						ui.NewPeriodType.FirstMonthlyPeriodEndDateRule = ui.StartingMonthlyPeriodEndDateRule;
						ui.NewPeriodType.FirstMonthlyPeriodEndDateMonth = periodEndMonth.Month;
						ui.NewPeriodType.FirstMonthlyPeriodEndDateYear = periodEndMonth.Year;
					}

					ui.NewPeriodType.PayDateOffsetRule = ui.PayDateOffsetRule;
					ui.NewPeriodType.PayDateOffsetNumber = ui.PayDateOffsetNumber;
					// Must come after the settings above, which it uses to build the periods.
					ui.NewPeriodType.CreatePeriods(employee.Context);

					if(ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Weekly && ui.StartingWeeklyPeriodEndDate != null)
					{
						// First throws if no generated period ends on the chosen date.
						startingPeriod = ui.NewPeriodType.Periods.First(e => e.EndDate == ui.StartingWeeklyPeriodEndDate.Value);
					}
					else if(ui.NewPeriodType.PeriodTypeBasis == PeriodTypeBasis.Monthly)
					{
						startingPeriod = ui.NewPeriodType.Periods.First(e => e.EndDate == ui.StartingMonthlyPeriodEndDateRule.ApplyTo(ui.StartingEndMonth));
					}

					employee.ChangePeriodType(startingPeriod, ui.IsUpdatePeriodPayments);
				}
			}

			// One save covers the changes for all employees.
			ui.Entities.SaveChanges();

			// Null when no existing period was chosen and no schedule was generated, for example
			// with no employees.
			return startingPeriod;
		}
	}
}
