/*
 * Lists AEPN update actions as a titled five-column table, newest first. When an employee is
 * given, only that employee's actions are shown; otherwise every action in the context is shown,
 * titled with the employer's name.
 */
using System.Linq;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.Data.Documents
{
    public class AepnActionsDocument : FlowDocument
    {
        public AepnActionsDocument(Entities context, Employee employee = null)
        {
            // Starts from an unfiltered query so the optional employee filter can be appended to
            // the same variable.
            var query = context.AepnActions.Where(e => true);

            if (employee != null)
            {
                query = query.Where(e => e.Aepn.EmployeeId == employee.Id);
            }

            // Actions with the same date are ordered by AepnId, highest first.
            query = query.OrderByDescending(e => e.Date).ThenByDescending(e => e.AepnId);

            Add(
                DocumentUtilities.GetTitleParagraph(
                    employee?.FullName ?? context.Employer.Name,
                    "AEPN Update Log",
                    true,
                    false
                )
            );

            // The query is materialised with ToList before the projection formats dates as
            // dd/MM/yyyy HH:mm and fields by their description.
            Add(
                new Table(
                    new TableColumn[]
                    {
                        new TableColumn(0.24),
                        new TableColumn(0.16),
                        new TableColumn(0.28),
                        new TableColumn(0.16),
                        new TableColumn(0.16)
                    },
                    new TableRow("Employee", "Date applied", "Field", "Old value", "New value") { CellClassName = "th" },
                    query.ToList().Select(e => new TableRow(
                        e.Aepn.Employee.FullName,
                        e.Date.ToString("dd/MM/yyyy HH:mm"),
                        e.Field.GetDescription(),
                        e.OldValue,
                        e.NewValue
                    ))
                )
            );

            this.WithDefaultTableClasses().SetClasses(
                new Class<Table>("border-width:0 0 1 0;")
            );
        }
    }
}
