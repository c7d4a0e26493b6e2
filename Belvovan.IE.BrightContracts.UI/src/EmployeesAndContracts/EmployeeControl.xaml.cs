using Belvovan.IE.BrightContracts.Data;
using Belvovan.IE.BrightContracts.UI.Handbooks;

namespace Belvovan.IE.BrightContracts.UI.EmployeesAndContracts
{
    /// <summary>
    /// The selected employee's details (the employee is the DataContext) and, for an employee
    /// whose handbook is out of date, the handbook sections changed since theirs.
    /// </summary>
    internal partial class EmployeeControl
    {
        public EmployeeControl()
        {
            InitializeComponent();
            Loaded += (s, a) => this.InitializeTips();
            // The changes control reads its employee once, when loaded: each employee gets a new one.
            DataContextChanged += (s, a) => ViewChangesContainer.Content = a.NewValue is Employee ? new ViewChangesControl() : null;
        }
    }
}
