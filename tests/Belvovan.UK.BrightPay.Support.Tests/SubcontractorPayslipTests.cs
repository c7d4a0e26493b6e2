using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Xunit;

namespace Belvovan.UK.BrightPay.Support.Tests
{
    public class SubcontractorPayslipTests
    {
        public SubcontractorPayslipTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
        }

        private static Subcontractor SubcontractorWithMonthlyPayslips(params (int number, bool isOpen, decimal gross, decimal cis)[] payslips)
        {
            var subcontractor = new Subcontractor { TaxPeriodTypeId = TaxPeriodTypeId.Month };
            foreach (var payslip in payslips)
                subcontractor.Payslips.Add(new SubcontractorPayslip { TaxPeriodTypeId = TaxPeriodTypeId.Month, TaxPeriodNumber = payslip.number, IsOpen = payslip.isOpen, GrossPay = payslip.gross, CisDeduction = payslip.cis, NetPay = payslip.gross - payslip.cis });
            return subcontractor;
        }

        [Fact]
        public void CumulativeTotalsRunToThePayslipShown()
        {
            var subcontractor = SubcontractorWithMonthlyPayslips((1, false, 1000m, 200m), (2, false, 500m, 100m), (3, true, 700m, 140m));
            var totals = new ObservableCollection<object>();
            var cumulativeTotals = new ObservableCollection<object>();

            foreach (var payslip in subcontractor.Payslips)
                if (payslip.TaxPeriodNumber == 2)
                    PayrollUI.UpdatePayslipCalculationTotals(payslip, totals, cumulativeTotals);

            Assert.Contains("Gross pay: 500.00", totals);
            Assert.Contains("CIS deduction: 100.00", totals);
            Assert.Contains("Gross pay: 1,500.00", cumulativeTotals);
            Assert.Contains("Net pay: 1,200.00", cumulativeTotals);
        }

        /// <summary>
        /// The hourly rate popup's standard rates are the statement's rate and its multiples: one
        /// chosen becomes the payment's custom rate, and the file's rates are not touched.
        /// </summary>
        [Fact]
        public void AnHourlyPaymentAtAStandardMultipleTakesItAsItsCustomRate()
        {
            var payslip = new SubcontractorPayslip { HourlyRate = 12m };
            var rates = PayrollUI.StandardHourlyRates(payslip.HourlyRate).ToList();
            Assert.Equal(new[] { 12m, 18m, 15.999996m, 15m, 24m, 36m, 48m }, rates.Select(e => e.Rate));

            var payment = new HourlyPayment(payslip) { Hours = 10m };
            PayslipPaymentUI.UpdateHourlyPayment(payment, rates[1]);

            Assert.Null(payment.HourlyRate);
            Assert.Equal(18m, payment.CustomRate);
            Assert.Equal("Time and a half", payment.CustomDescription);
            Assert.True(payment.CustomIsOvertime);
            Assert.Equal(180m, payment.Amount);
        }

        [Fact]
        public void RangeScheduleIsInvalidOnlyWhenAClosedPayslipFallsOutsideIt()
        {
            var subcontractor = SubcontractorWithMonthlyPayslips((1, false, 1m, 0m), (5, true, 1m, 0m));
            subcontractor.PaymentScheduleType = SubcontractorPaymentScheduleType.RangeOfTaxPeriods;
            subcontractor.FromTaxPeriodNumber = 1;
            subcontractor.ToTaxPeriodNumber = 4;

            // The open payslip in period 5 does not count.
            Assert.False(SubcontractorUI.SubcontractorRangeOfTaxPeriodsIsInvalid(subcontractor));

            subcontractor.FromTaxPeriodNumber = 2;
            Assert.True(SubcontractorUI.SubcontractorRangeOfTaxPeriodsIsInvalid(subcontractor));

            subcontractor.PaymentScheduleType = SubcontractorPaymentScheduleType.AllTaxPeriods;
            Assert.False(SubcontractorUI.SubcontractorRangeOfTaxPeriodsIsInvalid(subcontractor));
        }
    }
}
