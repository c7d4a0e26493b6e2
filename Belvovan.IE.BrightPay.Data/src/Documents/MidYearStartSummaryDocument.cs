/*
 * Builds a printable summary of the opening year-to-date figures recorded for an employer's
 * employees before any payroll runs. The constructor adds a title, a lead paragraph and four
 * headed tables: tax/USC/ASC/LPT, PRSI, pensions, and SSP with notional pay. Each table has a
 * header row, one row per employee and a total row that sums the same fields as the employee rows.
 * Amounts are formatted with "N02", which gives two decimals with group separators in the current
 * culture. The default table classes are applied only after all the content has been added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Table = Belvovan.Utilities.Documents.Table;
using static Belvovan.Utilities.DebugUtilities;

namespace Belvovan.IE.BrightPay.Data.Documents
{
    public class MidYearStartSummaryDocument : FlowDocument
    {
        /// <summary>
        /// The employees list is enumerated once by each Select and each Sum. If the list is empty,
        /// every table still gets its header row and a total row of "0.00" values.
        /// </summary>
        public MidYearStartSummaryDocument(Employer employer, List<Employee> employees)
        {
            // Items appear in the document in the order they are passed to AddRange.
            AddRange(
                DocumentUtilities.GetTitleParagraph(employer.Name, "Mid Year Start Summary", true),
                new Paragraph("The following starting cumulative amounts are recorded for each employee. They represent the 2026 'year to date' totals prior to any payroll being processed in BrightPay.").WithClass("lead"),
                new Paragraph("Tax, USC, ASC and LPT").WithClass("h2"),
                new Table(new TableColumn(0.20), new TableColumn(0.16), new TableColumn(0.1143, "Right"), new TableColumn(0.1143, "Right"), new TableColumn(0.1143, "Right"), new TableColumn(0.1143, "Right"), new TableColumn(0.1143, "Right"), new TableColumn(0.1143, "Right"), new TableColumn(0.1143, "Right")).WithRows(
                    new TableRow("Employee", "PPS Number", "Taxable pay to date", "Tax to date", "USC-able pay to date", "USC to date", "ASC-able pay to date", "ASC to date", "LPT to date") { CellClassName = "th" },
                    employees.Select(e => new TableRow(e.FullName, e.PpsNumber, e.StartingCumulativePayeablePay.ToString("N02"), e.StartingCumulativePaye.ToString("N02"), e.StartingCumulativeUscablePay.ToString("N02"), e.StartingCumulativeUsc.ToString("N02"), e.StartingCumulativeAscablePay.ToString("N02"), e.StartingCumulativeAsc.ToString("N02"), e.StartingCumulativeLpt.ToString("N02"))),
                    new TableRow("Total", null, employees.Sum(e => e.StartingCumulativePayeablePay).ToString("N02"), employees.Sum(e => e.StartingCumulativePaye).ToString("N02"), employees.Sum(e => e.StartingCumulativeUscablePay).ToString("N02"), employees.Sum(e => e.StartingCumulativeUsc).ToString("N02"), employees.Sum(e => e.StartingCumulativeAscablePay).ToString("N02"), employees.Sum(e => e.StartingCumulativeAsc).ToString("N02"), employees.Sum(e => e.StartingCumulativeLpt).ToString("N02")) { CellClassName = "tf" }),
                new Paragraph("PRSI").WithClass("h2"),
                new Table(new TableColumn(0.20), new TableColumn(0.16), new TableColumn(0.128, "Right"), new TableColumn(0.128, "Right"), new TableColumn(0.128, "Right"), new TableColumn(0.128, "Right"), new TableColumn(0.128, "Right")).WithRows(
                    new TableRow("Employee", "PPS Number", "Employee PRSI-able pay to date", "Employee PRSI to date", "Employer PRSI-able pay to date", "Employer PRSI to date", "PRSI Class(es)") { CellClassName = "th" },
                    employees.Select(e => new TableRow(e.FullName, e.PpsNumber, e.StartingCumulativeEmployeePrsiablePay.ToString("N02"), e.StartingCumulativeEmployeePrsi.ToString("N02"), e.StartingCumulativeEmployerPrsiablePay.ToString("N02"), e.StartingCumulativeEmployerPrsi.ToString("N02"), e.StartingCumulativePrsiClasses.ToList().Aggregate("", (current, p) => current + $"{p.PrisSubclass} ({p.NumberOfWeeks} week{(p.NumberOfWeeks == 1 ? "" : "s")}){Environment.NewLine}").Trim())),
                    new TableRow("Total", null, employees.Sum(e => e.StartingCumulativeEmployeePrsiablePay).ToString("N02"), employees.Sum(e => e.StartingCumulativeEmployeePrsi).ToString("N02"), employees.Sum(e => e.StartingCumulativeEmployerPrsiablePay).ToString("N02"), employees.Sum(e => e.StartingCumulativeEmployerPrsi).ToString("N02"), null) { CellClassName = "tf" }),
                new Paragraph("Pensions").WithClass("h2"),
                new Table(new TableColumn(0.20), new TableColumn(0.16), new TableColumn(0.16, "Right"), new TableColumn(0.16, "Right"), new TableColumn(0.16, "Right"), new TableColumn(0.16, "Right")).WithRows(
                    new TableRow("Employee", "PPS Number", "Pension-able pay to date", "Pension scheme type to date", "Employee pension to date", "Employer pension to date") { CellClassName = "th" },
                    employees.Select(e => new TableRow(e.FullName, e.PpsNumber, e.StartingCumulativePensionablePay.ToString("N02"), e.StartingCumulativePensionSchemeType.GetDescription(), e.StartingCumulativeEmployeePension.ToString("N02"), e.StartingCumulativeEmployerPension.ToString("N02"))),
                    new TableRow("Total", null, employees.Sum(e => e.StartingCumulativePensionablePay).ToString("N02"), null, employees.Sum(e => e.StartingCumulativeEmployeePension).ToString("N02"), employees.Sum(e => e.StartingCumulativeEmployerPension).ToString("N02")) { CellClassName = "tf" }),
                new Paragraph("Statutory Sick Pay and Notional Pay").WithClass("h2"),
                new Table(new TableColumn(0.20), new TableColumn(0.16), new TableColumn(0.128, "Right"), new TableColumn(0.128, "Right"), new TableColumn(0.128, "Right"), new TableColumn(0.128, "Right"), new TableColumn(0.128, "Right")).WithRows(
                    new TableRow("Employee", "PPS Number", "SSP days to date", "SSP to date", "Notional pay to date", "Medical insurance to date", "Share based renumeration to date") { CellClassName = "th" },
                    employees.Select(e => new TableRow(e.FullName, e.PpsNumber, e.StartingCumulativeSspAllowedDays.ToString("N02"), e.StartingCumulativeSsp.ToString("N02"), e.StartingCumulativeNotionalPay.ToString("N02"), e.StartingCumulativeMedicalInsurance.ToString("N02"), e.StartingCumulativeShareBasedRemuneration.ToString("N02"))),
                    new TableRow("Total", null, employees.Sum(e => e.StartingCumulativeSspAllowedDays).ToString("N02"), employees.Sum(e => e.StartingCumulativeSsp).ToString("N02"), employees.Sum(e => e.StartingCumulativeNotionalPay).ToString("N02"), employees.Sum(e => e.StartingCumulativeMedicalInsurance).ToString("N02"), employees.Sum(e => e.StartingCumulativeShareBasedRemuneration).ToString("N02")) { CellClassName = "tf" }));
            // This call comes last so that it covers all four tables added above.
            DocumentUtilities.WithDefaultTableClasses(this);
        }


    }    
    
}
