/*
 * Builds an RPN update log of field changes, newest first, for one employee when one is given and
 * for every employee otherwise.
 */
using System.Linq;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.Data.Documents
{
    public class RpnActionsDocument : FlowDocument
    {
        public RpnActionsDocument(Entities context, Employee employee = null)
        {
            // The always-true Where turns the source into a query variable, so the optional
            // employee filter and the ordering can be reassigned onto it.
            var query = context.RpnActions.Where(e => true);
            if (employee != null)
            {
                query = query.Where(e => e.Rpn.EmployeeId == employee.Id);
            }
            // Entries that share a date are ordered by RpnId, highest first.
            query = query.OrderByDescending(e => e.Date).ThenByDescending(e => e.RpnId);

            // The title names the employee when the log is filtered, and the employer otherwise.
            Add(DocumentUtilities.GetTitleParagraph(employee?.FullName ?? context.Employer.Name, "RPN Update Log"));
            // The query runs at ToList, so the row projection, including GetDescription, works
            // over the loaded list.
            Add(new Table(new[]
                {
                    new TableColumn(0.24),
                    new TableColumn(0.16),
                    new TableColumn(0.28),
                    new TableColumn(0.16),
                    new TableColumn(0.16)
                },
                new TableRow("Employee", "Date applied", "Field", "Old value", "New value") { CellClassName = "th" },
                query.ToList().Select(e => new TableRow(e.Rpn.Employee.FullName, e.Date.ToString("dd/MM/yyyy HH:mm"), e.Field.GetDescription(), e.OldValue, e.NewValue))
            ));

            this.WithDefaultTableClasses().SetClasses(new Class<Table>("border-width:0 0 1 0;"));
        }
    }
}
