using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.Support
{
    public class PayrollUI
    {
        /// <summary>
        /// Refills the four lists with "name: amount" lines for the payslip: the period's figures,
        /// and the year-to-date pay and tax of this employment, of previous employments (P45) and
        /// of both together. Shared by the Windows and Mac screens, so the lines are plain text.
        /// </summary>
        public static void UpdatePayslipCalculationTotals(Payslip payslip, ObservableCollection<object> totals, ObservableCollection<object> thisEmploymentCumulativeTotals, ObservableCollection<object> previousEmploymentCumulativeTotals, ObservableCollection<object> combinedCumulativeTotals)
        {
            totals.Clear();
            totals.Add(Line("Gross pay", payslip.GrossPay));
            totals.Add(Line("Taxable pay", payslip.TaxablePay));
            totals.Add(Line("Tax", payslip.Tax));
            totals.Add(Line("Employee NI", payslip.EmployeeNIContribution));
            totals.Add(Line("Student loan", payslip.StudentLoanDeduction));
            totals.Add(Line("Postgraduate loan", payslip.PostgraduateLoanDeduction));
            totals.Add(Line("Net pay", payslip.NetPay));
            totals.Add(Line("Employer NI", payslip.EmployerNIContribution));

            // The cumulative taxable pay and tax include the previous employments' figures; the
            // tax to date adds this period's tax to the tax paid before it.
            var combinedPay = payslip.CumulativeTaxablePay;
            var combinedTax = payslip.CumulativeTax + payslip.Tax;

            previousEmploymentCumulativeTotals.Clear();
            previousEmploymentCumulativeTotals.Add(Line("Taxable pay", payslip.PreviousEmploymentCumulativePay));
            previousEmploymentCumulativeTotals.Add(Line("Tax", payslip.PreviousEmploymentCumulativeTax));

            thisEmploymentCumulativeTotals.Clear();
            thisEmploymentCumulativeTotals.Add(Line("Taxable pay", combinedPay - payslip.PreviousEmploymentCumulativePay));
            thisEmploymentCumulativeTotals.Add(Line("Tax", combinedTax - payslip.PreviousEmploymentCumulativeTax));

            combinedCumulativeTotals.Clear();
            combinedCumulativeTotals.Add(Line("Taxable pay", combinedPay));
            combinedCumulativeTotals.Add(Line("Tax", combinedTax));
        }

        /// <summary>
        /// Refills the two lists for a subcontractor payslip: its own figures, and the sums over the
        /// subcontractor's payslips of the same tax period type up to and including this one.
        /// </summary>
        public static void UpdatePayslipCalculationTotals(SubcontractorPayslip payslip, ObservableCollection<object> totals, ObservableCollection<object> cumulativeTotals)
        {
            totals.Clear();
            totals.Add(Line("Gross pay", payslip.GrossPay));
            totals.Add(Line("Cost of materials", payslip.CostOfMaterials));
            totals.Add(Line("VAT", payslip.Vat));
            totals.Add(Line("CIS deduction", payslip.CisDeduction));
            totals.Add(Line("Net pay", payslip.NetPay));

            var toDate = payslip.Subcontractor.Payslips
                .Where(e => e.TaxPeriodTypeId == payslip.TaxPeriodTypeId && e.TaxPeriodNumber < payslip.TaxPeriodNumber)
                .Concat(new[] { payslip })
                .ToList();

            cumulativeTotals.Clear();
            cumulativeTotals.Add(Line("Gross pay", toDate.Sum(e => e.GrossPay)));
            cumulativeTotals.Add(Line("Cost of materials", toDate.Sum(e => e.CostOfMaterials)));
            cumulativeTotals.Add(Line("CIS deduction", toDate.Sum(e => e.CisDeduction)));
            cumulativeTotals.Add(Line("Net pay", toDate.Sum(e => e.NetPay)));
        }

        /// <summary>
        /// The standard rate and its usual multiples, in the order SubcontractorPayslipControl
        /// updates them when the payslip's standard rate changes.
        /// </summary>
        private static readonly (string Description, decimal Multiplier)[] StandardRateMultiples =
        {
            ("Standard rate", 1M), ("Time and a half", 1.5M), ("Time and a third", 1.333333M), ("Time and a quarter", 1.25M),
            ("Double time", 2M), ("Triple time", 3M), ("Quadruple time", 4M)
        };

        /// <summary>
        /// The payslip's standard hourly rate and its multiples, made for the rate popup only (not
        /// in the file): a payment at one of them takes it as its custom rate.
        /// </summary>
        public static IEnumerable<HourlyRate> StandardHourlyRates(decimal standardRate)
        {
            return StandardRateMultiples.Select(e => new HourlyRate { Description = e.Description, Rate = standardRate * e.Multiplier, IsOvertime = e.Multiplier > 1M }).ToList();
        }

        /// <summary>
        /// The subcontractor's own hourly rates, and the employer's (those of no employee or
        /// subcontractor) available to subcontractors.
        /// </summary>
        public static IEnumerable<HourlyRate> AdditionalHourlyRates(Subcontractor subcontractor, Entities entities)
        {
            long id = subcontractor.Id;
            return entities.HourlyRates.Where(e => e.SubcontractorId == id || (e.EmployeeId == null && e.SubcontractorId == null && e.IsAvailableToSubcontractors)).ToList();
        }

        /// <summary>
        /// As StandardHourlyRates, for daily rates.
        /// </summary>
        public static IEnumerable<DailyRate> StandardDailyRates(decimal standardRate)
        {
            return StandardRateMultiples.Select(e => new DailyRate { Description = e.Description, Rate = standardRate * e.Multiplier, IsOvertime = e.Multiplier > 1M }).ToList();
        }

        public static IEnumerable<DailyRate> AdditionalDailyRates(Subcontractor subcontractor, Entities entities)
        {
            long id = subcontractor.Id;
            return entities.DailyRates.Where(e => e.SubcontractorId == id || (e.EmployeeId == null && e.SubcontractorId == null && e.IsAvailableToSubcontractors)).ToList();
        }

        /// <summary>
        /// The months a monthly pay frequency's first period can end in: the month before the tax
        /// year and each month of it.
        /// </summary>
        public static List<System.DateTime> GetMonthOptions()
        {
            System.DateTime first = Belvovan.UK.Workings.Constants.StartOfPayrollCalendar;
            return Enumerable.Range(-1, 13).Select(e => Belvovan.Utilities.DateTimeUtilities.Utc(first.Year, first.Month, 1).AddMonths(e)).ToList();
        }

        private static string Line(string name, decimal amount)
        {
            return string.Format("{0}: {1:N2}", name, amount);
        }
    }
}
