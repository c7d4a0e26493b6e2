/*
 * Presents a dialog for when another user's session is in progress on an employer. The user can
 * either force their own session after confirming, or ask the shared cloud client for a
 * notification. The constructor subscribes to the client's three notification events, and
 * Window_Closing removes those handlers so the client no longer references the dialog. Each
 * handler ignores events not tagged with this dialog's identity, then moves State from Alert to
 * RequestingNotification, RequestedNotification or Error. Callers read ForceSession after a true
 * dialog result.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Belvovan.BrightPay.Cloud.Client.Async;
using Belvovan.Windows;

namespace Belvovan.BrightPay.Cloud.Wpf
{
	/// <summary>
	/// Interaction logic for SessionOtherSessionInProgressDialog.xaml
	/// </summary>
	public partial class SessionOtherSessionInProgressDialog : Window
	{
		/// <summary>
		/// Alert is the default state, and the constructor sets it again explicitly.
		/// </summary>
		public static readonly DependencyProperty StateProperty = DependencyProperty.Register(
			"State",
			typeof(SessionOtherSessionInProgressDialogState),
			typeof(SessionOtherSessionInProgressDialog),
			new FrameworkPropertyMetadata(SessionOtherSessionInProgressDialogState.Alert));
		public SessionOtherSessionInProgressDialogState State
		{
			get { return (SessionOtherSessionInProgressDialogState)GetValue(StateProperty); }
			set { SetValue(StateProperty, value); }
		}

		public static readonly DependencyProperty ErrorProperty = DependencyProperty.Register(
			"Error",
			typeof(CloudClientError),
			typeof(SessionOtherSessionInProgressDialog),
			null);
		public CloudClientError Error
		{
			get { return (CloudClientError)GetValue(ErrorProperty); }
			set { SetValue(ErrorProperty, value); }
		}

		public CloudEmployer Employer
		{
			get { return DataContext as CloudEmployer; }
		}

		public ConnectSessionInfo Session { get; set; }
		public bool ForceSession { get; set; }

		/// <summary>
		/// Identity sent with each notification request. The handlers drop events carrying any
		/// other identity, so several dialogs sharing one client react only to their own requests.
		/// </summary>
		readonly string _guid = Guid.NewGuid().ToString();
		CloudClient _client;

		public SessionOtherSessionInProgressDialog(CloudEmployer employer, ConnectSessionInfo session)
		{
			DataContext = employer;
			Session = session;
			State = SessionOtherSessionInProgressDialogState.Alert;

			_client = ((IApplicationWithCloudClient)Application.Current).CloudClient;
			if (!_client.IsSignedIn)
			{
				Close();
				return;
			}

			_client.RequestedSessionNotification += _client_RequestedSessionNotification;
			_client.RequestingSessionNotification += _client_RequestingSessionNotification;
			_client.RequestSessionNotificationFailed += _client_RequestSessionNotificationFailed;

			InitializeComponent();
		}

		private void Window_Closing(object sender, CancelEventArgs args)
		{
			_client.RequestingSessionNotification -= _client_RequestingSessionNotification;
			_client.RequestedSessionNotification -= _client_RequestedSessionNotification;
			_client.RequestSessionNotificationFailed -= _client_RequestSessionNotificationFailed;
			_client = null;
		}

		private void CloudForceOpenSession_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			var yesNoDialog = new YesNoDialog
			{
				Title = "Confirm",
				Message = "Are you sure you want to continue to access " + Employer.Name + "?",
				AdditionalInformation = "If you continue, " + Session.UserFirstName + " will not be able to synchronise any pending changes to BrightPay Connect.",
				YesButtonLabel = "Continue",
				NoButtonLabel = "Cancel",
				Owner = this
			};
			// ShowDialog is true only when Continue is chosen; cancelling leaves this dialog open
			// and its state unchanged.
			if (yesNoDialog.ShowDialog() == true)
			{
				// Set before the true result so the caller can tell that the user chose to
				// override the other session.
				ForceSession = true;
				DialogResult = true;
				Close();
			}
		}

		private void CloudRequestSessionNotification_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// Tagging the request with _guid lets the client's later events be matched back to
			// this dialog.
			_client.RequestSessionNotification(_guid, Employer.CloudId);
		}

		private void _client_RequestingSessionNotification(object sender, CloudClientEventArgs args)
		{
			if (args.Identity != _guid) return;
			State = SessionOtherSessionInProgressDialogState.RequestingNotification;
		}

		private void _client_RequestedSessionNotification(object sender, CloudClientEventArgs args)
		{
			if (args.Identity != _guid) return;
			State = SessionOtherSessionInProgressDialogState.RequestedNotification;
		}

		private void _client_RequestSessionNotificationFailed(object sender, CloudClientErrorEventArgs args)
		{
			if (args.Identity != _guid) return;
			// Error is assigned before State, so anything reacting to the Error state already sees
			// the failure details.
			Error = args.Error;
			State = SessionOtherSessionInProgressDialogState.Error;
		}

		private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// An explicit false result separates a plain close from the forced-session outcome.
			DialogResult = false;
			Close();
		}

	} // class SessionOtherSessionInProgressDialog
} // namespace Belvovan.BrightPay.Cloud.Wpf
