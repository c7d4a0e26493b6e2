/*
 * Builds a P32 employer payment record. It starts with a banner header holding the employer name,
 * then adds one section per HMRC payment period, each with a weekly breakdown table of payslip
 * deductions and NICs followed by the period's totals. The constructor adds the header, has
 * AddPages lay out the periods in the order HmrcPayments yields them, and then registers the style
 * classes those sections use. AddPages carries a running week end date and week counter from one
 * period to the next, so a week that straddles a period boundary is handled consistently across
 * sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;

namespace Belvovan.UK.BrightPay.Data.Documents
{
    public class P32Document : FlowDocument
    {
        public P32Document(Entities context)
        {
            // The header is a two-column table split 0.15/0.85. The narrow purple cell holds the
            // large P32 label and the wide cell holds the employer title paragraph, followed by a
            // 40-unit bottom margin.
            Add(new Table(new[] { new TableColumn(0.15), new TableColumn(0.85) },
                    new[] { new TableRow(new TableCell(new Paragraph("P32").WithClass("h1").WithStyles("color:#ffffff;text-align:center;font-weight:bold;line-height:68;")).WithStyles("background-color:#8954bb;"), new TableCell(DocumentUtilities.GetTitleParagraph(context.Employer.Name, "Employer Payment Record", true).WithStyles("margin:0 0 0 20"))) })
                .WithStyles("margin:0 0 40 0;"));

            AddPages(context);

            // The -th and -tf cell classes match the suffixes that AddMonthlyDataRow appends. The
            // h2 rule break-page-before:true starts each period on a new page, except the first
            // period, where AddPages overrides it inline.
            this.WithDefaultClasses().SetClasses(
                new Class<Paragraph>(name: "h1", declarations: "margin:0;break-page-before:false;line-height:40;"),
                new Class<Paragraph>(name: "h2", declarations: "break-page-before:true;"),
                new Class<Paragraph>(name: "h3", declarations: "font-style:italic;"),
                new Class<Table>(name: "wks", declarations: "margin:0 0 25 0;padding:0;"),
                new Class<TableCell>(name: "wks-th", declarations: "padding:5 0;border-width:1 0 1 0;border-color:#cccccc;font-weight:bold;"),
                new Class<TableCell>(name: "wks-td", declarations: "padding:5 0;border-width:0 0 1 0;border-color:#cccccc;"),
                new Class<TableCell>(name: "mth-l-th", declarations: "border-width:1 0 0 0;border-color:#cccccc;padding:10 10 0 0;"),
                new Class<TableCell>(name: "mth-r-th", declarations: "border-width:1 0 0 0;border-color:#cccccc;padding:10 0 1 0;text-align:right;"),
                new Class<TableCell>(name: "mth-l", declarations: "padding:0 10 0 0;"),
                new Class<TableCell>(name: "mth-r", declarations: "text-align:right;padding:1 0 1 0;"),
                new Class<TableCell>(name: "mth-l-tf", declarations: "font-weight:bold;padding:1 10 10 0;"),
                new Class<TableCell>(name: "mth-r-tf", declarations: "font-weight:bold;text-align:right;padding:1 0 10 0;")
            );
        }

        /// <summary>
        /// Adds a heading, a weekly table and a totals block for each HMRC payment period. The week
        /// state (weekEndDate, weekNumber, weeks) lives outside the loop so that each period
        /// continues from where the previous one stopped.
        /// </summary>
        private void AddPages(Entities context)
        {
            // First() throws when there are no payments. Weeks are seven-day blocks anchored on
            // the first period's start, so a start on day 1 gives week ends on days 7, 14, 21 and
            // so on.
            DateTime weekEndDate = context.HmrcPayments.First().PeriodStartDate.AddDays(6);
            // weekNumber only counts these blocks from 1 and is not tied to any calendar week. The
            // weeks list holds every number already given a row, across all periods.
            int weekNumber = 1;
            var weeks = new List<int>();

            // Only the first heading suppresses the page break from the h2 class. Every later
            // period starts on a new page.
            bool isFirstPage = true;
            foreach (var month in context.HmrcPayments)
            {
                Add(new Paragraph(
                        new Inline(month.PeriodType + " " + Int32Utilities.ToWordString(month.PeriodNumber, true)),
                        new Inline(" "),
                        new Inline($"{month.PeriodStartDate:d MMMM yyyy} to {month.PeriodEndDate:d MMMM yyyy}")
                            .WithClass("subtitle")
                    )
                    .WithClass("h2")
                    .WithStyles("font-size:28;font-weight:normal;" + (isFirstPage ? "break-page-before:false;" : null))
                );

                Add(new Paragraph("Weekly Breakdown") { ClassName = "h3" });

                Table weeklyTable = new Table(new[] { new TableColumn(), new TableColumn("Right"), new TableColumn("Right"), new TableColumn("Right"), new TableColumn("Right"), new TableColumn("Right"), new TableColumn("Right") }) { ClassName = "wks" };
                weeklyTable.AddHeader(new TableRow("Week ending", "Number of payslips", "Tax", "Student Loan", "Postgraduate Loan", "Employee NICs", "Employer NICs") { CellClassName = "wks-th" });

                var monthQuery = month.GetRelevantPayslips();

                // After the previous period, weekEndDate can sit up to a week past that period's
                // end. This loop steps back until the week end is no later than seven days after
                // the value GetPreviousPeriodEndDate returns, decrementing the counter in step so
                // the numbers still match the same weeks.
                while (weekEndDate > month.GetPreviousPeriodEndDate().AddDays(7))
                {
                    weekEndDate = weekEndDate.AddDays(-7);
                    weekNumber--;
                }

                // Walks forward through every week that ends before PeriodEndDate plus 7, so the
                // week that straddles the period end is also checked. Example: a period of days
                // 1–30 visits weeks ending 7, 14, 21, 28 and 35, then stops at 42.
                while (weekEndDate < month.PeriodEndDate.AddDays(7))
                {
                    {
                        var weekStartDate = weekEndDate.AddDays(-7);
                        // A week is the half-open range (weekEndDate − 7, weekEndDate], so a
                        // payslip dated exactly on a week end falls into that week. Payslips with
                        // no PayDate are ignored.
                        var weekQuery = monthQuery.Where(e => e.PayDate.HasValue && e.PayDate.Value > weekStartDate && e.PayDate.Value <= weekEndDate);
                        bool hasWeekData = weekQuery.Any();

                        // A week ending after the period end is listed only if it has payslips. In
                        // the example, the week ending 35 appears under days 1–30 only when
                        // something was paid on days 29–35.
                        if (weekEndDate <= month.PeriodEndDate || hasWeekData)
                        {
                            // A week starting before the period start is listed only if it has
                            // payslips or its number has never been listed. Continuing the example
                            // with a next period of days 31–60, the rewind goes back from 42 to
                            // 35. The week ending 35 then shows here if it has data, or if it was
                            // empty and skipped under the previous period; an empty week is
                            // therefore listed once.
                            if (weekStartDate >= month.PeriodStartDate || hasWeekData || !weeks.Contains(weekNumber))
                            {
                                weeklyTable.Add(new TableRow(
                                    weekEndDate.ToString("d MMMM"),
                                    hasWeekData ? weekQuery.Count() : 0,
                                    FormatAmount(hasWeekData ? weekQuery.Sum(e => e.Tax) : 0),
                                    FormatAmount(hasWeekData ? weekQuery.Sum(e => e.StudentLoanDeduction) : 0),
                                    FormatAmount(hasWeekData ? weekQuery.Sum(e => e.PostgraduateLoanDeduction) : 0),
                                    FormatAmount(hasWeekData ? weekQuery.Sum(e => e.EmployeeNIContributionMinusRefund) : 0),
                                    FormatAmount(hasWeekData ? weekQuery.Sum(e => e.EmployerNIContribution) : 0)) {
                                        CellClassName = "wks-td"
                                    }
                                );
                                // Recording the number lets the check above avoid listing the same
                                // empty straddling week under two periods.
                                weeks.Add(weekNumber);
                            }
                        }
                    }

                    weekEndDate = weekEndDate.AddDays(7);
                    weekNumber++;
                }

                Add(weeklyTable);
                Add(new Paragraph(month.PeriodType + " Totals") { ClassName = "h3" });
                // The totals block is a two-column table. The left column holds the income tax
                // table and the NIC table, each opened by an -th row and closed by an -tf net row.
                // The right column holds the overall total, the employer references, and boxes for
                // payment and balance. The Adjustment row is passed as null when the adjustment is
                // zero. The Amount paid box appears only for a non-zero amount paid, and its "Paid
                // on" line only when PaymentDate has a value. The Balance due box appears whenever
                // the balance is non-zero, or when both balance and amount paid are zero.
                Add(new Table(new[] { new TableColumn(0.5), new TableColumn(0.5) }, new[] { new TableRow(
                    new TableCell(new Block[] {
                        new Table(new[] { new TableColumn(0.75), new TableColumn(0.25) }, new[] {
                            AddMonthlyDataRow("Income Tax", month.GrossTax, "th"),
                            AddMonthlyDataRow("CIS deductions", month.GrossCisDeduction),
                            AddMonthlyDataRow("CIS deductions suffered", month.DeductionsFromSubcontractors),
                            AddMonthlyDataRow("Received from HMRC to refund tax", month.TaxRefundReceived),
                            AddMonthlyDataRow("Student Loan deductions", month.StudentLoan),
                            AddMonthlyDataRow("Postgraduate Loan deductions", month.PostgraduateLoan),
                            AddMonthlyDataRow("Net Income Tax", month.NetIncomeTax, "tf")
                        }),
                        new Table(new[] { new TableColumn(0.75), new TableColumn(0.25) }, new[] {
                            AddMonthlyDataRow("Employee NICs", month.EmployeeNationalInsuranceContributions, "th"),
                            AddMonthlyDataRow("Employer NICs", month.EmployerNationalInsuranceContributions),
                            AddMonthlyDataRow("Statutory Maternity Pay (SMP) recovered", month.TotalStatutoryMaternityPayRecovered),
                            AddMonthlyDataRow("NIC compensation on SMP", month.TotalStatutoryMaternityPayNicCompensation),
                            AddMonthlyDataRow("Statutory Paternity Pay (SPP) recovered", month.TotalStatutoryPaternityPayRecovered),
                            AddMonthlyDataRow("NIC compensation on SPP", month.TotalStatutoryPaternityPayNicCompensation),
                            AddMonthlyDataRow("Statutory Adoption Pay (SAP) recovered", month.TotalStatutoryAdoptionPayRecovered),
                            AddMonthlyDataRow("NIC compensation on SAP", month.TotalStatutoryAdoptionPayNicCompensation),
                            AddMonthlyDataRow("Statutory Shared Parental Pay (ShPP) recovered", month.TotalStatutorySharedParentalPayRecovered),
                            AddMonthlyDataRow("NIC compensation on ShPP", month.TotalStatutorySharedParentalPayNicCompensation),
                            AddMonthlyDataRow("Statutory Parental Bereavement Pay (SPBP) recovered", month.TotalStatutoryParentalBereavementPayRecovered),
                            AddMonthlyDataRow("NIC compensation on SPBP", month.TotalStatutoryParentalBereavementPayNicCompensation),
                            AddMonthlyDataRow("Statutory Neonatal Care Pay (SNCP) recovered", month.TotalStatutoryNeonatalCarePayRecovered),
                            AddMonthlyDataRow("NIC compensation on SNCP", month.TotalStatutoryNeonatalCarePayNicCompensation),
                            AddMonthlyDataRow("Received from HMRC to pay Statutory Pay", month.StatutoryPayAidReceived),
                            AddMonthlyDataRow("Employment Allowance claim", month.EmploymentAllowanceClaim),
                            AddMonthlyDataRow("Apprenticeship Levy", month.TotalApprenticeshipLevy),
                            AddMonthlyDataRow("Net NICs", month.NetNationalInsuranceContributions, "tf")
                        })
                    }).WithStyles("padding:0 15 0 0"),
                    new TableCell(new Block[] {
                        new Table(new[] { new TableColumn(0.75), new TableColumn(0.25) }, new[] {
                            AddMonthlyDataRow("Total tax + NICs", month.NetIncomeTax + month.NetNationalInsuranceContributions, "th"),
                            AddMonthlyDataRow("Shortfall from previous months", month.ShortfallFromPreviousPeriods),
                            month.Adjustment != decimal.Zero ? AddMonthlyDataRow("Adjustment", month.Adjustment) : null,
                            AddMonthlyDataRow("Net adjustment", month.NetAdjustment),
                            AddMonthlyDataRow("Total due in " + month.PeriodType.ToLower(), month.AmountDue, "tf")
                        }),
                        new Table(new[] { new TableColumn(0.5), new TableColumn(0.5) }, new[] {
                            AddMonthlyDataRow("Employer name", context.Employer.Name, "th"), 
                            AddMonthlyDataRow("PAYE reference", context.Employer.FullPayeReference), 
                            AddMonthlyDataRow("Accounts office reference", context.Employer.AccountsOfficeReference, null)
                        }).WithStyles("margin: 0 0 15 0"),
                        month.AmountPaid != decimal.Zero
                            ? new BlockContainer(
                                new Paragraph("Amount paid").WithStyles("margin:0;text-align:center;"),
                                new Paragraph(FormatAmount(month.AmountPaid)).WithStyles("margin:5 0;text-align:center;font-size:28;color:#008206"),
                                month.PaymentDate.HasValue ? new Paragraph($"Paid on {month.PaymentDate.Value:dd/MM/yyyy}").WithStyles("margin:0;text-align:center;font-style:italic") : null)
                              .WithStyles("margin:10 0 0 0;padding:10 15 10 15;border-width:1;border-color:#008206;")
                            : null,
                        month.Balance != decimal.Zero || (month.Balance == decimal.Zero && month.AmountPaid == decimal.Zero)
                            ? new BlockContainer(
                                new Paragraph("Balance due").WithStyles("margin:0;text-align:center;"),
                                new Paragraph(FormatAmount(month.Balance)).WithStyles("margin:5 0;text-align:center;font-size:28;color:#CE1F0D"),
                                new Paragraph($"Payment due by {month.PaymentDueDate:dd/MM/yyyy}").WithStyles("margin:0;text-align:center;font-style:italic"))
                              .WithStyles("margin:10 0 0 0;padding:10 15 10 15;border-width:1;border-color:#CE1F0D;")
                            : null
                    }).WithStyles("padding:0 0 0 15")
                ) }));

                // Set after the first period is fully added, so every later heading keeps the page
                // break from the h2 class.
                isFirstPage = false;
            }
        }

        /// <summary>
        /// Builds a label/value row for text values. A null or empty value shows a dash. A suffix
        /// such as "th" yields the cell classes "mth-l-th" and "mth-r-th", while a null suffix
        /// yields plain "mth-l" and "mth-r".
        /// </summary>
        private static TableRow AddMonthlyDataRow(string label, string value, string classSuffix = null) {
            return new TableRow(new TableCell(label) { ClassName = "mth-l" + (classSuffix != null ? "-" + classSuffix : null) }, new TableCell(!string.IsNullOrEmpty(value) ? value : "–") { ClassName = "mth-r" + (classSuffix != null ? "-" + classSuffix : null) });
        }

        /// <summary>
        /// Same row layout as the text overload, but for amounts. A null amount shows a dash and
        /// any other value goes through FormatAmount, so zero still prints as £0.00.
        /// </summary>
        private static TableRow AddMonthlyDataRow(string label, decimal? amount, string classSuffix = null) {
            return new TableRow(new TableCell(label) { ClassName = "mth-l" + (classSuffix != null ? "-" + classSuffix : null) }, new TableCell(amount.HasValue ? FormatAmount(amount.Value) : "–") { ClassName = "mth-r" + (classSuffix != null ? "-" + classSuffix : null) });
        }

        /// <summary>
        /// Uses "N02" under the current culture, which gives group separators and two decimals.
        /// Under a UK culture, 1234.5 becomes "£1,234.50".
        /// </summary>
        private static string FormatAmount(decimal amount)
        {
            return "£" + amount.ToString("N02");
        }
    }
}
