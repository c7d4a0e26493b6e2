/*
 * Renders the outcome of a PSR submission as a table. Consecutive items that share the same Result
 * are grouped under a heading row that counts them. A heading says accepted only for the exact,
 * case-sensitive Result "Accepted"; any other value is worded as rejected. Within a group,
 * repeated rows for the same employee blank the name and response cells, so one employee's several
 * codes sit under one name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.Data.Documents
{
    public class PsrResponseDocument : FlowDocument
    {
        public PsrResponseDocument(IEnumerable<PsrResponseItemData> data)
        {
            var table = new Table(new[]
            {
                new TableColumn(0.25),
                new TableColumn(0.22),
                new TableColumn(0.13),
                new TableColumn(0.40)
            });
            Add(table);
            table.AddHeader(new TableRow("Employee", "Response", "Code", "Description") { CellClassName = "th" });

            // index tracks the position in data so each group can be counted ahead of its rows; data
            // is enumerated again for every group, so it must give the same order on each pass.
            var index = 0;
            // Starts null, so the first item opens a group whenever its Result is not null.
            string lastResult = null;
            long lastEmployeeId = -1;
            foreach (var item in data)
            {
                if (!string.Equals(item.Result, lastResult, StringComparison.Ordinal))
                {
                    // Counts the run of equal Results from the current position. For example,
                    // Accepted, Accepted, Rejected gives 2 at the first item and 1 at the third,
                    // producing "2 employees were accepted" and "1 employee was rejected".
                    var numInGroup = data.Skip(index).TakeWhile(e => string.Equals(e.Result, item.Result, StringComparison.Ordinal)).Count();

                    if (string.Equals(item.Result, "Accepted", StringComparison.Ordinal))
                    {
                        table.Add(new TableRow(
                            new TableCell(new Paragraph($"{numInGroup} employee{(numInGroup == 1 ? string.Empty : "s")}"
                                    + $" {(numInGroup == 1 ? "was" : "were")} accepted by Revenue")
                                .WithStyles("font-size:16;")).WithClass("h2Cell").WithStyles("color:#3c763d")));
                    }
                    else
                    {
                        table.Add(new TableRow(
                            new TableCell(new Paragraph($"{numInGroup} employee{(numInGroup == 1 ? string.Empty : "s")}"
                                    + $" {(numInGroup == 1 ? "was" : "were")} rejected by Revenue")
                                .WithStyles("font-size:16;")).WithClass("h2Cell").WithStyles("color:#8a6d3b")));
                    }
                    // Reset so the first row under each new heading shows the employee's name,
                    // even if the previous group ended with the same employee.
                    lastEmployeeId = -1;
                }

                // Accepted rows put a placeholder in the Code cell and leave the Description cell
                // null. The no-errors class spans that placeholder over two columns.
                table.Add(new TableRow(
                    item.Employee.Id == lastEmployeeId ? new TableCell("\u00A0").WithStyles("border-width:0") : new TableCell(item.Employee.FullName),
                    item.Employee.Id == lastEmployeeId ? new TableCell("\u00A0").WithStyles("border-width:0") : new TableCell(item.Result),
                    string.Equals(item.Result, "Accepted", StringComparison.Ordinal) ? new TableCell("(No errors or warnings)").WithClass("no-errors") : new TableCell(item.Code),
                    string.Equals(item.Result, "Accepted", StringComparison.Ordinal) ? null : new TableCell(item.Description)));
                index++;
                lastResult = item.Result;
                lastEmployeeId = item.Employee.Id;
            }

            this.WithDefaultTableClasses().SetClasses(
                new Class<Paragraph>("h1", "margin:0;break-page-before:false;line-height:40;", true),
                new Class<Table>("border-width:0 0 1 0;"),
                new Class<TableCell>("h2Cell", "column-span:4;padding:10 0 5 0;"),
                new Class<TableCell>("no-errors", "column-span:2;color:#8d8e8f;"));
        }
    }
}
