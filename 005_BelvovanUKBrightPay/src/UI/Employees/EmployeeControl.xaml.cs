using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// The details of the employee in the DataContext; saved or reverted as a whole.
    /// </summary>
    public partial class EmployeeControl : Belvovan.UK.BrightPay.Controls.StateTrackingUserControl
    {
        public EmployeeControl()
        {
            InitializeComponent();
        }

        public IPayslipOrEmployee PayslipOrEmployee => DataContext as IPayslipOrEmployee;

        public EntityCollection<StartingNationalInsuranceTableSummary> StartingNationalInsuranceTableSummaries => (DataContext as Employee)?.StartingNationalInsuranceTableSummaries;

        /// <summary>
        /// Returns false, after telling the user why, at the first rule the employee breaks: a name
        /// and surname are entered, and no other employee has the National Insurance number entered.
        /// </summary>
        public static bool ValidateEmployeeLogic(Window owner, Entities entities, Employee employee)
        {
            string message = null;
            string additionalInformation = null;

            if (string.IsNullOrWhiteSpace(employee.Name) || string.IsNullOrWhiteSpace(employee.Surname))
            {
                message = "The employee's name and surname must be entered.";
                additionalInformation = "These fields are mandatory. Valid values must be entered before the employee details can be saved.";
            }
            else if (!string.IsNullOrEmpty(employee.NationalInsuranceNumber) && entities.Employees.ToList().Any(e => e != employee && string.Equals(e.NationalInsuranceNumber, employee.NationalInsuranceNumber, StringComparison.OrdinalIgnoreCase)))
            {
                message = string.Format("Another employee has the National Insurance number {0}.", employee.NationalInsuranceNumber);
                additionalInformation = "Please correct the details before they can be saved.";
            }

            if (message == null)
            {
                return true;
            }

            new MessageDialog { Title = "BrightPay", Message = message, AdditionalInformation = additionalInformation, Owner = owner }.ShowDialog();
            return false;
        }
    }
}
