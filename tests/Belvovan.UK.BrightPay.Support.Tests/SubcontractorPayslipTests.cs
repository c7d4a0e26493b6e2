using System.Collections.ObjectModel;
using System.Globalization;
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
            foreach (var p in payslips)
                subcontractor.Payslips.Add(new SubcontractorPayslip { TaxPeriodTypeId = TaxPeriodTypeId.Month, TaxPeriodNumber = p.number, IsOpen = p.isOpen, GrossPay = p.gross, CisDeduction = p.cis, NetPay = p.gross - p.cis });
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
