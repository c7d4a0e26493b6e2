/*
 * Finds the pay period that contains a date for a given pay frequency. FromDate first shifts the
 * payroll calendar start by whole years until the date falls inside that year. It then steps
 * forward one period at a time, counting from 1. It returns the period's number and its inclusive
 * start and end dates.
 */
using System;

namespace Belvovan.UK.Workings {
    public class TaxPeriod {
        public PeriodType PeriodType { get; set; }
        public int Number { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public static TaxPeriod FromDate(PeriodType periodType, DateTime date) {
            int periodNumber = 1;
            DateTime calendarStart = Constants.StartOfPayrollCalendar;
            // The two loops bring calendarStart to the last anniversary on or before date, so
            // dates before or after the base year are handled alike.
            while (calendarStart > date) {
                calendarStart = calendarStart.AddYears(-1);
            }
            while (calendarStart.AddYears(1) <= date) {
                calendarStart = calendarStart.AddYears(1);
            }
            if(periodType == PeriodType.Week) {
                // Example: a date 20 days after the year start passes the 7-day and 14-day checks.
                // That gives period 3, starting on day 14 and ending on day 20. Because 52 weeks
                // cover only 364 days, the last one or two days of a year fall in period 53.
                while(calendarStart.AddDays(7) <= date) {
                    periodNumber++;
                    calendarStart = calendarStart.AddDays(7);
                }
                return new TaxPeriod { PeriodType = periodType, Number = periodNumber, StartDate = calendarStart, EndDate = calendarStart.AddDays(6) };
            } else if(periodType == PeriodType.Fortnight) {
                while(calendarStart.AddDays(14) <= date) {
                    periodNumber++;
                    calendarStart = calendarStart.AddDays(14);
                }
                return new TaxPeriod { PeriodType = periodType, Number = periodNumber, StartDate = calendarStart, EndDate = calendarStart.AddDays(13) };
            } else if(periodType == PeriodType.FourWeek) {
                while(calendarStart.AddDays(28) <= date) {
                    periodNumber++;
                    calendarStart = calendarStart.AddDays(28);
                }
                return new TaxPeriod { PeriodType = periodType, Number = periodNumber, StartDate = calendarStart, EndDate = calendarStart.AddDays(27) };
            } else if(periodType == PeriodType.Month) {
                while(calendarStart.AddMonths(1) <= date) {
                    periodNumber++;
                    calendarStart = calendarStart.AddMonths(1);
                }
                // The end is the day before the next start, so month and quarter lengths follow
                // the calendar.
                return new TaxPeriod { PeriodType = periodType, Number = periodNumber, StartDate = calendarStart, EndDate = calendarStart.AddMonths(1).AddDays(-1) };
            } else if(periodType == PeriodType.Quarter) {
                while(calendarStart.AddMonths(3) <= date) {
                    periodNumber++;
                    calendarStart = calendarStart.AddMonths(3);
                }
                return new TaxPeriod { PeriodType = periodType, Number = periodNumber, StartDate = calendarStart, EndDate = calendarStart.AddMonths(3).AddDays(-1) };
            } else if(periodType == PeriodType.TwelveMonth) {
                while(calendarStart.AddMonths(12) <= date) {
                    periodNumber++;
                    calendarStart = calendarStart.AddMonths(12);
                }
                return new TaxPeriod { PeriodType = periodType, Number = periodNumber, StartDate = calendarStart, EndDate = calendarStart.AddMonths(12).AddDays(-1) };
            }
            // Reached only for an integer cast to PeriodType outside the six members.
            return null;
        }
    }
}
