using System.Windows;
using System.Windows.Controls;
using Belvovan.Windows;
using Belvovan.UK.BrightPay.Data;
using Popup = System.Windows.Controls.Primitives.Popup;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
	/// <summary>
	/// Interaction logic for SavingsSchemeTransactionSettingsControl.xaml.
	/// </summary>
	public partial class SavingsSchemeTransactionSettingsControl : UserControl
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="SavingsSchemeTransactionSettingsControl"/> class.
		/// </summary>
		public SavingsSchemeTransactionSettingsControl()
			=> InitializeComponent();

		// wire up handlers after main content is shown
		private void UserControl_Loaded(object sender, RoutedEventArgs args)
		{
			// Detach at once so a later reload never adds a second popup handler.
			Loaded -= UserControl_Loaded;
			// Only a SavingsSchemeTransaction becomes the data; any other popup content sets null,
			// so the bindings stay empty.
			this.FindAncestor<Popup>().DataContextChanged +=
				(s, a) => DataContext = a.NewValue is SavingsSchemeTransaction ? a.NewValue : null;
		}

	}

}
