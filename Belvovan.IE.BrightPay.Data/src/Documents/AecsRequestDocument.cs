/*
 * Builds a printable flow document from a stored Aecs request by deserialising its request JSON
 * and laying it out as styled tables. The constructor first adds a submission summary through
 * AddSubmissionDetails, then one section per contribution item, then a table of line items to
 * delete when the request lists any. To fill that table, it looks the IDs up in earlier
 * submissions of the same period. Every key/value row goes through GetKeyValueRow, which formats
 * the value by its runtime type. Class names such as h3, st, k and v are attached while building,
 * and their styles are defined only at the end of the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Belvovan.IE.BrightPay.Data.Naersa;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.Data.Documents
{
    public class AecsRequestDocument : FlowDocument
    {
        public AecsRequestDocument(Aecs aecs)
        {
            // The layout comes from this deserialised copy of the request JSON. The Aecs entity
            // itself supplies the period, employer, deletion flag and timing data.
            var data = JsonConvert.DeserializeObject<UploadAecsRequestData>(aecs.RequestJson);

            // The summary is added first so it heads the document, above the per-employee
            // sections.
            AddSubmissionDetails(aecs, data);

            // This flag makes only the second and later employee sections force a page break. With
            // three items, sections two and three each start a new page.
            bool isFirst = true;
            // The type pattern skips all per-employee sections when the dataset is null or is not
            // a List.
            if (data.Data.ContributionRequestBody.ContributionDataset is List<UploadAecsRequestData.ContributionDataItem> items)
            {
                foreach (var item in items)
                {
                    var container = new BlockContainer();
                    Add(container);

                    if (isFirst)
                    {
                        isFirst = false;
                    }
                    else
                    {
                        container.WithStyles("page-break-before:true;");
                    }

                    container.Add(
                        new Paragraph(
                            item.EmployeeFirstName + " " + item.EmployeeFamilyName
                        ).WithClass("h2").WithStyles("keep-with-next:true;")
                    );

                    // Two 49% halves are split by a 2% spacer column, giving side-by-side left and
                    // right cells.
                    var dataTable = new Table(
                        new TableColumn(.49),
                        new TableColumn(.02),
                        new TableColumn(.49)
                    );
                    container.Add(dataTable);

                    // Self captures each new cell into leftCell and rightCell so they can be
                    // filled after the row is added.
                    dataTable.Add(
                        new TableRow(
                            new TableCell().WithClass("l").Self(out var leftCell),
                            new TableCell(" ").WithClass("l"),
                            new TableCell().WithClass("l").Self(out var rightCell)
                        )
                    );

                    leftCell.Add(
                        new Paragraph("EMPLOYMENT DETAILS").WithClass("h3")
                    );

                    var keyValueTable = new Table(
                        new TableColumn(.5),
                        new TableColumn(.5)
                    ).WithClass("st");
                    leftCell.Add(keyValueTable);

                    keyValueTable.Add(GetKeyValueRow("PPS Number", item.EmployeePpsNumber));
                    keyValueTable.Add(GetKeyValueRow("Employment ID", item.EmploymentID));
                    // The leave date row is added only when an exit date exists. Other rows in
                    // this table show a dash when their value is empty.
                    if (item.ExitDate != null)
                    {
                        keyValueTable.Add(GetKeyValueRow("Leave date", item.ExitDate));
                    }

                    leftCell.Add(
                        new Paragraph("AEPN DETAILS").WithClass("h3")
                    );

                    keyValueTable = new Table(
                        new TableColumn(.5),
                        new TableColumn(.5)
                    ).WithClass("st");
                    leftCell.Add(keyValueTable);

                    // Passing true drops these rows entirely when the value is null, instead of
                    // showing a dash.
                    keyValueTable.Add(GetKeyValueRow("AEPN number", item.AepnNumber, true));
                    keyValueTable.Add(GetKeyValueRow("AEPN download timestamp", item.AepnDownloadDateTime, true));

                    rightCell.Add(
                        new Paragraph("CONTRIBUTION DETAILS").WithClass("h3")
                    );

                    keyValueTable = new Table(
                        new TableColumn(.5),
                        new TableColumn(.5)
                    ).WithClass("st");
                    rightCell.Add(keyValueTable);

                    keyValueTable.Add(GetKeyValueRow("Line item ID", item.LineItemId, true));
                    keyValueTable.Add(GetKeyValueRow("Previous line item ID", item.PreviousLineItemId, true));
                    keyValueTable.Add(GetKeyValueRow("Pay date", item.PayDate));
                    keyValueTable.Add(GetKeyValueRow("Pay frequency", item.Frequency, true));
                    keyValueTable.Add(GetKeyValueRow("Gross pay", item.GrossPay));
                    keyValueTable.Add(GetKeyValueRow("Employer contribution", item.EmployerContribution));
                    keyValueTable.Add(GetKeyValueRow("Employee contribution", item.EmployeeContribution));
                    // PayReason is parsed case-insensitively into AecsPayReason and shown by its
                    // description. An empty or unrecognised value drops the Reason code row rather
                    // than showing a dash.
                    if (!string.IsNullOrEmpty(item.PayReason) && Enum.TryParse(item.PayReason, true, out AecsPayReason pr))
                    {
                        keyValueTable.Add(GetKeyValueRow("Reason code", pr.GetDescription()));
                    }
                }
            }

            // The deletion section appears only when the request carries a list of line item IDs
            // to delete.
            if (data.Data.ContributionRequestBody.LineItemIdsToDelete is List<string> lineItemIdsToDelete)
            {
                // The request holds only IDs, so names and amounts are recovered from earlier
                // submissions of the same period.
                var recordsToDelete = new List<UploadAecsRequestData.ContributionDataItem>();
                // Candidates are other Aecs records of this period that got a response and were
                // sent before this one, or any sent one if this one has no request time. Manual
                // and deletion submissions are excluded. Sorting newest first makes the lookup
                // below find the most recent earlier copy of each line item.
                foreach (var prevAecs in aecs.Period.Aecss
                    .Where(e => 
                        e != aecs 
                        && e.RequestDateTime.HasValue 
                        && (!aecs.RequestDateTime.HasValue || e.RequestDateTime.Value < aecs.RequestDateTime.Value) 
                        && e.ResponseDateTime.HasValue
                    )
                    .OrderByDescending(e => e.RequestDateTime)
                    .Where(e => !e.IsManual && !e.IsDeletion))
                {
                    // A previous request whose JSON fails to deserialise, or whose dataset is
                    // null, throws here and is skipped. It contributes no records.
                    try
                    {
                        var prevData = JsonConvert.DeserializeObject<UploadAecsRequestData>(prevAecs.RequestJson);
                        recordsToDelete.AddRange(prevData.Data.ContributionRequestBody.ContributionDataset);
                    }
                    catch { }
                }

                var container = new BlockContainer();
                Add(container);

                container.Add(
                    new Paragraph("EMPLOYEE RECORDS TO DELETE").WithClass("h3")
                );

                var table = new Table(
                    new TableColumn(.20),
                    new TableColumn(.12, "Right"),
                    new TableColumn(.12, "Right"),
                    new TableColumn(.32, "Right")
                ) { ClassName = "st" };
                container.Add(table);

                table.AddHeader(
                    new TableRow("Employee", "Employee contribution", "Employer contribution", "Line Item ID") { CellClassName = "th" }
                );

                foreach (var lineItemIdToDelete in lineItemIdsToDelete)
                {
                    // The ordinal match takes the first record with this ID in the newest-first
                    // list. Older copies of the same ID are ignored.
                    var recordToDelete = recordsToDelete.FirstOrDefault(e => string.Equals(e.LineItemId, lineItemIdToDelete, StringComparison.Ordinal));

                    // An ID with no earlier match still gets a row. Its name reads "(Unknown) "
                    // because the null family name adds nothing, and both amounts show a dash.
                    table.Add(
                        new TableRow(
                            (recordToDelete?.EmployeeFirstName ?? "(Unknown)") + " " + recordToDelete?.EmployeeFamilyName,
                            recordToDelete == null ? "–" : string.Format(CultureInfo.CurrentCulture, "{0}{1:N02}", "€", recordToDelete.EmployeeContribution),
                            recordToDelete == null ? "–" : string.Format(CultureInfo.CurrentCulture, "{0}{1:N02}", "€", recordToDelete.EmployerContribution),
                            lineItemIdToDelete
                        )
                    );
                }
            }

            // Styles for the class names attached above are defined only here, after all content
            // is built. The h2 and h3 headings, the st tables and the k, v, nv and l cells all
            // take their look from this list.
            this
                .WithDefaultTableClasses()
                .WithClasses(
                    new Class<Paragraph>("h1", "margin:0;break-page-before:false;line-height:40;", true),
                    new Class<Paragraph>("h2", "font-size:26;font-weight:normal;", true),
                    new Class<Paragraph>("h3", "margin:0 0 10.5 0;font-size:13;font-weight:bold;", true),
                    new Class<Table>("st", "margin:0 0 20 0;border-width:0 0 1 0;border-color:#cccccc;", false),
                    new Class<TableCell>("padding:4 0;"),
                    new Class<TableCell>("th", "font-style:italic;font-weight:normal", false),
                    new Class<TableCell>("l", "padding:0;border-width:0;", false),
                    new Class<TableCell>("k", "font-style:italic;color:#444444;", false),
                    new Class<TableCell>("v", "font-weight:600", false),
                    new Class<TableCell>("nv", "color:#7f7f7f", false)
                );
        }

        /// <summary>
        /// Adds the top two-column summary: submission and employer facts on the left and, for
        /// normal submissions, totals on the right. For a deletion submission, the right column
        /// instead shows the submission identifiers, a fixed type label and the count of IDs to
        /// delete.
        /// </summary>
        private void AddSubmissionDetails(Aecs aecs, UploadAecsRequestData aecsRequest)
        {
            var topTable = new Table(
                new TableColumn(.49),
                new TableColumn(.02),
                new TableColumn(.49)
            );
            Add(topTable);

            topTable.Add(
                new TableRow(
                    new TableCell().WithClass("l").Self(out var leftCell),
                    new TableCell(" ").WithClass("l"),
                    new TableCell().WithClass("l").Self(out var rightCell)
                )
            );

            leftCell.Add(
                new Paragraph("SUBMISSION DETAILS").WithClass("h3")
            );

            var keyValueTable = new Table(
                new TableColumn(.5),
                new TableColumn(.5)
            ).WithClass("st");
            leftCell.Add(keyValueTable);

            keyValueTable.Add(GetKeyValueRow("Employer name", aecs.Period.Context.Employer.Name));
            keyValueTable.Add(GetKeyValueRow("Employer registration number", aecs.Period.Context.Employer.EmployerRegistrationNumber));
            // Period dates use a long format with weekday and month name. GetKeyValueRow uses
            // dd/MM/yyyy for DateTime values instead.
            keyValueTable.Add(GetKeyValueRow("Pay period start date", aecs.Period.StartDate.ToString("ddd, d MMMM yyyy")));
            keyValueTable.Add(GetKeyValueRow("Pay period end date", aecs.Period.EndDate.ToString("ddd, d MMMM yyyy")));
            // Deletion submissions show these two IDs in the right column, so they are left out
            // here.
            if (!aecs.IsDeletion)
            {
                keyValueTable.Add(GetKeyValueRow("Submission ID", aecsRequest.Data.SubmissionID));
                keyValueTable.Add(GetKeyValueRow("Payroll run reference", aecsRequest.Data.PayrollRunReference));
            }
            keyValueTable.Add(GetKeyValueRow("Software version", aecsRequest.Data.SoftwareVersion));
            // The Agent TAIN row is added only when a value is set, rather than showing a dash.
            if (!string.IsNullOrEmpty(aecsRequest.Data.AgentTain))
            {
                keyValueTable.Add(GetKeyValueRow("Agent TAIN", aecsRequest.Data.AgentTain));
            }
            keyValueTable.Add(GetKeyValueRow("Filing date", aecsRequest.Data.FileDate));

            // For deletions, a blank heading still occupies the heading line in the right column.
            rightCell.Add(
                new Paragraph(aecs.IsDeletion ? " " : "TOTALS").WithClass("h3")
            );

            keyValueTable = new Table(
                new TableColumn(.5),
                new TableColumn(.5)
            ).WithClass("st");
            rightCell.Add(keyValueTable);

            if (!aecs.IsDeletion)
            {
                var items = aecsRequest.Data.ContributionRequestBody.ContributionDataset;
                // This counts dataset items, one per contribution line, rather than distinct
                // employees.
                keyValueTable.Add(GetKeyValueRow("Number of employees", items.Count));
                // Sums are formatted as euro with two decimals in the current culture. For
                // example, gross pays of 1000 and 234.5 give "€1,234.50" under a culture with
                // comma grouping.
                keyValueTable.Add(GetKeyValueRow("Total gross pay", string.Format(CultureInfo.CurrentCulture, "{0}{1:N02}", "€", items.Sum(e => e.GrossPay))));
                keyValueTable.Add(GetKeyValueRow("Total employee contributions", string.Format(CultureInfo.CurrentCulture, "{0}{1:N02}", "€", items.Sum(e => e.EmployeeContribution))));
                keyValueTable.Add(GetKeyValueRow("Total employer contributions", string.Format(CultureInfo.CurrentCulture, "{0}{1:N02}", "€", items.Sum(e => e.EmployerContribution))));
            }
            else
            {
                keyValueTable.Add(GetKeyValueRow("Submission ID", aecsRequest.Data.SubmissionID));
                keyValueTable.Add(GetKeyValueRow("Payroll run reference", aecsRequest.Data.PayrollRunReference));
                keyValueTable.Add(GetKeyValueRow("Submission type", "Line item record deletion"));
                // Counts the line item IDs listed for deletion in this request.
                keyValueTable.Add(GetKeyValueRow("Number of records to delete", aecsRequest.Data.ContributionRequestBody.LineItemIdsToDelete.Count));
            }
        }

        /// <summary>
        /// Builds one row with the key styled k and the value styled v. Null with hideIfNull
        /// returns null instead of a row. Values are formatted by runtime type in the order tested:
        /// decimal as euro with two decimals, Enum by its description, DateTime as dd/MM/yyyy, bool
        /// as Yes/No, and anything else by ToString, so a count of 12 prints "12".
        /// </summary>
        private TableRow GetKeyValueRow(string key, object value, bool hideIfNull = false)
        {
            if (value == null && hideIfNull)
            {
                return null;
            }

            var row = new TableRow();
            row.Add(new TableCell(key).WithClass("k"));

            var cell = new TableCell();
            row.Add(cell);
            // A null value without hideIfNull, or an empty string, shows a dash styled nv.
            // hideIfNull never hides empty strings.
            if (value == null || value is string s && string.IsNullOrEmpty(s))
            {
                cell.WithClass("nv").Add("–");
            }
            else if (value is decimal d)
            {
                cell.WithClass("v").Add(string.Format(CultureInfo.CurrentCulture, "{0}{1:N02}", "€", d));
            }
            else if (value is Enum e)
            {
                cell.WithClass("v").Add(e.GetDescription());
            }
            else if (value is DateTime dt)
            {
                cell.WithClass("v").Add(dt.ToString("dd/MM/yyyy"));
            }
            else if (value is bool b)
            {
                cell.WithClass("v").Add(b ? "Yes" : "No");
            }
            else
            {
                cell.WithClass("v").Add(value.ToString());
            }
            return row;
        }
    }
}
