using System.Linq;
using System.Windows;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.Workings;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI.Employees
{
    /// <summary>
    /// The employee details screen; here only the checks an employee's details must pass before
    /// they are saved.
    /// </summary>
    public partial class EmployeeControl : Belvovan.IE.BrightPay.Controls.UserControl
    {
        /// <summary>
        /// Returns false, after telling the user why when isShowingMessages, at the first rule
        /// the employee breaks: a name and surname are entered, a PPS number entered is valid and
        /// no other employee has it.
        /// </summary>
        public static bool ValidateEmployeeLogic(Window owner, Entities entities, Employee employee, bool isShowingMessages)
        {
            string message = null;
            string additionalInformation = null;

            if (string.IsNullOrWhiteSpace(employee.Name) || string.IsNullOrWhiteSpace(employee.Surname))
            {
                message = "The employee's name and surname must be entered.";
                additionalInformation = "These fields are mandatory. Valid values must be entered before the employee details can be saved.";
            }
            else if (!Validation.IsValidPpsNumber(employee.PpsNumber, true))
            {
                message = string.Format("The PPS number of {0} {1} is not valid.", employee.Name, employee.Surname);
                additionalInformation = "A PPS number is seven digits followed by one or two letters. Please correct it before the employee details can be saved.";
            }
            else if (!string.IsNullOrEmpty(employee.PpsNumber) && entities.Employees.ToList().Any(e => e != employee && string.Equals(e.PpsNumber, employee.PpsNumber, System.StringComparison.OrdinalIgnoreCase) && string.Equals(e.EmploymentId, employee.EmploymentId, System.StringComparison.OrdinalIgnoreCase)))
            {
                message = string.Format("Another employee has the PPS number {0}.", employee.PpsNumber);
                additionalInformation = "An employee with more than one employment needs a different employment ID for each. Please correct the details before they can be saved.";
            }

            if (message == null)
            {
                return true;
            }

            if (isShowingMessages)
            {
                new MessageDialog { Title = "BrightPay 2026", Message = message, AdditionalInformation = additionalInformation, Owner = owner }.ShowDialog();
            }

            return false;
        }
    }
}
