using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.ComponentModel;
using Belvovan.Windows;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Nest;
using Path = System.IO.Path;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
	/// <summary>
	/// Interaction logic for NestValidateSetupDialog.xaml
	/// </summary>
	public partial class NestValidateSetupDialog : Belvovan.UK.BrightPay.Controls.Window, IDisposable
	{
		#region Constructor

		public NestValidateSetupDialog(AeAccount account)
		{
			_account = account;
			// The collections are created once here and later only cleared and refilled, never
			// replaced, so the casts in ReadRequest and UpdateNumbers hold. The sort key "Order"
			// is a property name resolved at run time, so renaming that property silently drops
			// the sort.
			this.GroupComparisonsViewSource = new CollectionViewSource {Source = new ObservableCollection<GroupComparison>()};
			this.GroupComparisonsViewSource.SortDescriptions.Add(new SortDescription("Order", ListSortDirection.Ascending));
			this.PaymentSourceComparisonsViewSource = new CollectionViewSource { Source = new ObservableCollection<PaymentSourceComparison>() };
			this.PaymentSourceComparisonsViewSource.SortDescriptions.Add(new SortDescription("Order", ListSortDirection.Ascending));
			this.InitializeComponent();
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Defaults to Loading so the loading view shows before Window_Loaded picks the real state.
		/// </summary>
		public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(NestValidateSetupDialogState), typeof(NestValidateSetupDialog), new FrameworkPropertyMetadata(NestValidateSetupDialogState.Loading));
		/// <summary>
		/// Gets or sets the state of the control.
		/// </summary>
		public NestValidateSetupDialogState State
		{
			get { return (NestValidateSetupDialogState) this.GetValue(StateProperty); }
			set { this.SetValue(StateProperty, value); }
		}

		public static readonly DependencyProperty NumberOfActionableGroupComparisonsProperty = DependencyProperty.Register("NumberOfActionableGroupComparisons", typeof(int), typeof(NestValidateSetupDialog));
		public int NumberOfActionableGroupComparisons
		{
			get { return (int) this.GetValue(NumberOfActionableGroupComparisonsProperty); }
			set { this.SetValue(NumberOfActionableGroupComparisonsProperty, value); }
		}

		public static readonly DependencyProperty NumberOfActionablePaymentSourceComparisonsProperty = DependencyProperty.Register("NumberOfActionablePaymentSourceComparisons", typeof(int), typeof(NestValidateSetupDialog));
		public int NumberOfActionablePaymentSourceComparisons
		{
			get { return (int) this.GetValue(NumberOfActionablePaymentSourceComparisonsProperty); }
			set { this.SetValue(NumberOfActionablePaymentSourceComparisonsProperty, value); }
		}

		public static readonly DependencyProperty ResponseTimeProperty = DependencyProperty.Register("ResponseTime", typeof(DateTime), typeof(NestValidateSetupDialog));
		public DateTime ResponseTime
		{
			get { return (DateTime) this.GetValue(ResponseTimeProperty); }
			set { this.SetValue(ResponseTimeProperty, value); }
		}

		public CollectionViewSource GroupComparisonsViewSource { get; private set; }
		public CollectionViewSource PaymentSourceComparisonsViewSource { get; private set; }

		#endregion

		#region Window & Dialog Event Handlers

		/// <summary>
		/// Handles the window's Loaded event.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs args)
		{
			// Unsubscribe from our Loaded event.
			this.Loaded -= this.Window_Loaded;

			// Subscribe to the account's web service events.
			_account.WebServiceResponseProcessed += this.Entity_WebServiceResponseProcessed;


			GetCurrentSetupDetailsRequest request = NestWebServiceRequest.GetCurrentSetupDetailsRequest(_account);
			// Reuse the latest request if it succeeded or is still in flight, so reopening the
			// dialog does not send a duplicate. No request, or one that failed, threw, was
			// unauthorised or is Unknown, triggers a fresh send.
			if(request != null && (request.Status == AeWebServiceRequestStatus.Success || request.Status == AeWebServiceRequestStatus.Acknowledged || request.Status == AeWebServiceRequestStatus.Sent))
			{ this.ReadRequest(request); }
			else
			{ this.Send(); }
		}

		/// <summary>
		/// Releases unmanaged and managed resources.
		/// </summary>
		public void Dispose()
		{
			// Removes the subscription made in Window_Loaded. Without it the account keeps a
			// reference to the dialog and the handler keeps running after it closes.
			_account.WebServiceResponseProcessed -= this.Entity_WebServiceResponseProcessed;
		}

		#endregion

		#region Private Methods

		private void Send()
		{
			// If the user is not authorised for this action, send nothing and show the authentication
			// error, from which Refresh can try again.
			if(!WebServiceHelper.Authorise(this, _account)) { this.State = NestValidateSetupDialogState.AuthenticationError; return; }

			// A new request is created for each send. Its result arrives through
			// WebServiceResponseProcessed, not here.
			GetCurrentSetupDetailsRequest request = new GetCurrentSetupDetailsRequest(_account);
			request.SendAsync();
		}

		/// <summary>
		/// Handles the account's WebServiceResponseProcessed event.
		/// </summary>
		private void Entity_WebServiceResponseProcessed(object sender, AeWebServiceResponseProcessedEventArgs args)
		{
			// The response event may be raised off the UI thread, and dependency properties and
			// the collections behind the bound views can only be changed on the dispatcher thread.
			// Invoke blocks the raising thread until the update is done.
			this.Dispatcher.Invoke((Action) (() =>
			{
				// If the request is not one that has been sent, do nothing.
				if(args.OriginalRequest == null || args.OriginalRequest.Thread.Type != AeWebServiceThreadType.GetCurrentSetupDetails || args.LatestRequest.IsStatusChangeProvisional) { return; }

				// If the request is not of the correct type, do nothing.
				GetCurrentSetupDetailsRequest request = args.OriginalRequest as GetCurrentSetupDetailsRequest;
				if(request == null) { return; }

				this.ReadRequest(request);
			}));
		}

		private void ReadRequest(GetCurrentSetupDetailsRequest request)
		{
			switch (request.Status)
			{
				// Unknown and Sent are both shown as still loading.
				case AeWebServiceRequestStatus.Unknown:
				case AeWebServiceRequestStatus.Sent:
				{
					this.State = NestValidateSetupDialogState.Loading;
					break;
				}
				case AeWebServiceRequestStatus.Failed:
				{
					this.State = NestValidateSetupDialogState.Error;
					break;
				}
				case AeWebServiceRequestStatus.Unauthorized:
				{
					this.State = NestValidateSetupDialogState.AuthenticationError;
					break;
				}
				case AeWebServiceRequestStatus.Acknowledged:
				{
					DateTime? responseTime = request.GetExpectedCompletionTime();
					// With no expected completion time, ResponseTime falls back to
					// DateTime.MinValue.
					this.ResponseTime = responseTime.HasValue ? responseTime.Value : DateTime.MinValue;
					this.State = NestValidateSetupDialogState.Polling;
					break;
				}
				case AeWebServiceRequestStatus.Exception:
				{
					this.State = NestValidateSetupDialogState.Error;
					break;
				}
				case AeWebServiceRequestStatus.Success:
				{
					ObservableCollection<GroupComparison> groupComparisons = (ObservableCollection<GroupComparison>) this.GroupComparisonsViewSource.Source;
					// Clear before refilling so a refresh or poll does not duplicate rows. A null
					// list from the response leaves the table empty.
					groupComparisons.Clear();
					if (request.GroupComparisons != null) { foreach (GroupComparison comparison in request.GroupComparisons) { groupComparisons.Add(comparison); } }

					ObservableCollection<PaymentSourceComparison> contributionAmountBandComparisons = (ObservableCollection<PaymentSourceComparison>) this.PaymentSourceComparisonsViewSource.Source;
					contributionAmountBandComparisons.Clear();
					if (request.PaymentSourceComparisons != null) { foreach (PaymentSourceComparison comparison in request.PaymentSourceComparisons) { contributionAmountBandComparisons.Add(comparison); } }

					// ResponseTime holds the expected completion time while Polling, and the
					// actual response time once Loaded.
					this.ResponseTime = request.ResponseTime;
					this.UpdateNumbers();
					this.State = NestValidateSetupDialogState.Loaded;
					break;
				}
			}
		}

		/// <summary>
		/// Creating or deleting a group asks for confirmation first. Other group actions run at
		/// once.
		/// </summary>
		private void GroupActionHyperlink_Click(object sender, RoutedEventArgs args)
		{
			// Get the comparison that contains the action we have attempted to process, if any.
			GroupComparison comparison = ((FrameworkContentElement) args.Source).DataContext as GroupComparison;
			if(comparison == null) { return; }

			// As a safety net, we provide a confirmation before performing certain actions.
			if(comparison.Action == NestComparisonAction.RemoteUpdateLocal)
			{
				YesNoDialog dialog = new YesNoDialog { Title = "BrightPay 2017/18" };
				dialog.Message = $"Are you sure you want to create the group '{comparison.RemoteName}' in BrightPay?";
				dialog.AdditionalInformation = "If you don't require this group, you should instead remove it from your NEST account online.";
				dialog.Owner = System.Windows.Window.GetWindow(this);
				if(dialog.ShowDialog() != true) { return; }
			}
			if (comparison.Action == NestComparisonAction.LocalDeleteGroup)
			{
				YesNoDialog dialog = new YesNoDialog { Title = "BrightPay 2017/18" };
				dialog.Message = $"Are you sure you want to delete the group '{comparison.LocalGroup.Name}'?";
				dialog.AdditionalInformation = "If you require this group, you should instead set it up in your NEST account online with the exact settings you have used in BrightPay.";
				dialog.Owner = System.Windows.Window.GetWindow(this);
				if (dialog.ShowDialog() != true) { return; }
			}

			// If this is a local deletion, ensure that no employees are still enrolled in the group yet.
			if (comparison.Action == NestComparisonAction.LocalDeleteGroup && comparison.LocalGroup.Deductions.Any())
			{
				MessageDialog dialog = new MessageDialog { Title = "BrightPay 2017/18" };
				dialog.Message = $"One or more employees have been enrolled into the group '{comparison.LocalGroup.Name}', and so it cannot be deleted.";
				dialog.AdditionalInformation = "To delete this group, you must first re-open any payslips with contributions for this group and then undo any enrolments into the group. If you require this group, you should instead set it up in your NEST account online with the exact settings you have used in BrightPay.";
				dialog.Owner = System.Windows.Window.GetWindow(this);
				dialog.ShowDialog();
				return;
			}

			// Make the desired change.
			comparison.ProcessAction(_account);

			// Update the counts.
			this.UpdateNumbers();
		}

		private void PaymentSourceActionHyperlink_Click(object sender, RoutedEventArgs args)
		{
			// Get the comparison that contains the action we have attempted to process, if any.
			PaymentSourceComparison comparison = ((FrameworkContentElement) args.Source).DataContext as PaymentSourceComparison;
			if(comparison == null) { return; }

			// Make the desired change.
			comparison.ProcessAction(_account);

			// Update the counts.
			this.UpdateNumbers();
		}

		private void UpdateNumbers()
		{
			// A comparison counts only while it still needs an action and has not yet been
			// actioned. This is rerun after each click so the counts fall as the user fixes items.
			this.NumberOfActionableGroupComparisons = ((ObservableCollection<GroupComparison>) this.GroupComparisonsViewSource.Source).Count(e => e.Action != NestComparisonAction.None && !e.IsActioned);
			this.NumberOfActionablePaymentSourceComparisons = ((ObservableCollection<PaymentSourceComparison>) this.PaymentSourceComparisonsViewSource.Source).Count(e => e.Action != NestComparisonAction.None && !e.IsActioned);
		}

		private void Refresh_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// Only allow users to try and re-send the setup details request if we are finished with any previous attempt.
			if(this.State != NestValidateSetupDialogState.Loaded && this.State != NestValidateSetupDialogState.Error && this.State != NestValidateSetupDialogState.AuthenticationError) { return; }

			// Send a new request.
			this.State = NestValidateSetupDialogState.Loading;
			this.Send();
		}

		private void AePollSubmission_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// Only poll while we are waiting on a response.
			if(this.State != NestValidateSetupDialogState.Polling) { return; }

			// If the user is not authorised for this action, do nothing.
			if(!WebServiceHelper.Authorise(this, _account)) { return; }

			// Find the latest submission attempt.
			GetCurrentSetupDetailsRequest request = NestWebServiceRequest.GetCurrentSetupDetailsRequest(_account);
			// With no earlier request there is nothing to poll, so the state stays Polling.
			if(request == null) { return; }

			// Update the state.
			this.State = NestValidateSetupDialogState.Loading;

			// Poll for it.
			request.Poll();
		}
		#endregion

		private readonly AeAccount _account;
    }
}
