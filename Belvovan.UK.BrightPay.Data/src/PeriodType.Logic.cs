using System;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class PeriodType
    {
        public PeriodTypeBasis Basis
        {
            get { return (PeriodTypeBasis)PeriodTypeBasisId; }
            set { PeriodTypeBasisId = (long)value; }
        }

        /// <summary>
        /// How many periods the year holds: 52 weeks or 12 months divided by the length.
        /// </summary>
        public int NumberInYear => (Basis == PeriodTypeBasis.Weekly ? 52 : 12) / Math.Max(1, Length);

        /// <summary>
        /// The calculators' pay frequency of the same basis and length.
        /// </summary>
        public Belvovan.UK.Workings.PeriodType ToWorkingsPeriodType()
        {
            if (Basis == PeriodTypeBasis.Weekly)
            {
                return Length == 4 ? Belvovan.UK.Workings.PeriodType.FourWeek : Length == 2 ? Belvovan.UK.Workings.PeriodType.Fortnight : Belvovan.UK.Workings.PeriodType.Week;
            }

            return Length == 12 ? Belvovan.UK.Workings.PeriodType.TwelveMonth : Length == 3 ? Belvovan.UK.Workings.PeriodType.Quarter : Belvovan.UK.Workings.PeriodType.Month;
        }

        /// <summary>
        /// Where the calculators' tables are read with a pay frequency of the file.
        /// </summary>
        public static implicit operator Belvovan.UK.Workings.PeriodType(PeriodType periodType)
        {
            return periodType.ToWorkingsPeriodType();
        }

        /// <summary>
        /// The period of this pay frequency that holds the date, if any.
        /// </summary>
        public Period GetPeriodOfDate(DateTime date)
        {
            return Periods.FirstOrDefault(e => e.StartDate <= date && e.EndDate >= date);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public partial class Period
    {
        public bool IsFirst => Number == 1;
    }
}
