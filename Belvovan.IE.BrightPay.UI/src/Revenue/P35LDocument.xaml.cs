/*
 * Builds a printable list of per-employee year figures by cloning a two-column section template,
 * with one section for each pair of employees. On load it fills the employer header and serializes
 * _templateSection to XAML bytes. It then removes the template and re-reads the bytes for every
 * even-indexed employee, filling the clone's left half and then its right half. Figures come from
 * the employee's most recently closed payslip when there is one, otherwise from the starting
 * cumulative values on the employee. An unused right half at the end is removed.
 */
namespace Belvovan.IE.BrightPay.UI.Revenue
{
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Windows;
	using System.Windows.Documents;
	using System.Windows.Markup;
	using Belvovan.IE.BrightPay.Data;
	using Belvovan.Utilities;
	using Belvovan.Windows;

	public partial class P35LDocument
	{
		private readonly Entities _context;
		/// <summary>
		/// Enumerated once, during the first Loaded; its order sets the order of the printed
		/// panels.
		/// </summary>
		private readonly IEnumerable<Employee> _employees;

		public P35LDocument(Entities context, IEnumerable<Employee> employees)
		{
			_context = context;
			_employees = employees;
			this.InitializeComponent();
		}

		private void FlowDocument_Loaded(object sender, RoutedEventArgs args)
		{
			Loaded -= this.FlowDocument_Loaded;

			_employerNameRun.Text = _context.Employer.Name;
			_employerRegisteredNumberRun.Text = _context.Employer.EmployerRegistrationNumber;
			_yearEndingRun.Text = "Year Ended 31 December 2018";

			// Serialized once so each pair of employees gets a fresh copy of the template through
			// XamlReader. Parts of a clone are found by Tag, because the generated fields still
			// point into the removed template.
			byte[] templateSectionBytes;
			using (var stream = new MemoryStream())
			{
				XamlWriter.Save(this._templateSection, stream);
				stream.Seek(0, SeekOrigin.Begin);
				templateSectionBytes = stream.ToArray();
			}

			// Removed after serializing so only the filled clones remain in the document.
			this.Blocks.Remove(this._templateSection);

			// Holds the current clone across iterations, because an odd-indexed employee writes
			// into the right half of the section made for the previous one.
			Section section = null;
			int i = 0;
			foreach (var employee in this._employees)
			{
				var last = employee.GetMostRecentlyClosedPayslip();
				// With no closed payslip the employee itself supplies the IPayslipOrEmployee
				// values, and last stays null, which selects the Starting* fallbacks below.
				var payslipOrEmployee = last ?? (IPayslipOrEmployee)employee;
				Run nameRun;
				TableRowGroup tableRowGroup;
				// An even index starts a new section from the template bytes and fills its left
				// half.
				if (i % 2 == 0)
				{
					using (var stream = new MemoryStream(templateSectionBytes))
					{
						section = (Section)XamlReader.Load(stream);
					}

					this.Blocks.Add(section);

					nameRun = section.FindDescendant<Run>(e => e.Tag as string == "LeftName");
					tableRowGroup = section.FindDescendant<TableRowGroup>(e => e.Tag as string == "LeftRowGroup");
				}
				else
				{
					nameRun = section.FindDescendant<Run>(e => e.Tag as string == "RightName");
					tableRowGroup = section.FindDescendant<TableRowGroup>(e => e.Tag as string == "RightRowGroup");
				}

				// Every fourth employee after the first falls on a new section, so each page holds
				// two sections. For example, i = 4 and i = 8 set BreakPageBefore on the third and
				// fifth sections.
				if (i > 0 && i % 4 == 0)
				{
					section.BreakPageBefore = true;
				}
				++i;

				nameRun.Text = employee.FullName;

				AddField(tableRowGroup, "PPS number", employee.PpsNumber);
				if (payslipOrEmployee.CalculationBasis == CalculationBasis.PreviousYear || payslipOrEmployee.CalculationBasis == CalculationBasis.CurrentYear)
				{
					AddField(tableRowGroup, "Basis", EnumUtilities.GetDescription(payslipOrEmployee.CalculationBasis));
				}
				AddField(tableRowGroup, "Week 53", (last != null && last.IsWeek53) ? "Yes" : "No");
				AddField(tableRowGroup, "Date of commencement", (employee.StartDate.HasValue && employee.StartDate.Value >= Workings.Constants.StartOfPayrollCalendar) ? employee.StartDate.Value.ToString("d MMMM, yyyy") : "–");
				AddField(tableRowGroup, "Date of cessation", employee.LeaveDate.HasValue ? employee.LeaveDate.Value.ToString("d MMMM, yyyy") : "–");
				// Cumulative payslip totals include previous-employment amounts, so those are
				// subtracted: a cumulative 30,000.00 less 5,000.00 previous shows €25,000.00.
				AddField(tableRowGroup, "Taxable pay", "€" + (last != null ? last.CumulativePayeablePay - payslipOrEmployee.PreviousEmploymentPayeablePay : employee.StartingCumulativePayeablePay).ToString("N02"));
				AddField(tableRowGroup, "Total tax deducted", "€" + (last != null ? last.CumulativePaye - payslipOrEmployee.PreviousEmploymentPaye : employee.StartingCumulativePaye).ToString("N02"));
				AddField(tableRowGroup, "Exclusion order", payslipOrEmployee.HasPayeExclusionOrder ? "Yes" : "No");
				AddField(tableRowGroup, "Total pay for USC purposes", "€" + (last != null ? last.CumulativeUscablePay - payslipOrEmployee.PreviousEmploymentUscablePay : employee.StartingCumulativeUscablePay).ToString("N02"));
				AddField(tableRowGroup, "Total USC deducted", "€" + (last != null ? last.CumulativeUsc - payslipOrEmployee.PreviousEmploymentUsc : employee.StartingCumulativeUsc).ToString("N02"));
				// PRSI rows use the cumulative figures as they are, with no previous-employment
				// amount taken off.
				AddField(tableRowGroup, "Employee PRSI", "€" + (last != null ? last.CumulativeEmployeePrsi : employee.StartingCumulativeEmployeePrsi).ToString("N02"));
				AddField(tableRowGroup, "Total PRSI", "€" + (last != null ? last.CumulativeEmployeePrsi + last.CumulativeEmployerPrsi : employee.StartingCumulativeEmployeePrsi + employee.StartingCumulativeEmployerPrsi).ToString("N02"));
				// Without a payslip, the weeks are the sum of NumberOfWeeks over the starting PRSI
				// classes.
				AddField(tableRowGroup, "Total insurable weeks", (last != null ? last.CumulativeInsurableWeeks : employee.StartingCumulativePrsiClasses.Sum(e => e.NumberOfWeeks)).ToString());
				var prsiClasses = employee.GetPrsiClasses();
				// Up to four classes are shown; any beyond the fourth are not listed, and absent
				// ones show a dash.
				AddField(tableRowGroup, "Starting PRSI class", prsiClasses.Length > 0 ? prsiClasses[0].Name : "–");
				AddField(tableRowGroup, "2nd PRSI class", prsiClasses.Length > 1 ? prsiClasses[1].Name + " (" + prsiClasses[1].NumberOfWeeks + " weeks)" : "–");
				AddField(tableRowGroup, "3rd PRSI class", prsiClasses.Length > 2 ? prsiClasses[2].Name + " (" + prsiClasses[2].NumberOfWeeks + " weeks)" : "–");
				AddField(tableRowGroup, "4th PRSI class", prsiClasses.Length > 3 ? prsiClasses[3].Name + " (" + prsiClasses[3].NumberOfWeeks + " weeks)" : "–");
				// Sums over all closed payslips plus the starting amount, unlike the rows above,
				// which read only the last cumulative value.
				AddField(tableRowGroup, "Medical insurance", "€" + (employee.StartingCumulativeMedicalInsurance + employee.GetClosedPayslips().Sum(e => e.NotionalPayOfMedicalInsurance)).ToString("N02"));
				AddField(tableRowGroup, "Share based remuneration", "€" + (employee.StartingCumulativeShareBasedRemuneration + employee.GetClosedPayslips().Sum(e => e.ShareBasedRemuneration)).ToString("N02"));
				AddField(tableRowGroup, "Total LPT", "€" + (last != null ? last.CumulativeLpt - employee.PreviousEmploymentLpt : employee.StartingCumulativeLpt).ToString("N02"));
			}

			// An odd count leaves the last section's right half unused, so its table is removed
			// from the parent cell. With 3 employees there are two sections and the second keeps
			// only its left table. With no employees i is 0 and nothing is removed.
			if (i % 2 == 1)
			{
				var rightTable = section.FindDescendant<Table>(e => e.Tag as string == "RightTable");
				((TableCell)rightTable.Parent).Blocks.Remove(rightTable);
			}
		}

		/// <summary>
		/// Values default to right alignment here, and every call in this document uses that
		/// default.
		/// </summary>
		private void AddField(TableRowGroup tableRowGroup, string label, string value, bool isValueRightAligned = true)
		{
			var tableRow = new System.Windows.Documents.TableRow();
			tableRowGroup.Rows.Add(tableRow);

			var labelTableCell = new System.Windows.Documents.TableCell
			{
				Style = (System.Windows.Style)this.FindResource("LabelTableCell"),
			};
			tableRow.Cells.Add(labelTableCell);
			labelTableCell.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(label)));

			var valueTableCell = new System.Windows.Documents.TableCell
			{
				Style = (System.Windows.Style)this.FindResource("ValueTableCell"),
			};
			if (isValueRightAligned)
			{
				valueTableCell.TextAlignment = System.Windows.TextAlignment.Right;
			}
			tableRow.Cells.Add(valueTableCell);
			valueTableCell.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(value)));
		}
	}
}
