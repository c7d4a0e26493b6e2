/*
 * Picks employees for the EWSS sweepback list and writes them as CSV. GetRecords checks each
 * locally loaded employee with a PPS number and drops those paid before March 2020 (when any
 * closed Covid19Standard payslip exists), those with a Covid19Standard payslip in the sweepback
 * window, those with no closed payslips in that window, and those whose EWSS subsidy totals zero
 * or less. Remaining employees yield their summed subsidy and PRSI credit. GetCsv writes one row
 * per record.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    public class EwssSweepback
    {

        public static IEnumerable<EwssSweepbackRecord> GetRecords(Entities context)
        {
            // Computed once outside the loop; when false, the February check below is skipped for
            // every employee.
            var hasCovid19StandardPayslip = context.Payslips.Any(e => !e.IsOpen && e.PrsiType == PrsiType.Covid19Standard);

            foreach (var employee in context.Local<Employee>().Where(e => e.HasPpsNumber && !string.IsNullOrEmpty(e.PpsNumber)))
            {
                // An earlier payslip only excludes the employee if its payments, liable additions,
                // notional pay and DSP top-ups add up to more than zero.
                var lastOfFebruary = DateTimeUtilities.Utc(2020, 2, 29);

                // Paid on or before the end of February
                if (hasCovid19StandardPayslip && context.Payslips.Any(e => e.EmployeeId == employee.Id && !e.IsOpen && e.PayDate.HasValue && e.PayDate.Value <= lastOfFebruary && e.SumOfPayments + e.SumOfLiableAdditions + e.NotionalPay + e.SumOfDspBenefitPaymentTopUps > 0))
                    continue;

                if (context.Payslips.Any(e => e.EmployeeId == employee.Id && e.PrsiType == PrsiType.Covid19Standard && !e.IsOpen && e.PayDate.HasValue && e.PayDate.Value >= Belvovan.IE.Workings.Constants.EmploymentWageSubsidyScheme.SweepbackStartDate && e.PayDate.Value <= Belvovan.IE.Workings.Constants.EmploymentWageSubsidyScheme.SweepbackEndDate))
                    continue;

                var payslips = context.Payslips.Where(e => e.EmployeeId == employee.Id && !e.IsOpen && e.PayDate.HasValue && e.PayDate.Value >= Belvovan.IE.Workings.Constants.EmploymentWageSubsidyScheme.SweepbackStartDate && e.PayDate.Value <= Belvovan.IE.Workings.Constants.EmploymentWageSubsidyScheme.SweepbackEndDate).ToList();
                if (!payslips.Any())
                    continue;

                // Null amounts are dropped, and the totals are summed across the window, so
                // subsidies of 100 and -100 give 0 and the employee is skipped.
                var subsidyAmounts = payslips.Select(e => e.EwssGetAmounts()).Where(e => e != null).ToList();
                if (subsidyAmounts.Sum(e => e.TotalSubsidy) <= 0)
                    continue;

                yield return new EwssSweepbackRecord
                {
                    Employee = employee,
                    SubsidyAmount = subsidyAmounts.Sum(e => e.TotalSubsidy),
                    PrsiCredit = subsidyAmounts.Sum(e => e.PrsiCredit)
                };
            }
        }

        public static string GetCsv(Entities context, IEnumerable<EwssSweepbackRecord> records)
        {
            var sb = new StringBuilder();
            sb.AppendLine("EMPLR_REG,PPSN,EMP_ID");
            foreach (var record in records)
                sb.AppendLine(string.Format("{0},{1},{2}", context.Employer.EmployerRegistrationNumber, record.Employee.PpsNumber, record.Employee.EmploymentId));
            return sb.ToString();
        }
    }
}
