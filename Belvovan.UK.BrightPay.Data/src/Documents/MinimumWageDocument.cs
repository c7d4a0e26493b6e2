/*
 * Builds a printable minimum wage report for one pay period. It shows a title with the employer
 * name, a heading for the period end date, and a table with one row per record that the period's
 * minimum wage report returns for the given payslips. Each row shows age, category, required and
 * effective hourly rates, taxable earnings, hours worked and a result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;

namespace Belvovan.UK.BrightPay.Data.Documents
{
    public class MinimumWageDocument : FlowDocument
    {
        public MinimumWageDocument(Period period, IEnumerable<Payslip> payslips)
        {
            var records = period.GetMinimumWageReport(payslips);

            // Age and both rates go through IfNull, with a dash as the fallback text. IsPass has
            // three states: true shows a green PASS, false a red FAIL, and null a plain dash.
            // Hours use "#0.####", so 7.5 prints as 7.5 and 40 as 40.
            AddRange(new Block[] {
                DocumentUtilities.GetTitleParagraph(period.Context.Employer.Name, "Minimum Wage Report"), 
                new Paragraph($"{period.Type.Name} Ending {period.EndDate:d MMMM yyyy}").WithClass("h2"),
                new Table(
                        new[] { new TableColumn(2.5), new TableColumn(0.8, "Center"), new TableColumn(3d, "Center"), new TableColumn(1.5, "Right"), new TableColumn(1.2, "Right"), new TableColumn(1.2, "Right"), new TableColumn(1.5, "Right"), new TableColumn(1.0, "Center") },
                        new TableRow("Employee", "Age", "Minimum Wage Category", "Minimum Required Hourly Rate", "Taxable Earnings", "Hours Worked", "Effective Hourly Rate", "Result") { CellClassName = "th" },
                        records.Select(e => new TableRow(
                            e.Employee.FullName,
                            e.Age.IfNull("–"),
                            e.MinimumWageCategory,
                            e.MinimumRequiredHourlyRate.IfNull(f => "£" + ((decimal)f).ToString("N02"), "–"),
                            "£" + e.Earnings.ToString("N02"),
                            e.HoursWorked.ToString("#0.####"),
                            e.HourlyRate.IfNull(f => "£" + ((decimal)f).ToString("N02"), "–"), 
                            e.IsPass != true ? e.IsPass == false ? new Inline("FAIL").WithStyles("color:#ce1f0d;font-weight:bold;") : new Inline("–") : new Inline("PASS").WithStyles("color:#008206;font-weight:bold;"))))
            });

            this.WithDefaultTableClasses().SetClasses(
                new Class<Paragraph>(
                    name: "h2",
                    declarations: "font-size:20;font-weight:normal;keep-with-next:true"
                )
            );
        }
    }
}
