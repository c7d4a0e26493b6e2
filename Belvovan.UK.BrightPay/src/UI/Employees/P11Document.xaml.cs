/*
 * Builds a year-to-date payroll record for one employee as a WPF flow document, filling named runs
 * and table row groups defined in the XAML. The constructor writes employer and employee header
 * details first. It then adds one row per closed payslip to the NIC, statutory payments and tax
 * tables, which for one employer profile are preceded by an opening "Mid Year Start" row. Last
 * come the year totals, the per-NI-table summaries and the pay-and-tax totals. Every plain cell
 * goes through AddCell, which picks its formatting from the value's runtime type.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Belvovan.UK.BrightPay.Data;
using IPayslipOrEmployee = Belvovan.UK.BrightPay.Data.IPayslipOrEmployee;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// Interaction logic for P11Document.xaml
    /// </summary>
    public partial class P11Document
    {
        /// <summary>
        /// Builds the whole document at once. FindResource throws if a named style is missing, so
        /// the XAML must define "NumberParagraph" and "FooterTableCell".
        /// </summary>
        public P11Document(Employee employee)
	    {
		    InitializeComponent();
		    // Runs before any P14_ property is read further down, because the footer and totals
		    // rows take their values from those properties.
		    employee.CalculateP14Values();

		    // Uses the most recently closed payslip if one exists. The null-coalescing falls back
		    // to the employee itself, so the student loan plan and the previous-employment figures
		    // always have a source.
		    var payslipOrEmployee = (IPayslipOrEmployee)employee.GetMostRecentlyClosedPayslip() ?? employee;
		    var entities = employee.Context;

		    _employerNameRun.Text = entities.Employer.Name;
		    // The dash is the placeholder for a missing value in header fields. Name-type fields
		    // are assigned as they are, without the placeholder.
		    _employerHmrcOfficeNameRun.Text = entities.Employer.HmrcOfficeName ?? "–";
		    _employerPayeOfficeNumberRun.Text = entities.Employer.EmployerPayeOfficeNumber;
		    _employerPayeReferenceNumberRun.Text = entities.Employer.EmployerPayeReferenceNumber;

		    _nameRun.Text = employee.Name;
		    _middleNameRun.Text = employee.MiddleName;
		    _surnameRun.Text = employee.Surname;
		    _nationalInsuranceNumberRun.Text = employee.NationalInsuranceNumber ?? "–";
		    _dateOfBirthRun.Text = employee.DateOfBirth != null ? employee.DateOfBirth.Value.ToString("d MMMM, yyyy") : "–";
		    _worksNumberRun.Text = employee.WorksNumber ?? "–";
		    _genderRun.Text = employee.GenderName;
		    _startDateRun.Text = employee.StartDate != null ? employee.StartDate.Value.ToString("d MMMM, yyyy") : "–";
		    _leaveDateRun.Text = employee.LeaveDate != null ? employee.LeaveDate.Value.ToString("d MMMM, yyyy") : "–";
		    // Shows the plan only when the employee is deductable now or any closed payslip was.
		    // The plan itself is read from payslipOrEmployee, not from the matching payslip.
		    _studentLoanPlanRun.Text = employee.IsStudentLoanDeductableAndInRange() || employee.Payslips.Any(e => !e.IsOpen && e.IsStudentLoanDeductableAndInRange()) ? payslipOrEmployee.StudentLoanPlan.GetShortDescription() : "–";
		    // ReSharper disable once StringLiteralTypo
            var periodTypeString = employee.PeriodType != null ? employee.PeriodType.Name : "Period";
            // One string fills three runs as-is and two runs in lower case. When PeriodType is
            // null it falls back to "Period" / "period".
            _periodTypeRun1.Text = _periodTypeRun2.Text = _periodTypeRun3.Text = periodTypeString;
		    _periodTypeRun4.Text = _periodTypeRun5.Text = periodTypeString.ToLower();

		    // Opening rows exist only for this profile. They are added before the payslip loop, so
		    // they become the first data row of each of the three tables.
		    if (employee.Context.Employer.Profile == EmployerProfile.ClosedViaRolsRtiFile)
		    {
			    var starterRow = new TableRow();
			    NicDataRowGroup.Rows.Add(starterRow);

			    AddCell(starterRow, "Mid Year Start");
			    // The empty seed makes the result start with ", ". For example, tables X and Y
			    // give ", X, Y", which the next line trims to "X, Y". An empty list gives "",
			    // which has no prefix to trim.
			    var nationalInsuranceTables = employee.StartingNationalInsuranceTableSummaries.Aggregate(string.Empty, (current, tableSummary) => current + ", " + tableSummary.NationalInsuranceTable);
			    AddCell(starterRow, nationalInsuranceTables.StartsWith(", ") ? nationalInsuranceTables.Substring(2) : nationalInsuranceTables);
			    AddCell(starterRow, employee.StartingNationalInsuranceTableSummaries.Sum(e => e.EarningsToLel));
			    AddCell(starterRow, employee.StartingNationalInsuranceTableSummaries.Sum(e => e.EarningsFromLelToPt));
			    AddCell(starterRow, employee.StartingNationalInsuranceTableSummaries.Sum(e => e.EarningsFromPtToUel));
			    AddCell(starterRow, employee.StartingNationalInsuranceTableSummaries.Sum(e => e.TotalNIContribution));
			    AddCell(starterRow, employee.StartingNationalInsuranceTableSummaries.Sum(e => e.EmployeeNIContribution));
			    AddCell(starterRow, employee.StartingCumulativeStudentLoanDeduction);

			    var statutoryPaymentsStarterRow = new TableRow();
			    StatutoryPaymentsDataRowGroup.Rows.Add(statutoryPaymentsStarterRow);
			    AddCell(statutoryPaymentsStarterRow, "Mid Year Start");
			    AddCell(statutoryPaymentsStarterRow, employee.StartingCumulativeStatutorySickPay);
			    AddCell(statutoryPaymentsStarterRow, employee.StartingCumulativeStatutoryMaternityPay);
			    AddCell(statutoryPaymentsStarterRow, employee.StartingCumulativeStatutoryPaternityPay);
			    AddCell(statutoryPaymentsStarterRow, employee.StartingCumulativeStatutoryAdoptionPay);
			    AddCell(statutoryPaymentsStarterRow, employee.StartingCumulativeStatutorySharedParentalPay);

			    var taxStarterRow = new TableRow();
			    TaxDataRowGroup.Rows.Add(taxStarterRow);
			    AddCell(taxStarterRow, "Mid Year Start");
			    AddCell(taxStarterRow, String.Format("{0}{1}", employee.TaxCode, employee.IsPeriodOneBasis ? " w1m1" : ""));
			    // The "-" placeholders keep this row at twelve cells, matching the payslip tax
			    // rows, so the columns line up.
			    AddCell(taxStarterRow, "-");
			    // The opening taxable pay includes pay from previous employment. Unlike the
			    // payslip rows, the taxable-minus-free figure below is not clamped at zero.
			    AddCell(taxStarterRow, employee.StartingCumulativeTaxablePay + employee.PreviousEmploymentCumulativePay);
			    AddCell(taxStarterRow, employee.StartingCumulativeFreePay);
			    AddCell(taxStarterRow, "-");
			    AddCell(taxStarterRow, employee.StartingCumulativeTaxablePay + employee.PreviousEmploymentCumulativePay - employee.StartingCumulativeFreePay);
			    AddCell(taxStarterRow, employee.StartingCumulativeTax + employee.PreviousEmploymentCumulativeTax);
			    AddCell(taxStarterRow, "-");
			    AddCell(taxStarterRow, "-");
			    AddCell(taxStarterRow, "-");
			    AddCell(taxStarterRow, "-");
		    }

		    // Open payslips are left out. The rest are ordered by period end date, earliest first,
		    // so rows read chronologically.
		    var payslips = employee.Payslips.Where(e => !e.IsOpen).OrderBy(e => e.Period.EndDate);
		    foreach (var payslip in payslips)
		    {

			    var nicTableRow = new TableRow();
			    NicDataRowGroup.Rows.Add(nicTableRow);

			    AddCell(nicTableRow, payslip.Period.Type.Name + " " + payslip.Period.Number);
			    // When an adjusted table differs from the original, the cell is built by hand: the
			    // original is struck through and the adjusted value follows. AddCell can only
			    // produce a single plain run.
			    if (payslip.AdjustedNationalInsuranceTable != null && payslip.AdjustedNationalInsuranceTable.Value != payslip.NationalInsuranceTable)
			    {
				    var nationalInsuranceTableCell = new TableCell();
				    nicTableRow.Cells.Add(nationalInsuranceTableCell);
				    var paragraph = new Paragraph();
				    nationalInsuranceTableCell.Blocks.Add(paragraph);
				    var mtpRun = new Run { Text = payslip.NationalInsuranceTable.ToString() };
				    mtpRun.TextDecorations.Add(new TextDecoration(TextDecorationLocation.Strikethrough, null, 0, TextDecorationUnit.FontRecommended, TextDecorationUnit.FontRecommended));
				    paragraph.Inlines.Add(mtpRun);
				    paragraph.Inlines.Add(new Run { Text = " " + payslip.AdjustedNationalInsuranceTable.Value });
			    }
			    else
			    {
				    AddCell(nicTableRow, payslip.NationalInsuranceTable.ToString());
			    }
			    AddCell(nicTableRow, payslip.EarningsToLel);
			    AddCell(nicTableRow, payslip.EarningsFromLelToPt);
			    AddCell(nicTableRow, payslip.EarningsFromPtToUel);
			    // The adjusted branch shows two hand-built cells. The total cell strikes
			    // EmployeeNIContributionMinusRefund plus employer NIC and follows it with the
			    // adjusted value plus employer NIC. The employee cell does the same without the
			    // employer part.
			    if (payslip.AdjustedEmployeeNIContribution != null && payslip.AdjustedEmployeeNIContribution.Value != payslip.EmployeeNIContribution)
			    {
				    var amountCell = new TableCell();
				    nicTableRow.Cells.Add(amountCell);
				    // Applies the same style AddCell gives decimals, so these numbers match the
				    // other numeric cells. "N02" gives two decimals with group separators in the
				    // current culture, e.g. 1234.5 gives "1,234.50" under en-GB.
				    var paragraph = new Paragraph() { Style = (Style)FindResource("NumberParagraph") };
				    amountCell.Blocks.Add(paragraph);
				    var mtpRun = new Run { Text = (payslip.EmployeeNIContributionMinusRefund + payslip.EmployerNIContribution).ToString("N02") };
				    mtpRun.TextDecorations.Add(new TextDecoration(TextDecorationLocation.Strikethrough, null, 0, TextDecorationUnit.FontRecommended, TextDecorationUnit.FontRecommended));
				    paragraph.Inlines.Add(mtpRun);
				    paragraph.Inlines.Add(new Run { Text = " " + (payslip.AdjustedEmployeeNIContribution.Value + payslip.EmployerNIContribution).ToString("N02") });

				    amountCell = new TableCell();
				    nicTableRow.Cells.Add(amountCell);
				    paragraph = new Paragraph() { Style = (Style)FindResource("NumberParagraph") };
				    amountCell.Blocks.Add(paragraph);
				    mtpRun = new Run { Text = payslip.EmployeeNIContributionMinusRefund.ToString("N02") };
				    mtpRun.TextDecorations.Add(new TextDecoration(TextDecorationLocation.Strikethrough, null, 0, TextDecorationUnit.FontRecommended, TextDecorationUnit.FontRecommended));
				    paragraph.Inlines.Add(mtpRun);
				    paragraph.Inlines.Add(new Run { Text = " " + payslip.AdjustedEmployeeNIContribution.Value.ToString("N02") });

			    }
			    else
			    {
				    AddCell(nicTableRow, (payslip.EmployeeNIContribution + payslip.EmployerNIContribution));
				    AddCell(nicTableRow, payslip.EmployeeNIContribution);
			    }
			    AddCell(nicTableRow, payslip.StudentLoanDeduction);

			    var statutoryPaymentsTableRow = new TableRow();
			    StatutoryPaymentsDataRowGroup.Rows.Add(statutoryPaymentsTableRow);
			    AddCell(statutoryPaymentsTableRow, payslip.Period.Type.Name + " " + payslip.Period.Number);
			    AddCell(statutoryPaymentsTableRow, payslip.StatutorySickPay);
			    AddCell(statutoryPaymentsTableRow, payslip.StatutoryMaternityPay);
			    AddCell(statutoryPaymentsTableRow, payslip.StatutoryPaternityPay);
			    AddCell(statutoryPaymentsTableRow, payslip.StatutoryAdoptionPay);
			    AddCell(statutoryPaymentsTableRow, payslip.StatutorySharedParentalPay);

			    var taxTableRow = new TableRow();
			    // A 'K' anywhere in the tax code sets unannualized. That flag decides which of the
			    // paired columns below are filled and which are left blank.
			    var unannualized = payslip.TaxCode.IndexOf('K') > -1;
			    TaxDataRowGroup.Rows.Add(taxTableRow);
			    AddCell(taxTableRow, payslip.Period.Type.Name + " " + payslip.Period.Number);
			    AddCell(taxTableRow, String.Format("{0}{1}", payslip.TaxCode, payslip.IsPeriodOneBasis ? " w1m1" : ""));
			    AddCell(taxTableRow, payslip.TaxablePay);
			    AddCell(taxTableRow, payslip.CumulativeTaxablePay);
			    if (!unannualized)
			    {
				    AddCell(taxTableRow, payslip.CumulativeFreePay);
			    }
			    else
			    {
				    // For 'K' codes the free-pay column stays blank and the next column shows the
				    // value negated. For example, a CumulativeFreePay of -300 shows as 300.00.
				    AddCell(taxTableRow, "");
			    }
			    if (unannualized)
			    {
				    AddCell(taxTableRow, (payslip.CumulativeFreePay * -1));
			    }
			    else
			    {
				    AddCell(taxTableRow, "");
			    }
			    // Clamped at zero. For example, cumulative taxable pay 1000 with free pay 1200
			    // shows 0.00 rather than -200.00.
			    AddCell(taxTableRow, Math.Max(0, payslip.CumulativeTaxablePay - payslip.CumulativeFreePay));
			    AddCell(taxTableRow, payslip.CumulativeTax);
			    // For 'K' codes the next three columns hold the period tax, half the period's
			    // taxable pay (800 gives 400.00) and 0.00. Other codes leave all three blank,
			    // keeping twelve cells per row.
			    if (unannualized)
			    {
				    AddCell(taxTableRow, payslip.Tax);
			    }
			    else
			    {
				    AddCell(taxTableRow, "");
			    }
			    if (unannualized)
			    {
				    AddCell(taxTableRow, (payslip.TaxablePay * 0.5m));
			    }
			    else
			    {
				    AddCell(taxTableRow, "");
			    }
			    AddCell(taxTableRow, payslip.Tax);
			    if (unannualized)
			    {
				    AddCell(taxTableRow, 0m);
			    }
			    else
			    {
				    AddCell(taxTableRow, "");
			    }
		    }

		    // Looked up once and reused for every footer cell in the totals rows.
		    var footerTableCellStyle = (Style)FindResource("FooterTableCell");

		    AddCell(StatutoryPaymentTotalsRow, employee.P14_Ssp, footerTableCellStyle);
		    AddCell(StatutoryPaymentTotalsRow, employee.P14_Smp, footerTableCellStyle);
		    AddCell(StatutoryPaymentTotalsRow, employee.P14_Spp, footerTableCellStyle);
		    AddCell(StatutoryPaymentTotalsRow, employee.P14_Sap, footerTableCellStyle);
		    AddCell(StatutoryPaymentTotalsRow, employee.P14_Shpp, footerTableCellStyle);

		    // Materialised so the list is enumerated once for the rows and again for the two sums.
		    var nicTableSummaries = employee.GetNationalInsuranceTableSummaries().ToList();

		    foreach (var nicTableSummary in nicTableSummaries)
		    {
			    var nicTableRow = new TableRow();
			    NicTableSummariesDataRowGroup.Rows.Add(nicTableRow);
			    AddCell(nicTableRow, nicTableSummary.NationalInsuranceTable.ToString());
			    // Floored and cast to int, so AddCell prints whole numbers with the invariant
			    // culture and no grouping, e.g. 1234.99 gives "1234". A value beyond int range
			    // makes the cast throw.
			    AddCell(nicTableRow, (int)Math.Floor(nicTableSummary.EarningsToLel));
			    AddCell(nicTableRow, (int)Math.Floor(nicTableSummary.EarningsFromLelToPt));
			    AddCell(nicTableRow, (int)Math.Floor(nicTableSummary.EarningsFromPtToUel));
			    AddCell(nicTableRow, (nicTableSummary.EmployeeContribution + nicTableSummary.EmployerContribution));
			    AddCell(nicTableRow, nicTableSummary.EmployeeContribution);
		    }
		    // Both sums use the same summaries as the rows above. The student loan total comes
		    // instead from the P14 value.
		    AddCell(NicTotalsRow, nicTableSummaries.Sum(e => e.EmployeeContribution + e.EmployerContribution), footerTableCellStyle);
		    AddCell(NicTotalsRow, nicTableSummaries.Sum(e => e.EmployeeContribution), footerTableCellStyle);
		    AddCell(NicTotalsRow, employee.P14_StudentLoan, footerTableCellStyle);

		    // The third row is the sum of the first two. The previous-employment figures come from
		    // payslipOrEmployee and the current ones from the P14 totals.
		    var previousEmploymentRow = new TableRow();
		    PayAndTaxTotalsDataRowGroup.Rows.Add(previousEmploymentRow);
		    AddCell(previousEmploymentRow, "In previous employments");
		    AddCell(previousEmploymentRow, payslipOrEmployee.PreviousEmploymentCumulativePay);
		    AddCell(previousEmploymentRow, payslipOrEmployee.PreviousEmploymentCumulativeTax);

		    var currentEmploymentRow = new TableRow();
		    PayAndTaxTotalsDataRowGroup.Rows.Add(currentEmploymentRow);
		    AddCell(currentEmploymentRow, "In this employment");
		    AddCell(currentEmploymentRow, employee.P14_TaxablePay);
		    AddCell(currentEmploymentRow, employee.P14_Tax);

		    var totalEmploymentRow = new TableRow();
		    PayAndTaxTotalsDataRowGroup.Rows.Add(totalEmploymentRow);
		    AddCell(totalEmploymentRow, "Total for year");
		    AddCell(totalEmploymentRow, payslipOrEmployee.PreviousEmploymentCumulativePay + employee.P14_TaxablePay);
		    AddCell(totalEmploymentRow, payslipOrEmployee.PreviousEmploymentCumulativeTax + employee.P14_Tax);
	    }

	    /// <summary>
	    /// Appends one cell holding one paragraph and one run. Decimals get "N02" and ints get
	    /// invariant digits, both with the NumberParagraph style. Any other type, including double
	    /// or long, falls through to ToString with no number style, and null becomes an empty run.
	    /// </summary>
	    private void AddCell(TableRow row, object value, Style style = null)
	    {
		    var cell = new TableCell();
		    // A null style leaves the cell's default style, so only footer cells are styled
		    // through this parameter.
		    if (style != null)
		    {
			    cell.Style = style;
		    }
		    row.Cells.Add(cell);
		    var paragraph = new Paragraph();
		    cell.Blocks.Add(paragraph);
		    var run = new Run();
		    if (value is decimal)
		    {
			    paragraph.Style = (Style)FindResource("NumberParagraph");
			    run.Text = ((decimal)value).ToString("N02");
		    }
		    else if (value is int)
		    {
			    paragraph.Style = (Style)FindResource("NumberParagraph");
			    run.Text = ((int)value).ToString(CultureInfo.InvariantCulture);
		    }
		    else
		    {
			    run.Text = value == null ? "" : value.ToString();
		    }

		    paragraph.Inlines.Add(run);
	    }
    }
}
