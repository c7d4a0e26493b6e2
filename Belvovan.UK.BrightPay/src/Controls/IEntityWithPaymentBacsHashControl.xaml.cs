using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.Controls {
	/// <summary>
	/// Interaction logic for IEntityWithPaymentBacsHashControl.xaml
	/// </summary>
	public partial class IEntityWithPaymentBacsHashControl : UserControl {
		public IEntityWithPaymentBacsHashControl() {
			// Loads the layout from the matching XAML; the control has no other setup.
			InitializeComponent();
		}
	}
}
