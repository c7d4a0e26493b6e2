using System.Collections;
using System.Windows;
using Extensions = Belvovan.Windows.Validation.Extensions;

namespace Belvovan.UK.BrightPay.UI.Employees
{
	/// <summary>
	/// Shows an employee's pro-rata payslips for the claim (the top-up figures the claim is
	/// worked out from); the caller recalculates the claim once it closes.
	/// </summary>
	public partial class CjrsClaimTopupDialog : Window
	{
		public static readonly DependencyProperty EmployeeNameProperty = DependencyProperty.Register(nameof(EmployeeName), typeof(string),
			typeof(CjrsClaimTopupDialog), new PropertyMetadata());

		public string EmployeeName
		{
			get => (string)GetValue(EmployeeNameProperty);
			set => SetValue(EmployeeNameProperty, value);
		}

		public IEnumerable ProRataPayslips { get; set; }

		public CjrsClaimTopupDialog(string employeeName, IEnumerable proRataPayslips)
		{
			EmployeeName = employeeName;
			ProRataPayslips = proRataPayslips;

			InitializeComponent();
		}

		private void OkButton_Click(object sender, RoutedEventArgs args)
		{
			if (!Extensions.Validate(this, false))
			{
				return;
			}

			DialogResult = true;
			Close();
		}
	}
}
