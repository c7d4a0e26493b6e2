using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities.Documents;

namespace Belvovan.UK.BrightPay.Data.Documents
{
    /// <summary>
    /// The report of a CJRS claim: the employer's references, one row an employee with the
    /// employee's part of the claim, and the claim's totals.
    /// </summary>
    public class CjrsClaimReportDocument : FlowDocument
    {
        public CjrsClaimReportDocument(Entities context, CjrsClaim claim, List<Employee> employees)
        {
            Employer employer = context.Employer;
            AddRange(new Block[]
            {
                DocumentUtilities.GetTitleParagraph(employer.Name, "CJRS Claim Report", true, false),
                new Paragraph($"Claim period {claim.PeriodStartDate:dd/MM/yyyy} to {claim.PeriodEndDate:dd/MM/yyyy}").WithClass("lead"),
                new Table(
                    new[] { new TableColumn(0.5), new TableColumn(0.5) },
                    new[]
                    {
                        new TableRow("PAYE reference", employer.FullPayeReference),
                        new TableRow("Company registration number", employer.Crn),
                        new TableRow("Self assessment UTR", employer.Utr),
                        new TableRow("Corporation tax reference", employer.CotaxReference),
                        new TableRow("Number of employees furloughed", claim.NumberOfEmployees.ToString()),
                        new TableRow("Employment allowance in the claim period", claim.EmploymentAllowance.ToString("N02"))
                    }),
                new Paragraph("Employees").WithClass("h2"),
                new Table(
                    new[] { new TableColumn(0.2), new TableColumn(0.1), new TableColumn(0.1), new TableColumn(0.1), new TableColumn(0.1, "Right"), new TableColumn(0.1, "Right"), new TableColumn(0.1, "Right"), new TableColumn(0.1, "Right"), new TableColumn(0.1, "Right") },
                    new TableRow("Employee", "NI number", "Furlough start", "Furlough end", "Furlough pay", "Claimable pay", "Employer NICs", "Employer pension", "Total claim") { CellClassName = "th" },
                    employees.Select(e => new TableRow(e.FullName, e.NationalInsuranceNumber, e.CjrsEmployeeClaim.FurloughStartDate?.ToString("dd/MM/yyyy"), e.CjrsEmployeeClaim.FurloughEndDate?.ToString("dd/MM/yyyy"),
                        e.CjrsEmployeeClaim.FurloughPay.ToString("N02"), e.CjrsEmployeeClaim.ClaimableFurloughPay.ToString("N02"), e.CjrsEmployeeClaim.EmployerNic.ToString("N02"), e.CjrsEmployeeClaim.EmployerPension.ToString("N02"), e.CjrsEmployeeClaim.TotalClaim.ToString("N02"))),
                    new TableRow("Total", null, null, null, claim.TotalFurloughPay.ToString("N02"), claim.TotalClaimableFurloughPay.ToString("N02"), claim.TotalEmployerNic.ToString("N02"), claim.TotalEmployerPension.ToString("N02"), claim.TotalClaim.ToString("N02")) { CellClassName = "tf" })
            });

            DocumentUtilities.WithDefaultTableClasses(this);
        }
    }
}
