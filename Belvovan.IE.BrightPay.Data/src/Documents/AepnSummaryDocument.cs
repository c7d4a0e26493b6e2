using System.Linq;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.Data.Documents
{
    /// <summary>
    /// One AEPN as a key/value table: whom it is for, when it was issued and downloaded, and the
    /// enrolment and contribution rates it gives.
    /// </summary>
    public class AepnSummaryDocument : FlowDocument
    {
        public AepnSummaryDocument(Aepn aepn)
        {
            var result = aepn.AepnResult;

            TableRow Row(string key, string value) => new TableRow(new TableCell(key).WithClass("k"), string.IsNullOrEmpty(value) ? new TableCell("–").WithClass("nv") : new TableCell(value).WithClass("v"));

            Add(new Table(new[] { new TableColumn(0.4), new TableColumn(0.6) }, new[]
            {
                Row("Employee", aepn.GetEmployeeFullName()),
                Row("PPS number", result.EmployeePpsNumber),
                Row("Employment ID", result.EmploymentId),
                Row("AEPN number", result.AepnNumber.ToString()),
                Row("Issue date", result.IssueDate.ToString("d MMMM yyyy")),
                Row("Downloaded", result.DownloadDateTime.ToLocalTime().ToString("d MMMM yyyy HH:mm")),
                Row("Enrolment status", result.EnrolmentStatus.GetDescription()),
                Row("Enrolment date", result.EnrolmentDate?.ToString("d MMMM yyyy")),
                Row("Employee contribution rate", result.EmployeeContributionRate.ToString("#,0.####") + "%"),
                Row("Employer contribution rate", result.EmployerContributionRate.ToString("#,0.####") + "%")
            }.ToList()).WithClass("st"));

            this.WithDefaultTableClasses().WithClasses(
                new Class<TableCell>("k", "font-style:italic;color:#444444;"),
                new Class<TableCell>("v", "font-weight:600"),
                new Class<TableCell>("nv", "color:#7f7f7f"));
        }
    }
}
