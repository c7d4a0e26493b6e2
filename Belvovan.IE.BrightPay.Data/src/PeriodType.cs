using System;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class PeriodType
    {
        /// <summary>
        /// The number of periods of this type in a year: 52 weeks or 12 months divided by the length.
        /// </summary>
        public int NumberInYear => PeriodTypeBasis.GetNumberInYear() / Math.Max(1, Length);

        /// <summary>
        /// Every period type runs on the payroll calendar that starts the payroll year.
        /// </summary>
        public DateTime StartOfCalendar => Constants.StartOfPayrollCalendar;
    }

    public static class PeriodTypeBasisExtensions
    {
        /// <summary>
        /// The number of basis units in a year: 52 weeks or 12 months.
        /// </summary>
        public static int GetNumberInYear(this PeriodTypeBasis basis)
        {
            return basis == PeriodTypeBasis.Monthly ? 12 : 52;
        }
    }
}
