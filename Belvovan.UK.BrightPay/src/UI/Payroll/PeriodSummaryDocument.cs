/*
 * Builds a printable WPF flow document that summarises one pay period, with one table row per
 * payslip and a footer row of totals. The constructor sorts the payslips by the ordering method
 * set in the user settings and adds a row for each. Every second row takes an alternate style. The
 * amount cells and the totals cells all go through the AddCell overloads, which format amounts as
 * pounds and can add an up or down movement arrow. The table sections DataRowGroup and TotalsRow,
 * and the styles it looks up with FindResource, must come from the XAML that InitializeComponent
 * loads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Belvovan.UK.BrightPay.Converters;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
    /// <summary>
    /// Interaction logic for PeriodSummaryDocument.xaml
    /// </summary>
    public partial class PeriodSummaryDocument : FlowDocument
    {
        /// <summary>
        /// Registered as a dependency property, so the value is kept in the WPF property store
        /// rather than in a field.
        /// </summary>
        public static readonly DependencyProperty AdditionalInformationProperty =
            DependencyProperty.Register("AdditionalInformation", typeof (string), typeof (PeriodSummaryDocument));

        public string AdditionalInformation
        {
            get { return (string) GetValue(AdditionalInformationProperty); }
            set { SetValue(AdditionalInformationProperty, value); }
        }
        
        public PeriodSummaryDocument(List<Payslip> Payslips)
        {
            // Loading the XAML runs inside the shared LoadComponentLock, so only one load that
            // uses this lock runs at a time.
            lock (Locks.LoadComponentLock)
            {
                InitializeComponent();
            }

            // FindResource throws if the key is missing, so the converter must be defined in the
            // document's resources.
            var employeeConverter = (EmployeeToStringConverter)FindResource("EmployeeToStringConverter");

            var i = 0;
            if (Payslips != null)
            {
              // Each ordering has a tie-breaker; for example, two employees with the same surname
              // under Surname ordering are then ordered by first name.
              IEnumerable<Payslip> rows = null;
                switch (Properties.Settings.Default.EmployeeOrderingMethod)
                {
                    case EmployeeOrderingMethod.Name:
                        rows = Payslips.OrderBy(e => e.Employee.Name).ThenBy(e => e.Employee.Surname);
                        break;
                    case EmployeeOrderingMethod.Surname:
                        rows = Payslips.OrderBy(e => e.Employee.Surname).ThenBy(e => e.Employee.Name);
                        break;
                    case EmployeeOrderingMethod.WorksNumber:
                        rows = Payslips.OrderBy(e => e.Employee.SortableWorksNumber).ThenBy(e => e.Employee.Name);
                        break;
                    case EmployeeOrderingMethod.NationalInsuranceNumber:
                        rows = Payslips.OrderBy(e => e.Employee.NationalInsuranceNumber).ThenBy(e => e.Employee.Surname);
                        break;
                }
                foreach (Payslip payslip in rows)
                {
                    // The counter starts at 0, so the second, fourth and later even-numbered rows
                    // get the alternate style.
                    var alt = i++ % 2 == 1;
                    var newRow = new TableRow();
                    if (alt)
                        newRow.Style = (Style)FindResource("AlternateTableRow");
                    DataRowGroup.Rows.Add(newRow);
                    // The six employee fields are passed positionally, in the order the converter
                    // reads them, to produce the name cell text.
                    AddCell(newRow, employeeConverter.Convert(new object[]
                    {
                        payslip.Employee.Name, 
                        payslip.Employee.MiddleName, 
                        payslip.Employee.Surname,
                        payslip.Employee.Title, 
                        payslip.Employee.WorksNumber,
                        payslip.Employee.NationalInsuranceNumber
                    }, typeof(string), null, CultureInfo.CurrentCulture));
                    AddCell(newRow, payslip.GrossPay, payslip.GrossPayMovementId);
                    AddCell(newRow, payslip.Tax, payslip.TaxMovementId);
                    AddCell(newRow, payslip.EmployeeNIContribution, payslip.EmployeeNIContributionMovementId);
                    AddCell(newRow, payslip.EmployerNIContribution, payslip.EmployerNIContributionMovementId);
                    AddCell(newRow, payslip.NetPay, payslip.NetPayMovementId);
                    AddCell(newRow, payslip.Pay, payslip.PayMovementId);
                    AddCell(newRow, payslip.CostToEmployer, payslip.CostToEmployerMovementId);
                }

                var footerStyle = (Style)FindResource("FooterTableCell");
                // The label gives the employee count only when there is more than one payslip,
                // such as "Total (3 employees)". An empty list gives just "Total" with £0.00 in
                // each amount column.
                AddCell(TotalsRow,"Total" + (Payslips.Count>1 ? " (" + Payslips.Count + " employees)" : ""), footerStyle);
                // The totals are summed over the unsorted list, which gives the same result
                // because a sum does not depend on order.
                AddCell(TotalsRow, Payslips.Sum(e => e.GrossPay), footerStyle);
                AddCell(TotalsRow, Payslips.Sum(e => e.Tax), footerStyle);
                AddCell(TotalsRow, Payslips.Sum(e => e.EmployeeNIContribution), footerStyle);
                AddCell(TotalsRow, Payslips.Sum(e => e.EmployerNIContribution), footerStyle);
                AddCell(TotalsRow, Payslips.Sum(e => e.NetPay), footerStyle);
                AddCell(TotalsRow, Payslips.Sum(e => e.Pay), footerStyle);
                AddCell(TotalsRow, Payslips.Sum(e => e.CostToEmployer), footerStyle);
            }
        }

        private void AddCell(TableRow row, object value)
        {
            AddCell(row, value, null, null);
        }
        private void AddCell(TableRow row, object value, long? movementId)
        {
            AddCell(row, value, movementId, null);
        }
        private void AddCell(TableRow row, object value, Style style)
        {
            AddCell(row, value, null, style);
        }

        /// <summary>
        /// The other AddCell overloads all forward here, passing null for the arguments they leave
        /// out.
        /// </summary>
        private void AddCell(TableRow row, object value, long? movementId, Style style)
        {
            var cell = new TableCell();
            if (style != null)
                cell.Style = style;
            row.Cells.Add(cell);
            var paragraph = new Paragraph();
            cell.Blocks.Add(paragraph);
            var run = new Run();
          // Only decimal values get the right-aligned number style and the currency format. For
          // example, 1234.5 becomes "£1,234.50" when the current culture groups thousands with
          // commas.
          if (value!=null && value is decimal)
          {
            paragraph.Style = (Style) FindResource("NumberParagraph");
            run.Text = "£" + ((decimal)value).ToString("N02");
          }
          else
            run.Text = value == null ? "" : value.ToString();
            paragraph.Inlines.Add(run);
            // An arrow is added only for a real movement. The non-breaking space keeps the arrow
            // on the same line as the amount.
            if (movementId != null && movementId != MovementId.NoChange)
            {
                var movementRun = new Run {Style = (Style) FindResource("MovementRun")};
                if (movementId.Value == MovementId.Up) movementRun.Text = "\u00A0▲";
                else if (movementId.Value == MovementId.Down) movementRun.Text = "\u00A0▼";
                paragraph.Inlines.Add(movementRun);
            }
        }
    }
}
