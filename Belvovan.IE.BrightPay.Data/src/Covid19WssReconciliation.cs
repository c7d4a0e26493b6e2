/*
 * Lists closed Covid19Jobseeker payslips paid within an optional inclusive date range whose PSR
 * status is Accepted or CorrectionNotSent, and writes them as CSV. GetRecords yields one record
 * per payslip in period end-date order, taking the run reference and line item from the most
 * recently accepted PSR association. HasRecordsWithoutPsr uses the same payslip filter but matches
 * NotSent or Rejected statuses, which GetRecords leaves out. GetCsv writes an employer header
 * line, then a column header, then one row per record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    public class Covid19WssReconciliation
    {

        /// <summary>
        /// Runs lazily, so the context is queried only as the result is enumerated and must stay
        /// usable until then.
        /// </summary>
        public static IEnumerable<Covid19WssReconciliationRecord> GetRecords(Entities context, DateTime? fromDate, DateTime? toDate)
        {
            // All payments made on the designated criteria.
            foreach (var payslip in context.Payslips.Where(e => e.PrsiType == PrsiType.Covid19Jobseeker && !e.IsOpen && e.PayDate.HasValue && (!fromDate.HasValue || e.PayDate.Value >= fromDate) && (!toDate.HasValue || e.PayDate.Value <= toDate) && (e.PsrStatus == PsrStatus.Accepted || e.PsrStatus == PsrStatus.CorrectionNotSent)).OrderBy(e => e.Period.EndDate))
            {
                // Only associations that have a PSR and an acceptance date count; a payslip with
                // none of these produces no record.
                var association = payslip.PsrAssociations.Where(e => e.Psr != null && e.DateAccepted.HasValue).OrderByDescending(e => e.DateAccepted.Value).FirstOrDefault();
                if (association == null)
                    continue;

                yield return new Covid19WssReconciliationRecord
                {
                    Employee = payslip.Employee,
                    PayrollRunReference = association.Psr?.PayrollRunReference,
                    LineItemId = association.LineItemId,
                    PayDate = payslip.PayDate.Value,
                    SubsidyAmount = payslip.Covid19WssGetSubsidyAmount(),
                    Arnwp = context.Employer.Covid19WssGetEmployee(payslip.Employee.PpsNumber, payslip.Employee.EmploymentId)?.ARNWP
                };
            }
        }

        public static bool HasRecordsWithoutPsr(Entities context, DateTime? fromDate, DateTime? toDate)
        {
            return context.Payslips.Any(e => e.PrsiType == PrsiType.Covid19Jobseeker && !e.IsOpen && e.PayDate.HasValue && (!fromDate.HasValue || e.PayDate.Value >= fromDate) && (!toDate.HasValue || e.PayDate.Value <= toDate) && (e.PsrStatus == PsrStatus.NotSent || e.PsrStatus == PsrStatus.Rejected));
        }

        public static string GetCsv(Entities context, IEnumerable<Covid19WssReconciliationRecord> records)
        {
            var sb = new StringBuilder();
            sb.AppendLine("employerName,employerRegistrationNumber,taxYear,softwareUsed,softwareVersion");
            sb.AppendLine(string.Format("{0},{1},{2},BrightPay,{3}", CsvUtilities.Escape(context.Employer.Name, false), CsvUtilities.Escape(context.Employer.EmployerRegistrationNumber, false), "2020", Assembly.GetExecutingAssembly().GetName().Version.ToString(3)));
            sb.AppendLine("payrollRunReference,lineItemID,employerReference,employeePPSN,employmentID,payDate,subsidyPaid,arnwp");

            // Pay dates are written as dd/MM/yyyy and amounts with two decimals, so 1234.5 becomes
            // "1234.50". A null Arnwp leaves the last field empty. Of the row's fields, only the
            // employee reference is escaped.
            foreach (var record in records)
                sb.AppendLine(string.Format("{0},{1},{2},{3},{4},{5:dd/MM/yyyy},{6:F02},{7}", record.PayrollRunReference, record.LineItemId, CsvUtilities.Escape(record.Employee.Reference, false), record.Employee.PpsNumber, record.Employee.EmploymentId, record.PayDate, record.SubsidyAmount, record.Arnwp?.ToString("F02")));

            return sb.ToString();
        }

    }
}
