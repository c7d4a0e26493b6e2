/*
 * Describes one pay period of a tax year, with its type, number and inclusive start and end dates,
 * and finds the period that contains a given date.
 */
namespace Belvovan.UK.Payroll._2015 {
  using System;

  public class TaxPeriod {

    public PeriodType PeriodType { get; set; }

    public int Number { get; set; }

    public DateTime StartDate { get; set; }

    public DateTime EndDate { get; set; }

    /// <summary>
    /// Drops the time of day and moves to the yearly anniversary of StartOfPayrollCalendar on or
    /// before the date. It then steps forward one period at a time, counting from 1, while the next
    /// period still starts on or before the date. EndDate is the day before the next period would
    /// start. Returns null for any period type not handled below.
    /// </summary>
    public static TaxPeriod FromDate(PeriodType periodType, DateTime date) {
      date = new DateTime(date.Year, date.Month, date.Day);
      var number = 1;
      var startDate = Constants.StartOfPayrollCalendar;
      // The two loops align to the tax year from either side, so dates before the calendar start
      // and dates years after it are both handled.
      while (startDate > date) {
        startDate = startDate.AddYears(-1);
      }
      while (startDate.AddYears(1) <= date) {
        startDate = startDate.AddYears(1);
      }
      // Weekly periods are not capped at 52: the 365th day of the year, start plus 364 days, lands
      // in week 53, and fortnightly pay on that day lands in period 27.
      if (periodType == PeriodType.Week) {
        while (startDate.AddDays(1 * 7) <= date) {
          number++;
          startDate = startDate.AddDays(1 * 7);
        }
        return new TaxPeriod { PeriodType = periodType, Number = number, StartDate = startDate, EndDate = startDate.AddDays(7 - 1) };
      }
      if (periodType == PeriodType.Fortnight) {
        while (startDate.AddDays(2 * 7) <= date) {
          number++;
          startDate = startDate.AddDays(2 * 7);
        }
        return new TaxPeriod { PeriodType = periodType, Number = number, StartDate = startDate, EndDate = startDate.AddDays(2 * 7 - 1) };
      }
      if (periodType == PeriodType.FourWeek) {
        while (startDate.AddDays(4 * 7) <= date) {
          number++;
          startDate = startDate.AddDays(4 * 7);
        }
        return new TaxPeriod { PeriodType = periodType, Number = number, StartDate = startDate, EndDate = startDate.AddDays(4 * 7 - 1) };
      }
      // EndDate is one day before the next month's start, e.g. a period starting on day 6 of a
      // month ends on day 5 of the next.
      if (periodType == PeriodType.Month) {
        while (startDate.AddMonths(1) <= date) {
          number++;
          startDate = startDate.AddMonths(1);
        }
        return new TaxPeriod { PeriodType = periodType, Number = number, StartDate = startDate, EndDate = startDate.AddMonths(1).AddDays(-1) };
      }
      if (periodType == PeriodType.Quarter) {
        while (startDate.AddMonths(1 * 3) <= date) {
          number++;
          startDate = startDate.AddMonths(1 * 3);
        }
        return new TaxPeriod { PeriodType = periodType, Number = number, StartDate = startDate, EndDate = startDate.AddMonths(3).AddDays(-1) };
      }
      if (periodType == PeriodType.TwelveMonth) {
        while (startDate.AddMonths(12) <= date) {
          number++;
          startDate = startDate.AddMonths(12);
        }
        return new TaxPeriod { PeriodType = periodType, Number = number, StartDate = startDate, EndDate = startDate.AddMonths(12).AddDays(-1) };
      }
      return null;
    }

  }

}
