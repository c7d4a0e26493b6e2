/*
 * Builds EWSS claim rows from closed EWSS payslips and renders them as CSV text. GetRecords
 * filters payslips by pay date and PSR status and takes each payslip's most recently accepted PSR
 * association. It then yields one record for each payslip whose EwssGetAmounts result is non-null,
 * summing pay and PRSI over that payslip and its prepaid payslips. GetCsv writes a header line and
 * one formatted line per record. GetRecords is an iterator, so the query runs only when its result
 * is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Belvovan.IE.Workings.Constants;

namespace Belvovan.IE.BrightPay.Data
{
    public class EwssClaimRecord
    {
        public Employee Employee { get; set; }

        public DateTime PayDate { get; set; }

        public string PayrollRunReference { get; set; }

        public string LineItemId { get; set; }

        public decimal GrossPay { get; set; }

        public int InsurableWeeks { get; set; }

        public decimal EmployerPrsiablePay { get; set; }

        public decimal EmployerPrsi { get; set; }

        public string EmployerPrsiSubclassName { get; set; }

        public decimal SubsidyAmount { get; set; }

        public decimal PrsiCredit { get; set; }
    }

    public class EwssClaim
    {
        public static IEnumerable<EwssClaimRecord> GetRecords(Entities context, DateTime? fromDate, DateTime? toDate, bool isNonPsrPayslipsIncluded)
        {
            // Null bounds default to the scheme's start and supported end dates, and both bounds
            // are inclusive.
            if (fromDate == null) fromDate = EmploymentWageSubsidyScheme.StartDate;
            if (toDate == null) toDate = EmploymentWageSubsidyScheme.SupportedEndDate;

            // When non-PSR payslips are excluded, only Accepted or CorrectionNotSent payslips
            // pass. Results are ordered by period end date, not by pay date.
            foreach (var payslip in context.Payslips
                .Where(e => e.IsEwss && !e.IsOpen && e.PayDate.HasValue && e.PayDate >= fromDate && e.PayDate <= toDate && (isNonPsrPayslipsIncluded || (e.PsrStatus == PsrStatus.Accepted || e.PsrStatus == PsrStatus.CorrectionNotSent)))
                .OrderBy(e => e.Period.EndDate))
            {
                // Only associations with a PSR and an acceptance date count, and the latest
                // acceptance wins.
                var psr = payslip.PsrAssociations.Where(e => e.Psr != null && e.DateAccepted != null).OrderByDescending(e => e.DateAccepted).FirstOrDefault();

                // Without a qualifying PSR, the payslip is kept only when non-PSR payslips are
                // included, and its run reference and line item ID stay null.
                if (isNonPsrPayslipsIncluded || psr != null)
                {
                    var amounts = payslip.EwssGetAmounts();

                    if (amounts != null)
                    {
                        // Gross pay, PRSI-able pay and employer PRSI combine this payslip with its
                        // prepaid ones. Weeks, subclass and subsidy come from this payslip alone.
                        var payslips = new [] { payslip }.Concat(payslip.GetPrePaidPayslips());

                        yield return new EwssClaimRecord
                        {
                            Employee = payslip.Employee,
                            PayDate = payslip.PayDate.Value,
                            PayrollRunReference = psr?.Psr?.PayrollRunReference,
                            LineItemId = psr?.LineItemId,
                            GrossPay = payslips.Sum(e => e.GrossPayForPsr),
                            InsurableWeeks = amounts.InsurableWeeks,
                            EmployerPrsiablePay = payslips.Sum(e => e.EmployerPrsiablePay),
                            EmployerPrsi = payslips.Sum(e => e.EmployerPrsi),
                            EmployerPrsiSubclassName = payslip.EmployerPrsiSubclassName,
                            SubsidyAmount = amounts.TotalSubsidy,
                            PrsiCredit = amounts.PrsiCredit
                        };
                    }
                }
            }
        }

        public static string GetCsv(Entities context, IEnumerable<EwssClaimRecord> records)
        {
            var sb = new StringBuilder();

            sb.AppendLine("Employee,PPSN,Emp. ID,Pay Date, Pay Run Ref.,Line Item ID,Gross Pay,Ins. Weeks,PRSI-able Pay,ER PRSI,PRSI Class,EWSS Subsidy,PRSI Credit");

            foreach (var record in records)
            {
                // Pay dates print as day/month/year and money to two decimals. Each record's
                // Employee must be non-null here.
                sb.AppendLine(string.Format("{0},{1},{2},{3:dd/MM/yyyy},{4},{5},{6:F02},{7},{8:F02},{9:F02},{10},{11:F02},{12:F02}",
                    record.Employee.FullName, record.Employee.PpsNumber, record.Employee.EmploymentId,
                    record.PayDate, record.PayrollRunReference, record.LineItemId, record.GrossPay, record.InsurableWeeks,
                    record.EmployerPrsiablePay, record.EmployerPrsi, record.EmployerPrsiSubclassName, record.SubsidyAmount,
                    record.PrsiCredit));
            }

            return sb.ToString();
        }
    }
}
