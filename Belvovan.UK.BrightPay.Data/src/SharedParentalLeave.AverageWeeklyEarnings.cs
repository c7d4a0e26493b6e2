using System;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The average weekly earnings of a shared parental leave, worked out as for the other
    /// parenting leaves (the calendar's leave controls ask each leave to calculate its own): the
    /// earnings of the closed and past payslips paid in the eight weeks up to the last pay date on
    /// or before the end of the qualifying week.
    /// </summary>
    public partial class SharedParentalLeave
    {
        /// <summary>
        /// The qualifying week is the 15th week before the expected week of childbirth (the week
        /// starting on the Sunday on or before the expected birth date).
        /// </summary>
        public void CalculateAverageWeeklyEarnings()
        {
            ExpectedWeekOfChildbirth = ExpectedBirthDate.AddDays(-(int)ExpectedBirthDate.DayOfWeek);
            AverageWeeklyEarnings = GetAverageWeeklyEarnings(Employee, ExpectedWeekOfChildbirth.AddDays(-105));
        }

        internal static decimal GetAverageWeeklyEarnings(Employee employee, DateTime qualifyingWeek)
        {
            DateTime endDate = qualifyingWeek.AddDays(6);
            DateTime? lastPayDate = employee.Payslips.Where(e => !e.IsOpen && e.PayDate <= endDate).Max(e => e.PayDate)
                ?? employee.PastPayslips.Where(e => e.PayDate <= endDate).Select(e => (DateTime?)e.PayDate).Max();
            endDate = lastPayDate ?? endDate;
            DateTime startDate = endDate.AddDays(-56);

            var payslips = employee.Payslips.Where(e => !e.IsOpen && e.PayDate > startDate && e.PayDate <= endDate).ToList();
            decimal earnings = payslips.Sum(e => e.NicablePay) + employee.PastPayslips.Where(e => e.PayDate > startDate && e.PayDate <= endDate).Sum(e => e.NicablePay);
            if (earnings == 0)
                return 0;

            // Monthly pay: two months' earnings make a year's twelfth, spread over 52 weeks.
            bool isMonthly = employee.PeriodType != null
                ? employee.PeriodType.PeriodTypeBasisId == (long)PeriodTypeBasis.Monthly
                : payslips.All(e => e.Period.Type.PeriodTypeBasisId == (long)PeriodTypeBasis.Monthly);
            return isMonthly ? earnings / 2 * (12m / 52m) : earnings / 8;
        }
    }

    public partial class SharedParentalLeaveForAdoption
    {
        /// <summary>
        /// The qualifying week is the matching week (the week starting on the Sunday on or before
        /// the date the adopter was matched with the child).
        /// </summary>
        public void CalculateAverageWeeklyEarnings()
        {
            MatchingWeek = MatchingDate.AddDays(-(int)MatchingDate.DayOfWeek);
            AverageWeeklyEarnings = SharedParentalLeave.GetAverageWeeklyEarnings(Employee, MatchingWeek);
        }
    }
}
