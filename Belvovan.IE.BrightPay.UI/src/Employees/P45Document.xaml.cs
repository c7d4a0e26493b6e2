using System.Linq;
using System.Windows;
using System.Windows.Documents;

namespace Belvovan.IE.BrightPay.UI.Employees
{
    /// <summary>
    /// The P45 of this employment for an employee who has left: the employee, the employer, and
    /// the pay, tax, USC, PRSI and LPT of the employment up to the date of cessation (the figures
    /// of the ROS P45 file).
    /// </summary>
    public partial class P45Document
    {
        private Data.Employee Employee { get { return (Data.Employee)DataContext; } }

        public P45Document(Data.Employee employee)
        {
            DataContext = employee;
            InitializeComponent();
        }

        private void FlowDocument_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= FlowDocument_Loaded;

            var p60 = Employee.GetP60();
            string Date(System.DateTime? date) => date == null ? "-" : date.Value.ToString("d MMMM, yyyy");

            AddField(EmployeeTableRowGroup, "Surname", Employee.Surname);
            AddField(EmployeeTableRowGroup, "Name", Employee.Name);
            AddField(EmployeeTableRowGroup, "Address", Employee.FullAddress);
            AddField(EmployeeTableRowGroup, "PPS number", Employee.PpsNumber);
            AddField(EmployeeTableRowGroup, "Date of birth", Date(Employee.DateOfBirth));
            if (!string.IsNullOrEmpty(Employee.WorksNumber)) AddField(EmployeeTableRowGroup, "Works number", Employee.WorksNumber);

            AddField(EmployerTableRowGroup, "Employer registration number", Employee.Context.Employer.EmployerRegistrationNumber);
            AddField(EmployerTableRowGroup, "Name", Employee.Context.Employer.Name);
            if (!string.IsNullOrEmpty(Employee.Context.Employer.TradeName)) AddField(EmployerTableRowGroup, "Trade name", Employee.Context.Employer.TradeName);
            AddField(EmployerTableRowGroup, "Address", Employee.Context.Employer.FullAddress);

            AddField(EmploymentTableRowGroup, "Date of commencement", Date(Employee.StartDate), true);
            AddField(EmploymentTableRowGroup, "Date of cessation", Date(Employee.LeaveDate), true);
            AddField(EmploymentTableRowGroup, "Basis of tax", p60.Basis, true);
            AddField(EmploymentTableRowGroup, "Pay", p60.Pay.ToString("N02"), true);
            AddField(EmploymentTableRowGroup, "Tax", p60.Tax.ToString("N02"), true);
            AddField(EmploymentTableRowGroup, "Pay for USC purposes", p60.UscablePay.ToString("N02"), true);
            AddField(EmploymentTableRowGroup, "USC", p60.Usc.ToString("N02"), true);
            AddField(EmploymentTableRowGroup, "Employee PRSI", p60.EmployeePrsi.ToString("N02"), true);
            AddField(EmploymentTableRowGroup, "Total PRSI", p60.TotalPrsi.ToString("N02"), true);
            AddField(EmploymentTableRowGroup, "Insurable weeks", p60.InsurableWeeks.ToString(), true);
            AddField(EmploymentTableRowGroup, "PRSI classes", string.Join(", ", Employee.GetPrsiClasses().Select(e => e.Name + " (" + e.NumberOfWeeks + ")")), true);
            if (p60.Lpt > 0) AddField(EmploymentTableRowGroup, "LPT", p60.Lpt.ToString("N02"), true);
        }

        private void AddField(TableRowGroup tableRowGroup, string label, string value, bool isValueRightAligned = false)
        {
            var row = new TableRow();
            tableRowGroup.Rows.Add(row);

            var tableCell = new TableCell { Style = (Style)FindResource("LabelTableCell") };
            row.Cells.Add(tableCell);
            tableCell.Blocks.Add(new Paragraph(new Run(label)));

            tableCell = new TableCell { Style = (Style)FindResource("ValueTableCell") };
            if (isValueRightAligned) tableCell.TextAlignment = TextAlignment.Right;
            row.Cells.Add(tableCell);
            tableCell.Blocks.Add(new Paragraph(new Run(value)));
        }
    }
}
