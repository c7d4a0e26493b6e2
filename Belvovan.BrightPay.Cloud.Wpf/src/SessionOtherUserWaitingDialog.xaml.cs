/*
 * Shows a notice that another user is waiting for the employer's payroll edit session. The
 * employer is the data context, and the waiting user's details are exposed as a property.
 */
using Belvovan.BrightPay.Cloud.Client.Async;
using Belvovan.BrightPay.Cloud.Client.Models;

namespace Belvovan.BrightPay.Cloud.Wpf
{
	/// <summary>
	/// Interaction logic for SessionOtherUserWaiting.xaml
	/// </summary>
	public partial class SessionOtherUserWaitingDialog : System.Windows.Window
	{
		public CloudEmployer Employer
		{
			get { return DataContext as CloudEmployer; }
		}

		public PayrollEditSessionWaitingUserInfo WaitingUser { get; set; }

		public SessionOtherUserWaitingDialog(CloudEmployer employer, PayrollEditSessionWaitingUserInfo waitingUser)
		{
			DataContext = employer;
			WaitingUser = waitingUser;
			InitializeComponent();
		}

		/// <summary>
		/// Closes without setting a dialog result, so ShowDialog returns false.
		/// </summary>
		private void Close_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs args)
		{
			Close();
		}
	} // class SessionOtherUserWaitingDialog
} // namespace Belvovan.BrightPay.Cloud.Wpf
