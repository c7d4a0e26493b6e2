using System.Linq;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.Support
{
    public class PayslipPaymentUI
    {
        /// <summary>
        /// Pays an hourly payment at the rate chosen: a rate of the file is linked (and its deduction
        /// settings taken); a rate not in the file, such as a one-off one, becomes the payment's
        /// custom rate.
        /// The amount is then worked out once.
        /// </summary>
        public static void UpdateHourlyPayment(HourlyPayment payment, IRate rate)
        {
            payment.DisableCalculation = true;
            payment.IsUsingStandardRate = false;
            payment.Multiplier = 1m;
            if (rate is HourlyRate hourlyRate && hourlyRate.EntityState != System.Data.Entity.EntityState.Detached)
            {
                payment.HourlyRate = hourlyRate;
                payment.UseRateSettings(hourlyRate);
                payment.CustomRate = null;
                payment.CustomDescription = null;
                payment.CustomIsOvertime = null;
            }
            else
            {
                payment.HourlyRate = null;
                payment.CustomRate = rate.Rate;
                payment.CustomDescription = rate.Description;
                payment.CustomIsOvertime = rate.IsOvertime;
            }

            payment.DisableCalculation = false;
            payment.Calculate();
        }

        /// <summary>
        /// As UpdateHourlyPayment, for a daily payment.
        /// </summary>
        public static void UpdateDailyPayment(DailyPayment payment, IRate rate)
        {
            payment.DisableCalculation = true;
            payment.IsUsingStandardRate = false;
            payment.Multiplier = 1m;
            if (rate is DailyRate dailyRate && dailyRate.EntityState != System.Data.Entity.EntityState.Detached)
            {
                payment.DailyRate = dailyRate;
                payment.UseRateSettings(dailyRate);
                payment.CustomRate = null;
                payment.CustomDescription = null;
                payment.CustomIsOvertime = null;
            }
            else
            {
                payment.DailyRate = null;
                payment.CustomRate = rate.Rate;
                payment.CustomDescription = rate.Description;
                payment.CustomIsOvertime = rate.IsOvertime;
            }

            payment.DisableCalculation = false;
            payment.Calculate();
        }

        /// <summary>
        /// A pay rise part way through the period: the payment pays thisPeriodAmount in its own period
        /// and newPeriodPayAmount in the employee's later open payslips (the payment in the same place
        /// on each). False when the payment is not on an open payslip.
        /// </summary>
        public static bool DoMidPeriodPayRaise(PeriodPayment payment, decimal thisPeriodAmount, decimal newPeriodPayAmount)
        {
            Payslip payslip = payment.Payslip;
            if (payslip == null || !payslip.IsOpen)
            {
                return false;
            }

            payment.Amount = thisPeriodAmount;
            foreach (Payslip later in payslip.Employee.Payslips.Where(e => e.IsOpen && e.Period.EndDate > payslip.Period.EndDate).ToList())
            {
                PeriodPayment laterPayment = later.PeriodPayments.FirstOrDefault(e => e.Order == payment.Order);
                if (laterPayment != null)
                {
                    laterPayment.Amount = newPeriodPayAmount;
                }
            }

            return true;
        }
    }
}
