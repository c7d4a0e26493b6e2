namespace Belvovan.UK.BrightContracts.UI.EmployeesAndContracts
{
    /// <summary>
    /// The selected employee's details, privacy policy notices and notes (the employee is the
    /// DataContext), saved or reverted together.
    /// </summary>
    internal partial class EmployeeControl
    {
        public EmployeeControl()
        {
            DataContextTypeName = "details of";
            InitializeComponent();
        }
    }
}
