using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities.Documents;

namespace Belvovan.UK.BrightPay.Data.Dps
{
    /// <summary>
    /// The coding notices retrieved and still open, one row a notice.
    /// </summary>
    public class EmployeeCodingNoticesDocument : FlowDocument
    {
        public EmployeeCodingNoticesDocument(Entities context, IEnumerable<EmployeeCodingNotice> notices)
        {
            AddRange(new Block[]
            {
                DocumentUtilities.GetTitleParagraph(context.Employer.Name, "Employee Coding Notices", true, false),
                new Table(
                    new[] { new TableColumn(0.08), new TableColumn(0.08, "Right"), new TableColumn(0.12), new TableColumn(0.22), new TableColumn(0.12), new TableColumn(0.3), new TableColumn(0.08) },
                    new TableRow("Type", "No.", "Issued", "Employee", "NI number", "Notice", "Actionable") { CellClassName = "th" },
                    notices.Select(e => new TableRow(e.Type.ToString(), e.SequenceNumber.ToString(), e.IssueDate.ToString("dd/MM/yyyy"), e.EmployeeName, e.NationalInsuranceNumber, e.Description, e.IsActionable ? "Yes" : "No")))
            });

            DocumentUtilities.WithDefaultTableClasses(this);
        }
    }

    /// <summary>
    /// The coding notices applied or ignored, issued or actioned from a date (all when null) up to
    /// a date.
    /// </summary>
    public class EmployeeCodingNoticeActionsDocument : FlowDocument
    {
        public EmployeeCodingNoticeActionsDocument(Entities context, IEnumerable<EmployeeCodingNoticeAction> actions, DateTime? fromDate, DateTime toDate)
        {
            AddRange(new Block[]
            {
                DocumentUtilities.GetTitleParagraph(context.Employer.Name, "Employee Coding Notices", true, false),
                new Paragraph((fromDate.HasValue ? fromDate.Value.ToString("dd/MM/yyyy") + " to " : "Up to ") + toDate.ToString("dd/MM/yyyy")).WithClass("lead"),
                new Table(
                    new[] { new TableColumn(0.08), new TableColumn(0.08, "Right"), new TableColumn(0.12), new TableColumn(0.2), new TableColumn(0.32), new TableColumn(0.1), new TableColumn(0.1) },
                    new TableRow("Type", "No.", "Issued", "Employee", "Notice", "Action", "Date") { CellClassName = "th" },
                    actions.Select(e => new TableRow(e.Type.ToString(), e.SequenceNumber.ToString(), e.IssueDate.ToString("dd/MM/yyyy"), e.EmployeeName, e.Description, e.IsIgnored ? "Ignored" : "Applied", e.ActionDate.ToString("dd/MM/yyyy"))))
            });

            DocumentUtilities.WithDefaultTableClasses(this);
        }
    }
}
