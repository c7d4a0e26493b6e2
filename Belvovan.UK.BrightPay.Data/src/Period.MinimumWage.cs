using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Period : IEntityWithContext
    {
        public Entities Context { get; set; }

        /// <summary>
        /// Checks each payslip's pay against the minimum wage the employee is due: the taxable
        /// earnings of the period over the hours of its hourly payments, against the hourly rate of
        /// the payslip's minimum wage category. Without hours, or with no rate due, there is no
        /// result.
        /// </summary>
        public IEnumerable<MinimumWageReportRecord> GetMinimumWageReport(IEnumerable<Payslip> payslips)
        {
            return payslips.Select(e =>
            {
                decimal hoursWorked = e.HourlyPayments.Sum(f => f.Hours);
                decimal? requiredRate = Constants.MinimumWage.HourlyRates[e.MinimumWageCategory];
                decimal? hourlyRate = hoursWorked > 0m ? (e.TaxablePay / hoursWorked).RoundToNearestPenny() : (decimal?)null;
                return new MinimumWageReportRecord
                {
                    Employee = e.Employee,
                    Age = e.Employee.GetAge(EndDate),
                    MinimumWageCategory = e.MinimumWageCategory.GetDescription(),
                    MinimumRequiredHourlyRate = requiredRate,
                    Earnings = e.TaxablePay,
                    HoursWorked = hoursWorked,
                    HourlyRate = hourlyRate,
                    IsPass = hourlyRate.HasValue && requiredRate.HasValue ? hourlyRate.Value >= requiredRate.Value : (bool?)null
                };
            }).ToList();
        }
    }

    /// <summary>
    /// One employee's line of the minimum wage report of a period.
    /// </summary>
    public class MinimumWageReportRecord
    {
        public Employee Employee { get; set; }
        public int? Age { get; set; }
        public string MinimumWageCategory { get; set; }
        public decimal? MinimumRequiredHourlyRate { get; set; }
        public decimal Earnings { get; set; }
        public decimal HoursWorked { get; set; }
        public decimal? HourlyRate { get; set; }
        public bool? IsPass { get; set; }
    }
}
