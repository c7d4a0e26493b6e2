/*
 * Modal WPF dialog that shows an employee's name and a map of payslips to their CJRS claim hours.
 * It closes with a true result only after validation of the window passes. Hyperlinks in its
 * content open through the app's URL navigation.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows.Validation;
using Extensions = Belvovan.Windows.Validation.Extensions;

namespace Belvovan.UK.BrightPay.UI.Employees
{
	public partial class CjrsClaimPayslipHoursDialog : Window
	{
		public static readonly DependencyProperty EmployeeNameProperty = DependencyProperty.Register(nameof(EmployeeName), typeof(string),
            typeof(CjrsClaimPayslipHoursDialog), new PropertyMetadata());

		public string EmployeeName
		{
			get => (string)GetValue(EmployeeNameProperty);
			set => SetValue(EmployeeNameProperty, value);
		}

		public Dictionary<Payslip, CjrsEmployeeClaimPayslipHours> PayslipHours { get; set; }

		public CjrsClaimPayslipHoursDialog(string employeeName, Dictionary<Payslip, CjrsEmployeeClaimPayslipHours> payslipHours)
		{
			EmployeeName = employeeName;
			// PayslipHours raises no change notification, so it is set before InitializeComponent,
			// letting bindings created while loading XAML read it.
			PayslipHours = payslipHours;
			
			InitializeComponent();
		}

		private void OkButton_Click(object sender, RoutedEventArgs args)
		{
			// If validation fails, the dialog stays open and no result is set.
			if (!Extensions.Validate(this, false))
			{
				return;
			}
			
			DialogResult = true;
			Close();
		}

		private void Hyperlink_Click(object sender, RoutedEventArgs args)
		{
			// If the source is not a Hyperlink or has no URI, null is passed on.
			App.NavigateToUrl((args.OriginalSource as Hyperlink)?.NavigateUri?.ToString());
		}
	}
}
