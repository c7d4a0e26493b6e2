namespace Belvovan.UK.Payroll._2016
{
    using System;

    /// <summary>
    /// Represents a tax period.
    /// </summary>
    public class TaxPeriod
    {
        /// <summary>
        /// Gets or sets the <see cref="PeriodType" />.
        /// </summary>
        public PeriodType PeriodType { get; set; }

        /// <summary>
        /// Gets or sets the period number.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Returns a <see cref="TaxPeriod" /> for the given date.
        /// </summary>
        /// <param name="periodType">The <see cref="PeriodType" /> of the date.</param>
        /// <param name="date">The date.</param>
        /// <returns>A <see cref="TaxPeriod" /> for the date.</returns>
        public static TaxPeriod FromDate(PeriodType periodType, DateTime date)
        {
            // run up the number of periods to the date
            int number = 1;

            // seek the correct start date
            DateTime startDate = Constants.StartOfPayrollCalendar;
            // Step back a year at a time until the start is on or before the date, so dates before
            // the calendar start still resolve to their own tax year.
            while (startDate > date)
            {
                startDate = startDate.AddYears(-1);
            }

            // Step forward until the next anniversary is past the date, leaving startDate at the
            // start of the tax year that contains the date.
            while (startDate.AddYears(1) <= date)
            {
                startDate = startDate.AddYears(1);
            }

            if (periodType == PeriodType.Week)
            {
                // Count whole weeks from the year start; a date on day 8 gives period 2 starting
                // on day 8.
                while (startDate.AddDays(7) <= date)
                {
                    startDate = startDate.AddDays(7);
                    number++;
                }

                // EndDate is the sixth day after the start, so the period spans seven inclusive
                // days.
                return new TaxPeriod() { PeriodType = periodType, Number = number, StartDate = startDate, EndDate = startDate.AddDays(6) };
            }
            else if (periodType == PeriodType.Fortnight)
            {
                while (startDate.AddDays(14) <= date)
                {
                    startDate = startDate.AddDays(14);
                    number++;
                }

                return new TaxPeriod() { PeriodType = periodType, Number = number, StartDate = startDate, EndDate = startDate.AddDays(13) };
            }
            else if (periodType == PeriodType.FourWeek)
            {
                while (startDate.AddDays(28) <= date)
                {
                    startDate = startDate.AddDays(28);
                    number++;
                }

                return new TaxPeriod() { PeriodType = periodType, Number = number, StartDate = startDate, EndDate = startDate.AddDays(27) };
            }
            else if (periodType == PeriodType.Month)
            {
                // Months are added to the running date one at a time, so a start on the 31st
                // clamps at a short month and later periods keep the earlier day.
                while (startDate.AddMonths(1) <= date)
                {
                    startDate = startDate.AddMonths(1);
                    number++;
                }

                // The end is the day before the next monthly start; a period starting 6 April ends
                // 5 May.
                return new TaxPeriod() { PeriodType = periodType, Number = number, StartDate = startDate, EndDate = startDate.AddMonths(1).AddDays(-1) };
            }
            else if (periodType == PeriodType.Quarter)
            {
                while (startDate.AddMonths(3) <= date)
                {
                    startDate = startDate.AddMonths(3);
                    number++;
                }

                return new TaxPeriod() { PeriodType = periodType, Number = number, StartDate = startDate, EndDate = startDate.AddMonths(3).AddDays(-1) };
            }
            else if (periodType == PeriodType.TwelveMonth)
            {
                while (startDate.AddMonths(12) <= date)
                {
                    startDate = startDate.AddMonths(12);
                    number++;
                }

                return new TaxPeriod() { PeriodType = periodType, Number = number, StartDate = startDate, EndDate = startDate.AddMonths(12).AddDays(-1) };
            }
            else
            {
                // Any period type not handled above yields null rather than a period, so callers
                // must check for it.
                return null;
            }
        }
    }
}
