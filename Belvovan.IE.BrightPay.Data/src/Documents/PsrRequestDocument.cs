/*
 * Turns one stored PSR record into a printable flow document by deserializing its request JSON and
 * laying the data out as headed tables. A two-column header of submission details and totals comes
 * first. Each payslip then gets its own block, split into employment, payment, tax, PRSI, USC and
 * other sections. If the request lists line item IDs to delete, a final table matches each ID
 * against payslips from earlier answered submissions in the same period. Most rows come from
 * GetKeyValueRow, which returns null for hidden optional values. The style classes named
 * throughout are registered last.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.IE.BrightPay.Data.Ros;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.Data.Documents
{
    /// <summary>
    /// Represents the PSR request document.
    /// </summary>
    public class PsrRequestDocument
        : FlowDocument
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="psr">The PSR.</param>
        public PsrRequestDocument(Psr psr)
        {
            // Both the constructor and AddSubmissionDetails read this deserialized request rather
            // than the raw JSON, so it is parsed once here.
            var psrRequest = JsonConvert.DeserializeObject<PsrRequest>(psr.RequestJson);

            // The header is added before any payslip block, so it always opens the document.
            this
                .AddSubmissionDetails(psr, psrRequest);

            // Marks the first payslip so that only later blocks get a page break. With three
            // payslips, blocks two and three start new pages while the first stays on the header's
            // page.
            var first = true;

            if (psrRequest.Payslips != null)
            {
                foreach (var psrPayslip in psrRequest.Payslips)
                {
                    var blockContainer = new BlockContainer();
                    this.Add(blockContainer);

                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        blockContainer
                            .WithStyles("page-break-before:true;");
                    }

                    // keep-with-next keeps the employee's name on the same page as the tables
                    // under it.
                    blockContainer
                        .Add(new Paragraph($"{psrPayslip.EmployeeName.Name} {psrPayslip.EmployeeName.Surname}")
                            .WithClass("h2")
                            .WithStyles("keep-with-next:true;"));

                    // The fractions 0.49 + 0.02 + 0.49 add up to 1. The middle cell holds only a
                    // space and works as a gutter between the left and right sections, the same
                    // layout AddSubmissionDetails uses.
                    var rowTable = new Table(
                            new TableColumn(0.49),
                            new TableColumn(0.02),
                            new TableColumn(0.49)
                        );
                    blockContainer
                        .Add(
                            rowTable
                        );

                    var leftTableCell = new TableCell()
                        .WithClass("l");
                    var rightTableCell = new TableCell()
                        .WithClass("l");
                    rowTable
                        .Add(
                            new TableRow(
                                leftTableCell,
                                new TableCell(" ")
                                    .WithClass("l"),
                                rightTableCell)
                        );

                    leftTableCell
                        .Add(
                            new Paragraph("EMPLOYMENT DETAILS")
                                .WithClass("h3")
                        );

                    var employmentDetailsTable = new Table(
                            new TableColumn(0.5),
                            new TableColumn(0.5)
                        ).WithClass("st");
                    leftTableCell
                        .Add(
                            employmentDetailsTable
                        );

                    // Shows PPS Number and Employment ID when a PPS number is present, otherwise
                    // the employer reference as "Unique reference". Employment ID is not hidden
                    // when null, so it shows a dash.
                    if (!string.IsNullOrEmpty(psrPayslip.EmployeeId?.PpsNumber))
                    {
                        employmentDetailsTable
                            .Add(GetKeyValueRow("PPS Number", psrPayslip.EmployeeId.PpsNumber));
                        employmentDetailsTable
                            .Add(GetKeyValueRow("Employment ID", psrPayslip.EmployeeId.EmploymentId));
                    }
                    else
                    {
                        employmentDetailsTable
                            .Add(GetKeyValueRow("Unique reference", psrPayslip.EmployerReference));
                    }

                    // The address rows appear only when an address object exists.
                    if (psrPayslip.Address != null)
                    {
                        if (psrPayslip.Address?.Lines != null)
                        {
                            employmentDetailsTable
                                .Add(GetKeyValueRow("Address line 1", psrPayslip.Address?.Lines[0]?.Value));
                            if (psrPayslip.Address.Lines.Count > 1)
                            {
                                employmentDetailsTable
                                    .Add(GetKeyValueRow("Address line 2", psrPayslip.Address.Lines[1]?.Value, true));
                            }
                            if (psrPayslip.Address.Lines.Count > 2)
                            {
                                employmentDetailsTable
                                    .Add(GetKeyValueRow("Address line 3", psrPayslip.Address.Lines[2]?.Value, true));
                            }
                        }
                        // County and Eircode are shown only when the country code equals the name
                        // of Country.IRL, compared without regard to case. Eircode is hidden when
                        // null.
                        if (string.Equals(psrPayslip.Address.CountryCode, Country.IRL.ToString(), StringComparison.OrdinalIgnoreCase))
                        {
                            employmentDetailsTable
                                .Add(GetKeyValueRow("County", psrPayslip.Address.County.ToNameCase()));
                            employmentDetailsTable
                                .Add(GetKeyValueRow("Eircode", psrPayslip.Address.Eircode, true));
                        }
                        // The code is parsed against Country member names ignoring case, so "irl"
                        // and "IRL" both give the same member, which is shown through its
                        // description.
                        employmentDetailsTable
                            .Add(GetKeyValueRow("Country", ((Country)Enum.Parse(typeof(Country), psrPayslip.Address.CountryCode, true)).GetDescription()));
                    }

                    employmentDetailsTable
                        .Add(GetKeyValueRow("Date of birth", psrPayslip.DateOfBirth));

                    // Start and leave dates are hidden when absent. Date of birth always gets a
                    // row and shows a dash when missing.
                    employmentDetailsTable
                        .Add(GetKeyValueRow("Start date", psrPayslip.StartDate, true));
                    employmentDetailsTable
                        .Add(GetKeyValueRow("Leave date", psrPayslip.LeaveDate, true));

                    if (psrPayslip.Directorship != null)
                    {
                        // Underscores are stripped before a case-insensitive parse, so a value
                        // such as "x_y" is matched as "XY" against Directorship member names.
                        employmentDetailsTable
                            .Add(GetKeyValueRow("Directorship", ((Directorship)Enum.Parse(typeof(Directorship), psrPayslip.Directorship.Replace("_", string.Empty), true)).GetDescription()));
                    }
                    // A nullable bool with no value boxes to null and is hidden. A value shows as
                    // "Yes" or "No" through GetKeyValueRow.
                    employmentDetailsTable
                        .Add(GetKeyValueRow("Shadow payroll", psrPayslip.IsShadowPayroll, true));

                    employmentDetailsTable
                        .Add(GetKeyValueRow("Pay frequency", psrPayslip.PayFrequency));
                    employmentDetailsTable
                        .Add(GetKeyValueRow("Number of pay periods", psrPayslip.NumberOfPayPeriods, true));

                    leftTableCell
                        .Add(
                            new Paragraph("PAYMENT DETAILS")
                                .WithClass("h3")
                        );
                    var paymentDetailsTable = new Table(
                            new TableColumn(0.5),
                            new TableColumn(0.5)
                        ).WithClass("st");
                    leftTableCell
                        .Add(
                            paymentDetailsTable
                        );

                    // The three IDs and the calculation basis are optional and are hidden when
                    // null. Pay date and gross pay always get a row.
                    paymentDetailsTable
                        .Add(GetKeyValueRow("Line item ID", psrPayslip.LineItemId, true));
                    paymentDetailsTable
                        .Add(GetKeyValueRow("Previous line item ID", psrPayslip.PreviousLineItemId, true));
                    paymentDetailsTable
                        .Add(GetKeyValueRow("RPN number", psrPayslip.RpnNumber, true));
                    paymentDetailsTable
                        .Add(GetKeyValueRow("Calculation basis", psrPayslip.CalculationBasis, true));

                    paymentDetailsTable
                        .Add(GetKeyValueRow("Pay date", psrPayslip.PayDate));
                    paymentDetailsTable
                        .Add(GetKeyValueRow("Gross pay", psrPayslip.GrossPay));

                    rightTableCell
                        .Add(
                            new Paragraph("TAX")
                                .WithClass("h3")
                        );
                    var taxTable = new Table(
                            new TableColumn(0.5),
                            new TableColumn(0.5)
                        ).WithClass("st");
                    rightTableCell
                        .Add(
                            taxTable
                        );

                    // The exclusion order row is hidden when the flag is null. GetValueOrDefault
                    // treats null as false, so tax credits and cut-off are shown for both false
                    // and null.
                    taxTable
                        .Add(GetKeyValueRow("Exclusion order", psrPayslip.HasExclusionOrder, true));
                    if (!psrPayslip.HasExclusionOrder.GetValueOrDefault())
                    {
                        taxTable
                            .Add(GetKeyValueRow("Tax credits", psrPayslip.TaxCredits, true));
                        // Only the first tax rate's cut-off point is shown, whatever the number of
                        // rates.
                        if (psrPayslip.TaxRates != null && psrPayslip.TaxRates.Count > 0)
                        {
                            taxTable
                                .Add(GetKeyValueRow("Tax cut-off", psrPayslip.TaxRates[0].CutOffPoint, true));
                        }
                    }

                    taxTable
                        .Add(GetKeyValueRow("Taxable pay", psrPayslip.TaxablePay));
                    taxTable
                        .Add(GetKeyValueRow("Tax paid", psrPayslip.Tax));

                    rightTableCell
                        .Add(
                            new Paragraph("PRSI")
                                .WithClass("h3")
                        );
                    var prsiTable = new Table(
                            new TableColumn(0.5),
                            new TableColumn(0.5)
                        ).WithClass("st");
                    rightTableCell
                        .Add(
                            prsiTable
                        );

                    // The exemption flag and reason are listed only when the flag is true. With
                    // false or null, no exemption rows appear.
                    if (psrPayslip.IsPrsiExempt.GetValueOrDefault())
                    {
                        prsiTable
                            .Add(GetKeyValueRow("PRSI exempt", psrPayslip.IsPrsiExempt));
                        prsiTable
                            .Add(GetKeyValueRow("PRSI exemption reason", psrPayslip.PrsiExemptionReason, true));
                    }
                    prsiTable
                        .Add(GetKeyValueRow("Employer PRSI-able pay", psrPayslip.EmployerPrsiablePay));
                    prsiTable
                        .Add(GetKeyValueRow("Employer PRSI paid", psrPayslip.EmployerPrsi, true));
                    prsiTable
                        .Add(GetKeyValueRow("Employee PRSI-able pay", psrPayslip.EmployeePrsiablePay));
                    prsiTable
                        .Add(GetKeyValueRow("Employee PRSI paid", psrPayslip.EmployeePrsi, true));
                    // Each PRSI class adds a class row and an insurable weeks row, so two classes
                    // add four rows. These rows are skipped for exempt employees.
                    if (!psrPayslip.IsPrsiExempt.GetValueOrDefault() && psrPayslip.PrsiClasses != null)
                    {
                        foreach (var prsiClass in psrPayslip.PrsiClasses)
                        {
                            prsiTable
                                .Add(GetKeyValueRow("PRSI class", prsiClass.Class));
                            prsiTable
                                .Add(GetKeyValueRow("Insurable weeks", prsiClass.InsurableWeeks));
                        }
                    }

                    rightTableCell
                        .Add(
                            new Paragraph("USC")
                                .WithClass("h3")
                        );

                    var uscTable = new Table(
                            new TableColumn(0.5),
                            new TableColumn(0.5)
                        ).WithClass("st");
                    rightTableCell
                        .Add(
                            uscTable
                        );

                    uscTable
                        .Add(GetKeyValueRow("USC status", psrPayslip.UscStatus));
                    uscTable
                        .Add(GetKeyValueRow("USC-able pay", psrPayslip.UscablePay));
                    uscTable
                        .Add(GetKeyValueRow("USC paid", psrPayslip.Usc, true));

                    // Built before it is attached, so the whole section can be left out. Hidden
                    // rows arrive as null entries, which the check at the end of the block relies
                    // on.
                    var otherTable = new Table(
                            new TableColumn(0.5),
                            new TableColumn(0.5)
                        ).WithClass("st");

                    otherTable
                        .Add(GetKeyValueRow("LPT paid", psrPayslip.Lpt, true));

                    otherTable
                        .Add(GetKeyValueRow("Medical insurance", psrPayslip.MedicalInsurance, true));

                    otherTable
                        .Add(GetKeyValueRow("Share-based remuneration", psrPayslip.ShareBasedRemuneration, true));

                    otherTable
                        .Add(GetKeyValueRow("Taxable benefits", psrPayslip.TaxableBenefits, true));

                    otherTable
                        .Add(GetKeyValueRow("Taxable lump sum", psrPayslip.TaxableLumpSum, true));

                    otherTable
                        .Add(GetKeyValueRow("Non-taxable lump sum", psrPayslip.NonTaxableLumpSum, true));

                    if (psrPayslip.PensionTracingNumbers != null)
                    {
                        // One row per pension tracing number, each hidden when its value is null.
                        foreach (var pensionTracingNumber in psrPayslip.PensionTracingNumbers)
                        {
                            otherTable
                                .Add(GetKeyValueRow("Pension tracing number", pensionTracingNumber.Value, true));
                        }
                    }
                    otherTable
                        .Add(GetKeyValueRow("Employer RBS", psrPayslip.EmployerRbs, true));
                    otherTable
                        .Add(GetKeyValueRow("Employee RBS", psrPayslip.EmployeeRbs, true));
                    otherTable
                        .Add(GetKeyValueRow("Employer PRSA", psrPayslip.EmployerPrsa, true));
                    otherTable
                        .Add(GetKeyValueRow("Employee PRSA", psrPayslip.EmployeePrsa, true));
                    otherTable
                        .Add(GetKeyValueRow("Employee RAC", psrPayslip.EmployeeRac, true));
                    otherTable
                        .Add(GetKeyValueRow("Employee AVC", psrPayslip.EmployeeAvc, true));
                    otherTable
                        .Add(GetKeyValueRow("Employee ASC", psrPayslip.EmployeeAsc, true));
                    otherTable
                        .Add(GetKeyValueRow("Employer PEPP", psrPayslip.EmployerPepp, true));
                    otherTable
                        .Add(GetKeyValueRow("Employee PEPP", psrPayslip.EmployeePepp, true));

                    // The "OTHER" heading and table are added only when at least one row was not
                    // hidden. If every value was null, the section is left out entirely.
                    if (otherTable.Rows.Any(e => e != null))
                    {
                        rightTableCell
                            .Add(
                                new Paragraph("OTHER")
                                    .WithClass("h3")
                            );
                        rightTableCell
                            .Add(otherTable);
                    }
                }
            }

            // The deletion section appears only when the request carries a list of IDs to delete,
            // even if that list is empty.
            if (psrRequest.LineItemIdsToDelete != null)
            {
                // Collects the payslips sent in earlier submissions of the same period, so deleted
                // line items can be described by what was originally sent.
                var allPayslipsInPeriod = new List<PsrPayslipRequest>();

                // Keeps other PSRs of the period that have a response and a request time earlier
                // than this one's, or any request time if this one has none. Manual and deletion
                // submissions are excluded. Sorting newest first means the lookup below takes the
                // latest earlier payslip for a line item ID.
                foreach (var earlierPsr in psr
                    .Period
                    .Psrs
                    .Where(e =>
                        !ReferenceEquals(e, psr)
                        && (e.RequestDateTime.HasValue && (!psr.RequestDateTime.HasValue || e.RequestDateTime.Value < psr.RequestDateTime.Value))
                        && e.ResponseDateTime.HasValue
                    )
                    .OrderByDescending(e =>
                        e.RequestDateTime
                    )
                    .Where(e =>
                        !e.IsManual
                        && !e.IsDeletion
                    )
                )
                {
                    // A record whose JSON fails to parse, or whose Payslips list is null so that
                    // AddRange throws, is skipped without adding anything. The remaining records
                    // are still read.
                    try
                    {
                        var psrRequestPreviouslyDeleted = JsonConvert.DeserializeObject<PsrRequest>(earlierPsr.RequestJson);

                        allPayslipsInPeriod.AddRange(psrRequestPreviouslyDeleted
                            .Payslips
                        );
                    }
                    catch
                    {
                    }
                }

                var blockContainer = new BlockContainer();
                this.Add(blockContainer);
                blockContainer
                    .Add(new Paragraph("EMPLOYEE RECORDS TO DELETE")
                        .WithClass("h3")
                    );

                // Widths 0.2 + 4 × 0.12 + 0.32 add up to 1.0. The five value columns are
                // right-aligned.
                var table = new Table(
                        new TableColumn(0.2),
                        new TableColumn(0.12, "Right"),
                        new TableColumn(0.12, "Right"),
                        new TableColumn(0.12, "Right"),
                        new TableColumn(0.12, "Right"),
                        new TableColumn(0.32, "Right")
                    )
                    .WithClass("st");
                blockContainer
                    .Add(
                        table
                    );
                table
                    .AddHeader(
                        new TableRow(
                            "Employee",
                            "Tax",
                            "PRSI",
                            "USC",
                            "LPT",
                            "Line Item ID"
                        )
                        {
                            CellClassName = "th",
                        }
                    );

                // Every ID gets a row, even when no earlier payslip has a matching LineItemId
                // under an ordinal, case-sensitive comparison.
                foreach (var lineItemIdToDelete in psrRequest.LineItemIdsToDelete)
                {
                    var previous = allPayslipsInPeriod
                        .FirstOrDefault(e => string.Equals(e.LineItemId, lineItemIdToDelete.Value, StringComparison.Ordinal));

                    // Without a match, the name reads "(Unknown) " and each amount shows a dash.
                    // With a match, PRSI is employee plus employer, each null counted as zero, so
                    // 12.50 and 30.00 give "€42.50". N02 formats with group separators and two
                    // decimals.
                    table
                        .Add(
                            new TableRow(
                                $"{previous?.EmployeeName?.Name ?? "(Unknown)"} {previous?.EmployeeName?.Surname}",
                                previous == null ? "–" : string.Format("{0}{1:N02}", "€", previous.Tax),
                                previous == null ? "–" : string.Format("{0}{1:N02}", "€", (previous.EmployeePrsi ?? decimal.Zero) + (previous.EmployerPrsi ?? decimal.Zero)),
                                previous == null ? "–" : string.Format("{0}{1:N02}", "€", previous.Usc ?? decimal.Zero),
                                previous == null ? "–" : string.Format("{0}{1:N02}", "€", previous.Lpt ?? decimal.Zero),
                                lineItemIdToDelete.Value
                            )
                        );
                }
            }

            // Styles are registered after all content has been added. Their names must match the
            // WithClass strings used above ("h2", "h3", "st", "l", "k", "v", "nv", "th") for those
            // elements to pick them up.
            this
                .WithDefaultTableClasses()
                .WithClasses(
                    new Class<Paragraph>("h1", "margin:0;break-page-before:false;line-height:40;", true),
                    new Class<Paragraph>("h2", "font-size:26;font-weight:normal;", true),
                    new Class<Paragraph>("h3", "margin:0 0 10.5 0;font-size:13;font-weight:bold;", true),
                    new Class<Table>("st", "margin:0 0 20 0;border-width:0 0 1 0;border-color:#cccccc;"),
                    new Class<TableCell>("padding:4 0;"),
                    new Class<TableCell>("th", "font-style:italic;font-weight:normal"),
                    new Class<TableCell>("l", "padding:0;border-width:0;"),
                    new Class<TableCell>("k", "font-style:italic;color:#444444;"),
                    new Class<TableCell>("v", "font-weight:600"),
                    new Class<TableCell>("nv", "color:#7f7f7f")
                );
        }

        /// <summary>
        /// Adds the top two-column header, with submission details on the left and either money
        /// totals or deletion details on the right. It returns this so the call can be chained.
        /// </summary>
        private FlowDocument AddSubmissionDetails(Psr psr, PsrRequest psrRequest)
        {
            var rowTable = new Table(
                    new TableColumn(0.49),
                    new TableColumn(0.02),
                    new TableColumn(0.49)
                );
            this
                .Add(
                    rowTable
                );

            var leftTableCell = new TableCell()
                .WithClass("l");
            var rightTableCell = new TableCell()
                .WithClass("l");

            rowTable
                .Add(
                    new TableRow(
                        leftTableCell,
                        new TableCell(" ")
                            .WithClass("l"),
                        rightTableCell)
                );

            leftTableCell
                .Add(
                    new Paragraph("SUBMISSION DETAILS")
                        .WithClass("h3")
                );

            var submissionDetailsTable = new Table(
                    new TableColumn(0.5),
                    new TableColumn(0.5)
                ).WithClass("st");
            leftTableCell
                .Add(
                    submissionDetailsTable
                );

            submissionDetailsTable
                .Add(GetKeyValueRow("Employer name", psr.Period.Context.Employer.Name));
            submissionDetailsTable
                .Add(GetKeyValueRow("Employer registration number", psr.Period.Context.Employer.EmployerRegistrationNumber));
            // The format gives an abbreviated weekday, the day without a leading zero, the full
            // month name and a four-digit year.
            submissionDetailsTable
                .Add(GetKeyValueRow("Pay period start date", psr.Period.StartDate.ToString("ddd, d MMMM yyyy")));
            submissionDetailsTable
                .Add(GetKeyValueRow("Pay period end date", psr.Period.EndDate.ToString("ddd, d MMMM yyyy")));
            // For regular submissions the Submission ID and payroll run reference sit on the left.
            // For deletions they move to the right column in place of the totals.
            if (!psr.IsDeletion)
            {
                submissionDetailsTable
                    .Add(GetKeyValueRow("Submission ID", psr.SubmissionId));
                submissionDetailsTable
                    .Add(GetKeyValueRow("Payroll run reference", psr.PayrollRunReference));
            }
            submissionDetailsTable
                .Add(GetKeyValueRow("Software version", psr.SoftwareVersion));

            // A deletion keeps a heading paragraph in the right column but fills it with a single
            // space instead of "TOTALS".
            rightTableCell
                .Add(
                    new Paragraph(
                        psr.IsDeletion ? " " : "TOTALS"
                    )
                        .WithClass("h3")
                );

            var totalsTable = new Table(
                    new TableColumn(0.5),
                    new TableColumn(0.5)
                ).WithClass("st");

            rightTableCell
                .Add(
                    totalsTable
                );

            // Totals cover every payslip in the request, and the employee count is the number of
            // payslips. Null PRSI, USC and LPT amounts count as zero. Two payslips with USC 10 and
            // null give "€10.00".
            if (!psr.IsDeletion)
            {
                totalsTable
                    .Add(GetKeyValueRow("Number of employees", psrRequest.Payslips.Count));

                totalsTable
                    .Add(GetKeyValueRow("Total tax", string.Format("{0}{1:N02}", "€", psrRequest.Payslips.Sum(e => e.Tax))));

                totalsTable
                    .Add(GetKeyValueRow("Total employee PRSI", string.Format("{0}{1:N02}", "€", psrRequest.Payslips.Sum(e => e.EmployeePrsi ?? decimal.Zero))));

                totalsTable
                    .Add(GetKeyValueRow("Total employer PRSI", string.Format("{0}{1:N02}", "€", psrRequest.Payslips.Sum(e => e.EmployerPrsi ?? decimal.Zero))));

                totalsTable
                    .Add(GetKeyValueRow("Total USC", string.Format("{0}{1:N02}", "€", psrRequest.Payslips.Sum(e => e.Usc ?? decimal.Zero))));

                totalsTable
                    .Add(GetKeyValueRow("Total LPT", string.Format("{0}{1:N02}", "€", psrRequest.Payslips.Sum(e => e.Lpt ?? decimal.Zero))));

                // Pension adds eight amounts per payslip: employee and employer PRSA, RBS and
                // PEPP, plus employee RAC and AVC. A payslip with EmployeeRbs 50 and EmployerRbs
                // 100 adds €150.00.
                totalsTable
                    .Add(GetKeyValueRow("Total pension", string.Format("{0}{1:N02}", "€", psrRequest.Payslips.Sum(e => (e.EmployeePrsa ?? decimal.Zero) + (e.EmployerPrsa ?? decimal.Zero) + (e.EmployeeRbs ?? decimal.Zero) + (e.EmployerRbs ?? decimal.Zero) + (e.EmployeeRac ?? decimal.Zero) + (e.EmployeeAvc ?? decimal.Zero) + (e.EmployeePepp ?? decimal.Zero) + (e.EmployerPepp ?? decimal.Zero)))));
            }
            else
            {
                totalsTable
                    .Add(GetKeyValueRow("Submission ID", psr.SubmissionId));
                totalsTable
                    .Add(GetKeyValueRow("Payroll run reference", psr.PayrollRunReference));
                totalsTable
                    .Add(GetKeyValueRow("Submission type", "Line item record deletion"));
                // The count is the number of IDs listed for deletion in the request.
                totalsTable
                    .Add(GetKeyValueRow("Number of records to delete", psrRequest.LineItemIdsToDelete.Count));
            }
            // Returns the document itself, so the constructor's call reads as part of a fluent
            // chain.
            return this;
        }

        /// <summary>
        /// Builds a two-cell row: the key in an italic "k" cell and the formatted value in a "v"
        /// cell. When hideIfNull is set and the value is null, it returns null instead, and callers
        /// add that null as a placeholder row. A nullable value type with no value boxes to null
        /// here.
        /// </summary>
        private TableRow GetKeyValueRow(string key, object value, bool hideIfNull = false)
        {
            if (value == null && hideIfNull)
            {
                return null;
            }
            var tableRow = new TableRow();
            tableRow
                .Add(new TableCell(key)
                    .WithClass("k"));
            var valueTableCell = new TableCell();
            tableRow
                .Add(valueTableCell);

            // Null and empty strings are handled first, so the branches below never see null. An
            // empty string is never hidden, even with hideIfNull set, and shows a grey dash.
            if (value == null || (value is string s && string.IsNullOrEmpty(s)))
            {
                valueTableCell
                    .WithClass("nv")
                    .Add("–");
            }
            else if (value is decimal)
            {
                // A boxed decimal?, such as gross pay, arrives as a decimal and shows with a euro
                // sign and two decimals, so 1234.5 becomes "€1,234.50" under a culture using
                // commas for grouping.
                valueTableCell
                    .WithClass("v")
                    .Add(string.Format("{0}{1:N02}", "€", (decimal)value));
            }
            else if (value is Enum)
            {
                // Enum values are shown through their description rather than their member name.
                valueTableCell
                    .WithClass("v")
                    .Add(((Enum)value).GetDescription());
            }
            else if (value is DateTime)
            {
                // Dates are shown as day, month and four-digit year with slashes, and any time
                // part is dropped.
                valueTableCell
                    .WithClass("v")
                    .Add(((DateTime)value).ToString("dd/MM/yyyy"));
            }
            else if (value is bool)
            {
                valueTableCell
                    .WithClass("v")
                    .Add((bool)value ? "Yes" : "No");
            }

            else
            {
                // Any other type, such as strings and integers, is shown through its ToString
                // result.
                valueTableCell
                    .WithClass("v")
                    .Add(value.ToString());
            }

            return tableRow;
        }
    }
}
