/*
 * Renders response items into one four-column table, grouped into consecutive runs of the same
 * Result value. Each run opens with a full-width heading that counts the distinct employees in it.
 * Consecutive rows for the same employee blank out the repeated name and result. Grouping follows
 * input order, so the order of the data decides how runs and repeated names fall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.Data.Documents
{
    public class AecsResponseDocument : FlowDocument
    {
        public AecsResponseDocument(IEnumerable<AecsResponseItemData> data)
        {
            var table = new Table(
                new TableColumn(0.25),
                new TableColumn(0.22),
                new TableColumn(0.13),
                new TableColumn(0.40)
            );
            Add(table);

            table.AddHeader(
                new TableRow(
                    "Employee",
                    "Response",
                    "Code",
                    "Description"
                ) { CellClassName = "th" }
            );

            // result and employeeId hold the previous row's values. index is the current position,
            // used for counting ahead.
            string result = null;
            long employeeId = -1;
            var index = 0;

            foreach (var item in data)
            {
                if (!string.Equals(item.Result, result, StringComparison.Ordinal))
                {
                    // Counts distinct employee IDs in the run starting at this row. For example,
                    // rows for employees 1, 1 and 2 followed by a different result give 2, printed
                    // as "2 employees were accepted by NAERSA".
                    var count = data.Skip(index).TakeWhile(e => string.Equals(e.Result, item.Result, StringComparison.Ordinal)).Select(e => e.Employee.Id).Distinct().Count();
                    // Any result other than Accepted is worded as rejected.
                    if (string.Equals(item.Result, "Accepted", StringComparison.Ordinal))
                    {
                        table.Add(
                            new TableRow(
                                new TableCell(
                                    new Paragraph(
                                        $"{count} employee{(count == 1 ? string.Empty : "s")} {(count == 1 ? "was" : "were")} accepted by NAERSA"
                                    ).WithStyles("font-size:16;")
                                ).WithClass("h2Cell").WithStyles("color:#3c763d")
                            )
                        );
                    }
                    else
                    {
                        table.Add(
                            new TableRow(
                                new TableCell(
                                    new Paragraph(
                                        $"{count} employee{(count == 1 ? string.Empty : "s")} {(count == 1 ? "was" : "were")} rejected by NAERSA"
                                    ).WithStyles("font-size:16;")
                                ).WithClass("h2Cell").WithStyles("color:#8a6d3b")
                            )
                        );
                    }

                    // Resetting makes the first row after a heading always show the employee, even
                    // if the same employee ended the previous run.
                    employeeId = -1;
                }

                // For Accepted rows, a no-errors cell spanning two columns takes the place of code
                // and description, and null is passed for the last cell.
                table.Add(
                    new TableRow(
                        item.Employee.Id == employeeId ? new TableCell("\u00A0").WithStyles("border-width:0") : new TableCell(item.Employee.FullName),
                        item.Employee.Id == employeeId ? new TableCell("\u00A0").WithStyles("border-width:0") : new TableCell(item.Result),
                        string.Equals(item.Result, "Accepted", StringComparison.Ordinal) ? new TableCell("(No errors or warnings)").WithClass("no-errors") : new TableCell(item.Code),
                        string.Equals(item.Result, "Accepted", StringComparison.Ordinal) ? null : new TableCell(item.Description)
                    )
                );

                index++;
                result = item.Result;
                employeeId = item.Employee.Id;
            }

            this
                .WithDefaultTableClasses()
                .SetClasses(
                    new Class<Paragraph>("h1", "margin:0;break-page-before:false;line-height:40;", true),
                    new Class<Table>("border-width:0 0 1 0;"),
                    new Class<TableCell>("h2Cell", "column-span:4;padding:10 0 5 0;", false),
                    new Class<TableCell>("no-errors", "column-span:2;color:#8d8e8f;", false)
                );
        }
    }
}
