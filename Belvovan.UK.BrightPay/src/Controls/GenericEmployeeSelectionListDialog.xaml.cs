/*
 * Wraps an employee selection list control in a modal window. A constructor stores either
 * pre-wrapped selectable employees or a plain employee list with an optional preselected one, and
 * the Loaded handler hands whichever was given to the control. Callers set the options, show the
 * window, check the dialog result, then call GetSelectedEmployees, which reads straight from the
 * control.
 */
using System.Collections.Generic;
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Controls
{
	/// <summary>
	/// Interaction logic for GenericEmployeeSelectionListDialog.xaml.
	/// </summary>
	public partial class GenericEmployeeSelectionListDialog : Window
	{
		public string Instructions
		{
			get { return (string)GetValue(InstructionsProperty); }
			set { SetValue(InstructionsProperty, value); }
		}

		public string OkButtonLabel
		{
			get { return (string)GetValue(OkButtonLabelProperty); }
			set { SetValue(OkButtonLabelProperty, value); }
		}

		public bool IsSelectionRequired
		{
			get { return (bool)GetValue(IsSelectionRequiredProperty); }
			set { SetValue(IsSelectionRequiredProperty, value); }
		}

		public bool IsAutoSelect
		{
			// Write-only pass-through to the list control; the control exists only after
			// InitializeComponent, so this works once the constructor has run.
			set { _employeeSelectionListControl.IsAutoSelect = value; }
		}

		public bool IsPreventAutoSelectPastEmployees
		{
			set { _employeeSelectionListControl.IsPreventAutoSelectPastEmployees = value; }
		}

		public bool IsDisplayLeaversAsNormal
		{
			set { _employeeSelectionListControl.IsDisplayLeaversAsNormal = value; }
		}

		public GenericEmployeeSelectionListDialog(IEnumerable<Selectable<Employee>> employees)
		{
			_selectableEmployees = employees;
			InitializeComponent();
		}

		public GenericEmployeeSelectionListDialog(IEnumerable<Employee> employees, Employee selectedEmployee = null)
		{
			_employees = employees;
			_selectedEmployee = selectedEmployee;
			InitializeComponent();
		}

		void Window_Loaded(object sender, RoutedEventArgs args)
		{
			// Unhooks itself first so a second Loaded event cannot add the employees to the list
			// again.
			Loaded -= new RoutedEventHandler(Window_Loaded);
			// The selectable list is used whenever it is non-null, so only one of the two
			// constructors' inputs ever reaches the control.
			if (_selectableEmployees != null)
				_employeeSelectionListControl.AddRange(_selectableEmployees, false);
			else
				_employeeSelectionListControl.AddRange(_employees, _selectedEmployee, false);
		}

		void OkButton_Click(object sender, RoutedEventArgs args)
		{
			DialogResult = true;
			Close();
		}

		void CancelButton_Click(object sender, RoutedEventArgs args)
		{
			DialogResult = false;
			Close();
		}

		readonly IEnumerable<Selectable<Employee>> _selectableEmployees;
		readonly IEnumerable<Employee> _employees;
		readonly Employee _selectedEmployee;

		/// <summary>
		/// Instructions has no default and stays null unless set; the OK label defaults to "OK" and
		/// IsSelectionRequired to true.
		/// </summary>
		public static readonly DependencyProperty InstructionsProperty = DependencyProperty.Register("Instructions", typeof(string), typeof(GenericEmployeeSelectionListDialog), null);
		public static readonly DependencyProperty OkButtonLabelProperty = DependencyProperty.Register("OkButtonLabel", typeof(string), typeof(GenericEmployeeSelectionListDialog), new PropertyMetadata("OK"));
		public static readonly DependencyProperty IsSelectionRequiredProperty = DependencyProperty.Register("IsSelectionRequired", typeof(bool), typeof(GenericEmployeeSelectionListDialog), new PropertyMetadata(true));

		public IEnumerable<Employee> GetSelectedEmployees()
		{
			return _employeeSelectionListControl.GetSelectedEmployees();
		}
	}
}
