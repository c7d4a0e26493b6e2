/*
 * Builds a report document listing P2C updates for the chosen employees between two dates. The
 * constructor adds a title, queries the P2C actions into one list, then lays them out according to
 * the grouping. Each table gets its rows from GetRows, which turns every changed field of an
 * action into its own row. Style classes are applied last, after all the blocks have been added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.Data.Documents
{
    public class P2cActionsDocument : FlowDocument
    {
        /// <summary>
        /// The employer name for the title comes from the context. employeeIds limits which
        /// employees' actions appear.
        /// </summary>
        public P2cActionsDocument(Entities context, List<long> employeeIds, DateTime fromDate, DateTime toDate, P2cActionGrouping grouping)
        {
            // Title section
            this.AddRange(new Block[] {
                DocumentUtilities.GetTitleParagraph(context.Employer.Name, "P2C Update Log", true),
            });

            // Body section
            toDate = toDate.AddDays(1);
            // toDate was moved forward one day, so the strict "<" test still takes in every time
            // on the last chosen day. For example, for a range ending on the 31st, it keeps
            // actions up to 23:59 that day. Actions without an employee are dropped. Rows are
            // sorted newest first, and equal times are ordered by descending Id.
            List<P2cAction> actions = context.P2cActions
                .Where(e => e.Date >= fromDate && e.Date < toDate && e.EmployeeId != null && employeeIds.Contains(e.EmployeeId.Value))
                .OrderByDescending(e => e.Date).ThenByDescending(e => e.Id)
                .ToList();
            // If grouping matches none of the three branches, the document holds only the title.
            if (grouping == P2cActionGrouping.None)
            {
                // The column widths are relative weights, and the two value columns are
                // right-aligned.
                this.Add(new Table(
                    new TableColumn[] { new TableColumn(1.0, DocAlignment.Left), new TableColumn(1.2, DocAlignment.Left), new TableColumn(1.2, DocAlignment.Left), new TableColumn(1.8, DocAlignment.Left), new TableColumn(1.0, DocAlignment.Right), new TableColumn(1.0, DocAlignment.Right) },
                    new TableRow(new string[] { "Date updated", "Employee", "Updated in pay period", "Data item", "Old value", "New value" }) { CellClassName = "th" },
                    GetRows(actions)));
            }
            else if (grouping == P2cActionGrouping.Date)
            {
                // Distinct keeps the first appearance of each date. Because the list is sorted
                // newest first, the day sections also run newest first. Each heading shows the
                // day, the full month name and the year.
                foreach (DateTime date in actions.Select(e => e.Date.Date).Distinct())
                {
                    // Each section filters the whole list again by day, so rows inside it keep the
                    // newest-first order.
                    this.AddRange(new Block[]
                    {
                        new Paragraph(date.ToString("d MMMM yyyy")).WithClass("h2"),
                        new Table(
                            new TableColumn[] { new TableColumn(1.0, DocAlignment.Left), new TableColumn(1.2, DocAlignment.Left), new TableColumn(1.2, DocAlignment.Left), new TableColumn(1.8, DocAlignment.Left), new TableColumn(1.0, DocAlignment.Right), new TableColumn(1.0, DocAlignment.Right) },
                            new TableRow(new string[] { "Date updated", "Employee", "Updated in pay period", "Data item", "Old value", "New value" }) { CellClassName = "th" },
                            GetRows(actions.Where(e => e.Date.Date == date)))
                    });
                }
            }
            else if (grouping == P2cActionGrouping.Employee)
            {
                // Employees are de-duplicated using Employee's equality and sorted by FullName.
                // The heading, however, is built from Name and Surname.
                foreach (Employee employee in actions.Select(e => e.Employee).Distinct().OrderBy(e => e.FullName))
                {
                    // Rows are chosen by comparing Employee with ==, the same object test that
                    // pairs each action with its section.
                    this.AddRange(new Block[]
                    {
                        new Paragraph(employee.Name + " " + employee.Surname).WithClass("h2"),
                        new Table(
                            new TableColumn[] { new TableColumn(1.0, DocAlignment.Left), new TableColumn(1.2, DocAlignment.Left), new TableColumn(1.2, DocAlignment.Left), new TableColumn(1.8, DocAlignment.Left), new TableColumn(1.0, DocAlignment.Right), new TableColumn(1.0, DocAlignment.Right) },
                            new TableRow(new string[] { "Date updated", "Employee", "Updated in pay period", "Data item", "Old value", "New value" }) { CellClassName = "th" },
                            GetRows(actions.Where(e => e.Employee == employee)))
                    });
                }
            }

            // Runs after the body is built, so the default table classes and these named styles
            // cover the whole document.
            this.WithDefaultTableClasses()
                .SetClasses(new Class[]
                {
                    new Class<BlockContainer>("lead-container", "margin:0 0 25 0;padding:7 15;background-color:#d9edf7;border-width:1;border-color:#d9edf7;text-align:center;"),
                    new Class<Paragraph>("lead", "margin:0"),
                    new Class<Inline>("fieldName", "font-weight:bold"),
                    new Class<Inline>("fieldValue", "font-weight:bold")
                });
        }

        /// <summary>
        /// This is an iterator, so rows are produced only when the sequence is enumerated. An
        /// action with no fields adds no rows. An action with three fields adds three rows that
        /// repeat its date, employee and period.
        /// </summary>
        public IEnumerable<TableRow> GetRows(IEnumerable<P2cAction> actions)
        {
            foreach (P2cAction action in actions)
            {
                foreach (P2cActionField field in action.Fields)
                {
                    // The date uses day/month/year with a 24-hour time.
                    yield return new TableRow(new string[] {
                        action.Date.ToString("dd/MM/yyyy HH:mm"),
                        action.Employee.Name + " " + action.Employee.Surname,
                        action.PeriodName,
                        field.Name,
                        field.OldValue,
                        field.NewValue
                    });
                }
            }
        }
    }
}
