using System;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Xunit;

namespace Belvovan.UK.BrightPay.Support.Tests
{
    public class PayslipPaymentTests
    {
        private static Payslip MonthlyPayslip(Employee employee, int number, bool isOpen)
        {
            Period period = new Period { Number = number, StartDate = new DateTime(2025, 3 + number, 6), EndDate = new DateTime(2025, 4 + number, 5) };
            Payslip payslip = new Payslip { Period = period, IsOpen = isOpen, HourlyRate = 12m, DailyRate = 100m };
            employee.Payslips.Add(payslip);
            payslip.PeriodPayments.Add(new PeriodPayment { Order = 1, Amount = 2000m });
            return payslip;
        }

        /// <summary>
        /// A pay rise part way through May: May's period pay is the blend entered, June's the new
        /// rate; hours and days are paid at the payslip's standard rates, at a multiplier, or at a
        /// rate chosen for the payment alone.
        /// </summary>
        [Fact]
        public void MidPeriodPayRaiseAndHourlyAndDailyRates()
        {
            Employee employee = new Employee { Name = "Ann", Surname = "Walsh" };
            Payslip april = MonthlyPayslip(employee, 1, false);
            Payslip may = MonthlyPayslip(employee, 2, true);
            Payslip june = MonthlyPayslip(employee, 3, true);

            Assert.False(PayslipPaymentUI.DoMidPeriodPayRaise(april.PeriodPayments.Single(), 2100m, 2200m));
            Assert.True(PayslipPaymentUI.DoMidPeriodPayRaise(may.PeriodPayments.Single(), 2100m, 2200m));
            Assert.Equal(2000m, april.PeriodPayments.Single().Amount);
            Assert.Equal(2100m, may.PeriodPayments.Single().Amount);
            Assert.Equal(2200m, june.PeriodPayments.Single().Amount);

            HourlyPayment overtime = new HourlyPayment(may) { Hours = 10m, Multiplier = 1.5m };
            overtime.Calculate();
            Assert.Equal(180m, overtime.Amount);
            Assert.True(overtime.IsOvertime);

            PayslipPaymentUI.UpdateHourlyPayment(overtime, new HourlyRate { Rate = 20m, Description = "Site work", IsCustom = true });
            Assert.Equal(200m, overtime.Amount);
            Assert.Equal(20m, overtime.CustomRate);
            Assert.Equal("Site work", overtime.Description);
            Assert.False(overtime.IsUsingStandardRate);

            DailyPayment days = new DailyPayment(may) { Days = 3m };
            days.Calculate();
            Assert.Equal(300m, days.Amount);
            PayslipPaymentUI.UpdateDailyPayment(days, new DailyRate { Rate = 120m, Description = "Weekend", IsOvertime = true });
            Assert.Equal(360m, days.Amount);
            Assert.True(days.IsOvertime);
        }
    }
}
