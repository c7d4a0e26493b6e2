namespace Belvovan.IE.BrightContracts.UI.EmployeesAndContracts
{
    /// <summary>
    /// The selected employee's details (the employee is the DataContext).
    /// </summary>
    internal partial class EmployeeControl
    {
        public EmployeeControl()
        {
            InitializeComponent();
            Loaded += (s, a) => this.InitializeTips();
        }
    }
}
