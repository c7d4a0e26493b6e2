/*
 * Shows a notice that another user closed this user's session for one employer. The employer is
 * the data context, and the session and an optional last sync time are exposed as properties. The
 * continue-working command sets a true dialog result. A plain close leaves the result unset, so
 * ShowDialog returns false.
 */
using System.Windows;
using System.Windows.Input;
using Belvovan.BrightPay.Cloud.Client.Async;

namespace Belvovan.BrightPay.Cloud.Wpf
{
	public partial class SessionClosedByOtherUserDialog : Window
	{
		public CloudEmployer Employer
		{
			get { return DataContext as CloudEmployer; }
		}

		public ConnectSessionInfo Session { get; set; }
		/// <summary>
		/// LastSyncTime holds a real value only when this is true; otherwise it keeps its default.
		/// </summary>
		public bool HasLastSyncTime { get; set; }
		public System.DateTime LastSyncTime { get; set; }
		readonly string _guid = System.Guid.NewGuid().ToString();

		public SessionClosedByOtherUserDialog(CloudEmployer employer, ConnectSessionInfo session, System.DateTime? lastSyncTime)
		{
			DataContext = employer;
			Session = session;
			HasLastSyncTime = lastSyncTime.HasValue;
			if (HasLastSyncTime)
			{
				LastSyncTime = lastSyncTime.Value;
			}
			InitializeComponent();
		}

		private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			Close();
		}

		private void CloudClosedSessionContinueWorking_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			DialogResult = true;
			Close();
		}
	} // class SessionClosedByOtherUserDialog
} // namespace Belvovan.BrightPay.Cloud.Wpf
