/*
 * Builds a P46 flow document for one employee as label and value rows in three table row groups:
 * employee, employer and new employment. The employee is stored as DataContext before the
 * generated elements are built. When the document loads, the handler detaches itself and fills the
 * groups through AddField. There are no previous-employment figures, so no payslip is looked up.
 */
using System.Windows;
using System.Windows.Documents;

namespace Belvovan.IE.BrightPay.UI.Employees
{
    /// <summary>
    /// Represents a P46 employee document.
    /// </summary>
    public partial class P46Document
    {
        /// <summary>
        /// Each access casts DataContext again, so it throws if DataContext later holds something
        /// other than an Employee.
        /// </summary>
        private Data.Employee Employee { get { return (Data.Employee)DataContext; } }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="employee">The Employee the document will represent.</param>
        public P46Document(Data.Employee employee)
        {
            // Setting it before InitializeComponent means Employee resolves while the generated
            // elements are built.
            DataContext = employee;

            // Generate all our UI elements.
            InitializeComponent();
        }

        /// <summary>
        /// AddField appends rows, so without the unsubscribe a second Loaded would duplicate every
        /// row.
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
            // A set date shows as, for example, "5 March, 1990"; a null date shows "-".
            AddField(EmployeeTableRowGroup, "Date of birth", Employee.DateOfBirth == null ? "-" : Employee.DateOfBirth.Value.ToString("d MMMM, yyyy"));

            // Employer
            AddField(EmployerTableRowGroup, "Employer registration number", Employee.Context.Employer.EmployerRegistrationNumber);
            AddField(EmployerTableRowGroup, "Name", Employee.Context.Employer.Name);
            // The trade name row is skipped when the value is null or empty.
            if (!string.IsNullOrEmpty(Employee.Context.Employer.TradeName)) AddField(EmployerTableRowGroup, "Trade name", Employee.Context.Employer.TradeName);
            AddField(EmployerTableRowGroup, "Address", Employee.Context.Employer.FullAddress);

            // New employment
            AddField(NewEmploymentTableRowGroup, "Date of commencement", Employee.StartDate == null ? "-" : Employee.StartDate.Value.ToString("d MMMM, yyyy"), true);
            if (!string.IsNullOrEmpty(Employee.WorksNumber)) AddField(NewEmploymentTableRowGroup, "Works number", Employee.WorksNumber, true);
            // Only Month maps to "Monthly"; every other period type id prints "Weekly".
            AddField(NewEmploymentTableRowGroup, "Pay frequency", Employee.PeriodTypeId == Data.PeriodTypeId.Month ? "Monthly" : "Weekly", true);
        }

        /// <summary>
        /// Appends one row holding a label cell and a value cell, each styled from a resource;
        /// FindResource throws if a style is missing.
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
            // The locally set alignment takes precedence over the style's own alignment.
            if (isValueRightAligned) tableCell.TextAlignment = TextAlignment.Right;
            row.Cells.Add(tableCell);
            tableCell.Blocks.Add(new Paragraph(new Run(value)));
        }
    }
}
