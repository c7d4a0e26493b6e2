/*
 * Edits an employee's start and leave dates in a dialog whose DataContext is the employee. Save
 * checks the dates in order and stays open on the first failure; closing then either recalculates
 * every modified payslip and saves the whole context, or reverts all pending changes, so the
 * outcome depends on DialogResult at close time.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Employees
{
	/// <summary>
	/// Interaction logic for StarterAndLeaverDialog.xaml
	/// </summary>
	public partial class StarterAndLeaverDialog : Belvovan.UK.BrightPay.Controls.Window
	{
		public static readonly DependencyProperty PayslipOrEmployeeProperty = DependencyProperty.Register("PayslipOrEmployee", typeof(IPayslipOrEmployee), typeof(StarterAndLeaverDialog));
		public IPayslipOrEmployee PayslipOrEmployee
		{
			get { return (IPayslipOrEmployee)GetValue(PayslipOrEmployeeProperty); }
			set { SetValue(PayslipOrEmployeeProperty, value); }
		}

		public Employee Employee
		{
			get { return DataContext as Employee; }
		}

		public StarterAndLeaverDialog()
		{
			lock (Locks.LoadComponentLock)
				InitializeComponent();
		}

		void Window_Loaded(object sender, RoutedEventArgs args)
		{
			// Unsubscribes first so the lookup runs only on the first load; PayslipOrEmployee
			// becomes the employee's open payslip when there is one, else the employee itself.
			Loaded -= Window_Loaded;
			PayslipOrEmployee = (IPayslipOrEmployee)Employee.GetOpenPayslip() ?? Employee;
		}

		void Save_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (!this.Validate(false))
				return;

			// Each failed check shows a message, moves focus to the field at fault and returns,
			// leaving the dialog open; a start date later than the leave date is checked first.
			if (Employee.StartDate.HasValue && Employee.LeaveDate.HasValue && Employee.StartDate.Value > Employee.LeaveDate.Value)
			{
				new MessageDialog()
				{
					Title = "BrightPay 2016/17",
					Message = "The leave date cannot be before the start date.",
					AdditionalInformation = "Valid start/leave dates must be entered or selected before the employee details can be saved.",
					Owner = Window.GetWindow(this)
				}.ShowDialog();
				_starterControl.FocusStartDatePicker();
				return;
			}

			if (Employee.IsStartDateInvalid())
			{
				new MessageDialog()
				{
					Title = "BrightPay 2016/17",
					Message = "A start date can not be set (or changed) for an employee with one or more finalised pay periods.",
					AdditionalInformation = String.Format("The starting details must be included in the first FPS submission for {0}, and so must be set before the first pay period is finalised. To set (or change) the start date, you must first re-open all of {0}'s finalised payslips.", Employee.FullName),
					Owner = Window.GetWindow(this),
				}.ShowDialog();
				_starterControl.FocusStartDatePicker();
				return;
			}

			if (Employee.IsLeaveDateInvalid())
			{
				new MessageDialog()
				{
					Title = "BrightPay 2016/17",
					Message = "A leave date can not be set in an already finalised pay period.",
					AdditionalInformation = String.Format("The leaving details must be included in the final FPS submission for this employee, and so must be set before the final pay period is finalised. To set (or change) the leave date, you must re-open the payslip for {0}'s final pay period.", Employee.FullName),
					Owner = Window.GetWindow(this),
				}.ShowDialog();
				_leaverControl.Focus();
				return;
			}

			// Calls the employee's OnEdit before closing; the actual save happens in
			// Window_Closing.
			Employee.OnEdit();

			DialogResult = true;
			Close();
		}

		void CancelButton_Click(Object sender, RoutedEventArgs args)
		{
			DialogResult = false;
			Close();
		}

		void Window_Closing(Object sender, CancelEventArgs args)
		{
			// Only an explicit true saves: cancelling sets false, and closing from the title bar
			// leaves DialogResult null, so both revert. Modified payslips are recalculated before
			// SaveChanges so the save includes their recalculated state.
			if (DialogResult == true)
			{
				foreach (Payslip payslip in Entities.ObjectStateManager.GetObjectStateEntries(EntityState.Modified).Where(e => e.Entity is Payslip).Select(e => e.Entity as Payslip))
					payslip.Calculate();
				Entities.SaveChanges();
			}
			else
				Entities.RevertAllChanges();
		}
	}
}
