/*
 * Builds a printable summary of each employee's starting year-to-date payroll figures for one
 * employer, as a flow document. The constructor assembles every block in one pass: a title, a lead
 * paragraph, then five sections for payments, tax and loans, National Insurance, pensions and net
 * amounts. Each section is a heading paragraph followed by a table with a header row, per-employee
 * rows and a total row. Default table classes are applied only after all blocks are in place.
 * Every figure is formatted with "N02", which gives two decimals and group separators in the
 * current culture, so 1234.5 becomes "1,234.50" under an English culture.
 */
using System.Collections.Generic;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities.Documents;

namespace Belvovan.UK.BrightPay.Data.Documents
{
	/// <summary>
	/// A document whose whole content is fixed when it is constructed. It has no other members, so
	/// the employer and employee data are read once and are not kept afterwards.
	/// </summary>
	public class MidYearStartSummaryDocument : FlowDocument
	{
		/// <summary>
		/// Both arguments must be non-null, because employer.Name is read and the LINQ calls on
		/// employees throw on null. An empty list is allowed: each Sum over no items gives zero.
		/// Each table then has only its header row and a total row of 0.00 values. The list is
		/// enumerated once per column for the totals, so it should not change while the constructor
		/// runs.
		/// </summary>
		public MidYearStartSummaryDocument(Employer employer, List<Employee> employees)
		{
			// Blocks are added in array order. Each table passes its column definitions, the
			// header row marked "th", the employee rows and the total row marked "tf". In the tax
			// table, the tax code gets " w1m1" appended only when IsPeriodOneBasis is true;
			// concatenating null otherwise leaves the code unchanged. The total row puts null in
			// that column because codes cannot be summed. The National Insurance table uses
			// SelectMany, so an employee gets one row per entry in
			// StartingNationalInsuranceTableSummaries and the name repeats on each row. An
			// employee with no entries gets no row at all.
			AddRange(new Block[]
			{
				DocumentUtilities.GetTitleParagraph(employer.Name, "Mid Year Start Summary", true, false),
				new Paragraph("The following starting cumulative amounts are recorded for each employee. They represent the 2025/26 'year to date' totals prior to any payroll being processed in BrightPay.").WithClass("lead"),

				//Payments table
				new Paragraph("Payments").WithClass("h2"),
				new Table(
					new[]
					{
						new TableColumn(0.2),
						new TableColumn(0.1, "Right"),
						new TableColumn(0.1, "Right"),
						new TableColumn(0.1, "Right"),
						new TableColumn(0.1, "Right"),
						new TableColumn(0.1, "Right"),
						new TableColumn(0.1, "Right"),
						new TableColumn(0.1, "Right"),
						new TableColumn(0.1, "Right"),
						new TableColumn(0.1, "Right"),
					},
					new TableRow(new[] { "Employee", "Taxable benefits", "SSP", "SMP", "SPP", "SAP", "ShPP", "SPBP", "SNCP", "Gross pay" }) { CellClassName = "th" },
					employees.Select(e => new TableRow(new[] { e.FullName, e.StartingCumulativeBenefitsCashEquivalent.ToString("N02"), e.StartingCumulativeStatutorySickPay.ToString("N02"), e.StartingCumulativeStatutoryMaternityPay.ToString("N02"), e.StartingCumulativeStatutoryPaternityPay.ToString("N02"), e.StartingCumulativeStatutoryAdoptionPay.ToString("N02"), e.StartingCumulativeStatutorySharedParentalPay.ToString("N02"), e.StartingCumulativeStatutoryParentalBereavementPay.ToString("N02"), e.StartingCumulativeStatutoryNeonatalCarePay.ToString("N02"), e.StartingCumulativeGrossPay.ToString("N02") })),
					new TableRow(new[] { "Total", employees.Sum(e => e.StartingCumulativeBenefitsCashEquivalent).ToString("N02"), employees.Sum(e => e.StartingCumulativeStatutorySickPay).ToString("N02"), employees.Sum(e => e.StartingCumulativeStatutoryMaternityPay).ToString("N02"), employees.Sum(e => e.StartingCumulativeStatutoryPaternityPay).ToString("N02"), employees.Sum(e => e.StartingCumulativeStatutoryAdoptionPay).ToString("N02"), employees.Sum(e => e.StartingCumulativeStatutorySharedParentalPay).ToString("N02"), employees.Sum(e => e.StartingCumulativeStatutoryParentalBereavementPay).ToString("N02"), employees.Sum(e => e.StartingCumulativeStatutoryNeonatalCarePay).ToString("N02"), employees.Sum(e => e.StartingCumulativeGrossPay).ToString("N02") }) { CellClassName = "tf" }
				),

				//Tax and Student/Postgraduate Loan table
				new Paragraph("Tax and Student/Postgraduate Loan").WithClass("h2"),
				new Table(
					new[]
					{
						new TableColumn(0.2),
						new TableColumn(0.16),
						new TableColumn(0.16, "Right"),
						new TableColumn(0.16, "Right"),
						new TableColumn(0.16, "Right"),
						new TableColumn(0.16, "Right"),
						new TableColumn(0.16, "Right"),
					},
					new TableRow(new[] { "Employee", "Tax code", "Taxable pay", "Free pay", "Tax", "Student Loan", "Postgraduate Loan" }) { CellClassName = "th" },
					employees.Select(e => new TableRow(new[] { e.FullName, e.TaxCode + (e.IsPeriodOneBasis ? " w1m1" : null), e.StartingCumulativeTaxablePay.ToString("N02"), e.StartingCumulativeFreePay.ToString("N02"), e.StartingCumulativeTax.ToString("N02"), e.StartingCumulativeStudentLoanDeduction.ToString("N02"), e.StartingCumulativePostgraduateLoanDeduction.ToString("N02") })),
					new TableRow(new[] { "Total", null, employees.Sum(e => e.StartingCumulativeTaxablePay).ToString("N02"), employees.Sum(e => e.StartingCumulativeFreePay).ToString("N02"), employees.Sum(e => e.StartingCumulativeTax).ToString("N02"), employees.Sum(e => e.StartingCumulativeStudentLoanDeduction).ToString("N02"), employees.Sum(e => e.StartingCumulativePostgraduateLoanDeduction).ToString("N02") }) { CellClassName = "tf" }
				),

				//National insurance table
				new Paragraph("National Insurance").WithClass("h2"),
				new Table(
					new[]
					{
						new TableColumn(0.2),
						new TableColumn(0.07, "Center"),
						new TableColumn(0.09125, "Right"),
						new TableColumn(0.09125, "Right"),
						new TableColumn(0.09125, "Right"),
						new TableColumn(0.09125, "Right"),
						new TableColumn(0.09125, "Right"),
						new TableColumn(0.09125, "Right"),
						new TableColumn(0.09125, "Right"),
						new TableColumn(0.09125, "Right"),
						new TableColumn(0.09125, "Right"),
					},
					new TableRow(new[] { "Employee", "Table", "Gross earnings", "Earnings to LEL", "Earnings from LEL to PT", "Earnings from PT to UEL", "Earnings from LEL to ST", "Earnings from ST to (A/F/V)UST", "Employer NICs", "Employee NICs", "Combined NICs" }) { CellClassName = "th" },
					employees.SelectMany(e => e.StartingNationalInsuranceTableSummaries.Select(f => new TableRow(new[] { e.FullName, f.NationalInsuranceTable.ToString(), f.NicablePay.ToString("N02"), f.EarningsToLel.ToString("N02"), f.EarningsFromLelToPt.ToString("N02"), f.EarningsFromPtToUel.ToString("N02"), f.EarningsFromLelToSt.ToString("N02"), f.EarningsFromStToUst.ToString("N02"), (f.TotalNIContribution - f.EmployeeNIContribution).ToString("N02"), f.EmployeeNIContribution.ToString("N02"), f.TotalNIContribution.ToString("N02") }))),
					new TableRow(new[] { "Total", null, employees.Sum(e => e.StartingNationalInsuranceTableSummaries.Sum(f => f.NicablePay)).ToString("N02"), employees.Sum(e => e.StartingNationalInsuranceTableSummaries.Sum(f => f.EarningsToLel)).ToString("N02"), employees.Sum(e => e.StartingNationalInsuranceTableSummaries.Sum(f => f.EarningsFromLelToPt)).ToString("N02"), employees.Sum(e => e.StartingNationalInsuranceTableSummaries.Sum(f => f.EarningsFromPtToUel)).ToString("N02"), employees.Sum(e => e.StartingNationalInsuranceTableSummaries.Sum(f => f.EarningsFromLelToSt)).ToString("N02"), employees.Sum(e => e.StartingNationalInsuranceTableSummaries.Sum(f => f.EarningsFromStToUst)).ToString("N02"), employees.Sum(e => e.StartingNationalInsuranceTableSummaries.Sum(f => (f.TotalNIContribution - f.EmployeeNIContribution))).ToString("N02"), employees.Sum(e => e.StartingNationalInsuranceTableSummaries.Sum(f => f.EmployeeNIContribution)).ToString("N02"), employees.Sum(e => e.StartingNationalInsuranceTableSummaries.Sum(f => f.TotalNIContribution)).ToString("N02") }) { CellClassName = "tf" }
				),

				//Pension table
				new Paragraph("Pensions").WithClass("h2"),
				new Table(
					new[]
					{
						new TableColumn(0.2),
						new TableColumn(0.1333, "Right"),
						new TableColumn(0.1333, "Right"),
						new TableColumn(0.1333, "Right"),
						new TableColumn(0.1333, "Right"),
						new TableColumn(0.1333, "Right"),
						new TableColumn(0.1333, "Right"),
					},
					new TableRow(new[] { "Employee", "Employee pensionable pay", "Employee pension", "Employee pension (AVCs)", "Employer pensionable pay", "Employer pension", "Total pension" }) { CellClassName = "th" },
					employees.Select(e => new TableRow(new[] { e.FullName, e.StartingCumulativeEmployeePensionablePay.ToString("N02"), e.StartingCumulativeEmployeePension.ToString("N02"), e.StartingCumulativeEmployeeAdditionalVoluntaryPension.ToString("N02"), e.StartingCumulativeEmployerPensionablePay.ToString("N02"), e.StartingCumulativeEmployerPension.ToString("N02"), (e.StartingCumulativeEmployeePension + e.StartingCumulativeEmployerPension).ToString("N02") })),
					new TableRow(new[] { "Total", employees.Sum(e => e.StartingCumulativeEmployeePensionablePay).ToString("N02"), employees.Sum(e => e.StartingCumulativeEmployeePension).ToString("N02"), employees.Sum(e => e.StartingCumulativeEmployeeAdditionalVoluntaryPension).ToString("N02"), employees.Sum(e => e.StartingCumulativeEmployerPensionablePay).ToString("N02"), employees.Sum(e => e.StartingCumulativeEmployerPension).ToString("N02"), employees.Sum(e => e.StartingCumulativeEmployeePension + e.StartingCumulativeEmployerPension).ToString("N02") }) { CellClassName = "tf" }
				),

				//Net table
				new Paragraph("Net amounts").WithClass("h2"),
				new Table(
					new[]
					{
						new TableColumn(0.2),
						new TableColumn(0.2666, "Right"),
						new TableColumn(0.2666, "Right"),
						new TableColumn(0.2666, "Right"),
					},
					new TableRow(new[] { "Employee", "Net pay", "Take-home pay", "Cost to employer" }) { CellClassName = "th" },
					employees.Select(e => new TableRow(new[] { e.FullName, e.StartingCumulativeNetPay.ToString("N02"), e.StartingCumulativePay.ToString("N02"), e.StartingCumulativeCostToEmployer.ToString("N02") })),
					new TableRow(new[] { "Total", employees.Sum(e => e.StartingCumulativeNetPay).ToString("N02"), employees.Sum(e => e.StartingCumulativePay).ToString("N02"), employees.Sum(e => e.StartingCumulativeCostToEmployer).ToString("N02") }) { CellClassName = "tf" }
				)
			});

			// This runs after AddRange, so it sees the tables already in the document. Applying it
			// earlier would leave the tables added afterwards without its classes.
			DocumentUtilities.WithDefaultTableClasses(this);
		}
	}
}
