using System.Windows;
using Belvovan.Windows;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Popup = System.Windows.Controls.Primitives.Popup;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
	/// <summary>
	/// Interaction logic for RepeatablePayslipItemSettingsControl.xaml.
	/// </summary>
	public partial class RepeatablePayslipItemSettingsControl : UserControl
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="RepeatablePayslipItemSettingsControl"/> class.
		/// </summary>
		public RepeatablePayslipItemSettingsControl()
			=> InitializeComponent();

		// wire up handlers after main content is shown
		private void UserControl_Loaded(object sender, RoutedEventArgs args)
		{
			// Detach at once so the popup handler below is added only once, even if the control is
			// loaded again.
			Loaded -= UserControl_Loaded;
			// Only an IRepeatablePayslipItem becomes the data; any other popup content sets null,
			// so the bindings never see another item type.
			this.FindAncestor<Popup>().DataContextChanged +=
				(s, a) => DataContext = a.NewValue is IRepeatablePayslipItem ? a.NewValue : null;
		}

	}

}
