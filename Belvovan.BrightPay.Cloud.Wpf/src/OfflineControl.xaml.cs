/*
 * Sets the control's data context to the application-wide cloud client, so the running Application
 * must implement IApplicationWithCloudClient or the cast throws.
 */
using Belvovan.BrightPay.Cloud.Client.Async;

namespace Belvovan.BrightPay.Cloud.Wpf
{
	/// <summary>
	/// Interaction logic for OfflineControl.xaml
	/// </summary>
	public partial class OfflineControl : System.Windows.Controls.UserControl
	{
		public OfflineControl()
		{
			DataContext = ((IApplicationWithCloudClient)System.Windows.Application.Current).CloudClient;
			InitializeComponent();
		}
	}
} // namespace Belvovan.BrightPay.Cloud.Wpf
