/*
 * User control for an employee's leave date, with the employee taken from its DataContext.
 * Shift-clicking the leave date label opens a date prompt, and the chosen date is written through
 * ManualDbOperations.ForceLeaveDate, which the prompt describes as skipping the program's
 * validation logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Employees
{
	public partial class LeaverControl : UserControl
	{
		/// <summary>
		/// The cast throws if DataContext holds anything other than an Employee.
		/// </summary>
		private Employee Employee
		{
			get
			{
				return (Employee)DataContext;
			}
		}

		public LeaverControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Sends focus to the leave date picker instead of the control itself.
		/// </summary>
		public void Focus()
		{
			_leaveDatePicker.ShowAndFocus();
		}

		private void LeaveDateLabel_MouseLeftButtonDown(object sender, MouseButtonEventArgs args)
		{
			// A plain click does nothing; only a click with either Shift key held goes on.
			if(!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift))
				return;

            // Stops when the navigator refuses to navigate, and nothing is written.
            if (!this.FindNavigator().CanNavigate())
                return;

	        var dialog = new DatePromptDialog {
                                                  Title = "BrightPay 2025/26",
                                                  Message = "To force a leave date (ignoring BrightPay's validation logic), enter it below.",
                                                  AdditionalInformation = "Please note that if you need to edit other employee details after doing this, the validation logic will kick in again and prevent you from continuing. In this case you should adjust or clear the leave date, make your other changes, save, and then force enter the leave date again.",
                                                  Value = Employee.LeaveDate,
                                                  Owner = Window.GetWindow(this)
					};

	        // A cancelled or closed dialog writes nothing.
	        if(!dialog.ShowDialog().GetValueOrDefault())
                return;

	        // An empty date is ignored, so this path can set a leave date but never clear one.
	        if(!dialog.Value.HasValue)
		        return;

	        ManualDbOperations.ForceLeaveDate(Employee, dialog.Value);
        }
	}
}
