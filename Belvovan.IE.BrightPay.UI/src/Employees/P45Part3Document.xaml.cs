/*
 * Builds a P45 Part 3 flow document for one employee as label and value rows in four table row
 * groups. The constructor stores the employee as DataContext and picks where the
 * previous-employment figures come from: the open payslip, else the most recently closed one, else
 * the employee itself. When the document loads, the handler detaches itself and fills the groups
 * through AddField. Names, addresses, dates, frequency and LPT are read from the Employee, while
 * taxable pay, tax, USC pay and USC are read from the chosen payslip-or-employee.
 */
using System.Windows;
using System.Windows.Documents;

namespace Belvovan.IE.BrightPay.UI.Employees
{
    /// <summary>
    /// Represents a P45 Part 3 employee document.
    /// </summary>
    public partial class P45Part3Document
    {
        /// <summary>
        /// Each access casts DataContext again, so it throws if DataContext is later set to an
        /// object that is not an Employee.
        /// </summary>
        private Data.Employee Employee { get { return (Data.Employee)DataContext; } }
        /// <summary>
        /// Set once in the constructor and read only for the four previous-employment money fields.
        /// </summary>
        private Data.IPayslipOrEmployee PayslipOrEmployee { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="employee">The Employee the document will represent.</param>
        public P45Part3Document(Data.Employee employee)
        {
            // Setting DataContext before InitializeComponent means Employee already resolves while
            // the generated elements are built.
            DataContext = employee;

            // If there's an open Payslip, use that, else if there's a closed Payslip, use that, else just use the Employee
            PayslipOrEmployee = employee.GetOpenPayslip() ?? employee.GetMostRecentlyClosedPayslip() ?? (Data.IPayslipOrEmployee)employee;

            // Generate all our UI elements.
            InitializeComponent();
        }

        /// <summary>
        /// Every AddField call appends a new row, so a second run would duplicate every row in all
        /// four groups.
        /// </summary>
        private void FlowDocument_Loaded(object sender, RoutedEventArgs args)
        {
            // Don't want this firing again.
            Loaded -= FlowDocument_Loaded;

            // Employee
            AddField(EmployeeTableRowGroup, "Surname", Employee.Surname);
            AddField(EmployeeTableRowGroup, "Name", Employee.Name);
            AddField(EmployeeTableRowGroup, "Address", Employee.FullAddress);
            AddField(EmployeeTableRowGroup, "PPS number", Employee.PpsNumber);
            // A set date formats as, for example, "5 March, 1990"; a null date shows "-".
            AddField(EmployeeTableRowGroup, "Date of birth", Employee.DateOfBirth == null ? "-" : Employee.DateOfBirth.Value.ToString("d MMMM, yyyy"));

            // Employer
            AddField(EmployerTableRowGroup, "Employer registration number", Employee.Context.Employer.EmployerRegistrationNumber);
            AddField(EmployerTableRowGroup, "Name", Employee.Context.Employer.Name);
            // The trade name row is left out when the value is null or empty, so this group has
            // either three or four rows.
            if (!string.IsNullOrEmpty(Employee.Context.Employer.TradeName)) AddField(EmployerTableRowGroup, "Trade name", Employee.Context.Employer.TradeName);
            AddField(EmployerTableRowGroup, "Address", Employee.Context.Employer.FullAddress);

            // New employment
            AddField(NewEmploymentTableRowGroup, "Date of commencement", Employee.StartDate == null ? "-" : Employee.StartDate.Value.ToString("d MMMM, yyyy"), true);
            // The works number row is added only when a value exists.
            if (!string.IsNullOrEmpty(Employee.WorksNumber)) AddField(NewEmploymentTableRowGroup, "Works number", Employee.WorksNumber, true);
            // Only Month, FourWeek and Fortnight map to named frequencies; any other id, including unknown ones,
            // prints as "Weekly".
            AddField(NewEmploymentTableRowGroup, "Pay frequency", Employee.PeriodTypeId == Data.PeriodTypeId.Month ? "Monthly" : Employee.PeriodTypeId == Data.PeriodTypeId.FourWeek ? "4-weekly" : Employee.PeriodTypeId == Data.PeriodTypeId.Fortnight ? "Fortnightly" : "Weekly", true);

            // Previous employment
            AddField(PreviousEmploymentTableRowGroup, "Employer registration number", Employee.PreviousEmploymentEmployerRegistrationNumber, true);
            // A missing leave date prints as "-" instead of throwing on Value.
            AddField(PreviousEmploymentTableRowGroup, "Date of cessation", Employee.PreviousEmploymentLeaveDate == null ? "-" : Employee.PreviousEmploymentLeaveDate.Value.ToString("d MMMM, yyyy"), true);
            // "N02" gives two decimals with group separators, so 12345.6 shows as "12,345.60"
            // under an English culture.
            AddField(PreviousEmploymentTableRowGroup, "Taxable pay", PayslipOrEmployee.PreviousEmploymentPayeablePay.ToString("N02"), true);
            AddField(PreviousEmploymentTableRowGroup, "Tax", PayslipOrEmployee.PreviousEmploymentPaye.ToString("N02"), true);
            AddField(PreviousEmploymentTableRowGroup, "Pay for USC purposes", PayslipOrEmployee.PreviousEmploymentUscablePay.ToString("N02"), true);
            AddField(PreviousEmploymentTableRowGroup, "USC", PayslipOrEmployee.PreviousEmploymentUsc.ToString("N02"), true);
            // LPT comes from the Employee, not the payslip, and a zero or negative amount adds no
            // row.
            if (Employee.PreviousEmploymentLpt > 0) AddField(PreviousEmploymentTableRowGroup, "LPT", Employee.PreviousEmploymentLpt.ToString("N02"), true);
        }

        /// <summary>
        /// Appends one row with a label cell and a value cell, styled by the "LabelTableCell" and
        /// "ValueTableCell" resources; FindResource throws if either style cannot be found.
        /// </summary>
        private void AddField(TableRowGroup tableRowGroup, string label, string value, bool isValueRightAligned = false)
        {
            var row = new TableRow();
            tableRowGroup.Rows.Add(row);

            // Label Cell
            var tableCell = new TableCell { Style = (Style)FindResource("LabelTableCell") };
            row.Cells.Add(tableCell);
            tableCell.Blocks.Add(new Paragraph(new Run(label)));

            // Value Cell
            tableCell = new TableCell { Style = (Style)FindResource("ValueTableCell") };
            // TextAlignment set locally takes precedence over any alignment the style sets.
            if (isValueRightAligned) tableCell.TextAlignment = TextAlignment.Right;
            row.Cells.Add(tableCell);
            tableCell.Blocks.Add(new Paragraph(new Run(value)));
        }
    }
}
