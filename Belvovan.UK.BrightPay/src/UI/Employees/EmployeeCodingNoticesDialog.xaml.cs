/*
 * Shows an employer's coding notices fetched from a remote service, lets the user apply, ignore or
 * re-open them, and prints them or their action history. A connector is built from the sender ID
 * and password box, and it reports back through OnRetrieved or OnError while the State property
 * tracks the stage. Two view sources share state: every notice that has a matching action (same
 * Type and SequenceNumber) is hidden from the notice list. Each operation on notices saves the
 * entities, recomputes the employer's open-notice count from that same match, and saves again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.Utilities;
using Belvovan.UK.BrightPay;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Documents;
using Belvovan.UK.BrightPay.Data.Dps;
using Belvovan.UK.BrightPay.Properties;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Employees
{
	public partial class EmployeeCodingNoticesDialog : Belvovan.UK.BrightPay.Controls.Window, IDisposable
	{
		#region Dependency Properties

		/// <summary>
		/// Current stage of the dialog, moved through Connecting, Retrieved, Error and Idle by the
		/// button handlers and connector callbacks below.
		/// </summary>
		public static readonly DependencyProperty StateProperty = DependencyProperty.Register( "State",
			typeof( EmployeeCodingNoticesDialogState ), typeof( EmployeeCodingNoticesDialog ) );

		public EmployeeCodingNoticesDialogState State
		{
			get { return (EmployeeCodingNoticesDialogState)GetValue( StateProperty ); }
			set { SetValue( StateProperty, value ); }
		}

		public static readonly DependencyProperty SenderIdProperty = DependencyProperty.Register( "SenderId",
			typeof( string ), typeof( EmployeeCodingNoticesDialog ) );

		public string SenderId
		{
			get { return (string)GetValue( SenderIdProperty ); }
			set { SetValue( SenderIdProperty, value ); }
		}

		public static readonly DependencyProperty IsUsingAgentCredentialsProperty = DependencyProperty.Register(
			"IsUsingAgentCredentials", typeof( bool ), typeof( EmployeeCodingNoticesDialog ) );

		public bool IsUsingAgentCredentials
		{
			get { return (bool)GetValue( IsUsingAgentCredentialsProperty ); }
			set { SetValue( IsUsingAgentCredentialsProperty, value ); }
		}

		public static readonly DependencyProperty IsUsingEmployerCredentialsProperty = DependencyProperty.Register(
			"IsUsingEmployerCredentials", typeof( bool ), typeof( EmployeeCodingNoticesDialog ) );

		public bool IsUsingEmployerCredentials
		{
			get { return (bool)GetValue( IsUsingEmployerCredentialsProperty ); }
			set { SetValue( IsUsingEmployerCredentialsProperty, value ); }
		}

		/// <summary>
		/// True only when the credential set not in use is also available, so a switch has
		/// something to switch to.
		/// </summary>
		public static readonly DependencyProperty IsCredentialsSwitchableProperty = DependencyProperty.Register(
			"IsCredentialsSwitchable", typeof( bool ), typeof( EmployeeCodingNoticesDialog ) );

		public bool IsCredentialsSwitchable
		{
			get { return (bool)GetValue( IsCredentialsSwitchableProperty ); }
			set { SetValue( IsCredentialsSwitchableProperty, value ); }
		}

		public static readonly DependencyProperty ConnectingMessageProperty = DependencyProperty.Register(
			"ConnectingMessage", typeof( string ), typeof( EmployeeCodingNoticesDialog ) );

		public string ConnectingMessage
		{
			get { return (string)GetValue( ConnectingMessageProperty ); }
			set { SetValue( ConnectingMessageProperty, value ); }
		}

		public static readonly DependencyProperty ErrorMessageProperty = DependencyProperty.Register( "ErrorMessage",
			typeof( string ), typeof( EmployeeCodingNoticesDialog ) );

		public string ErrorMessage
		{
			get { return (string)GetValue( ErrorMessageProperty ); }
			set { SetValue( ErrorMessageProperty, value ); }
		}

		#endregion

		#region Local Variables

		/// <summary>
		/// Created on the first check and reused afterwards; later checks only replace its
		/// credentials, so one LoginStatusChanged subscription stays in place.
		/// </summary>
		private DpsConnector _connector;

		#endregion

		#region Local Objects

		public CollectionViewSource NoticesViewSource { get; set; }
		public CollectionViewSource NoticeActionsViewSource { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Both view sources are built before InitializeComponent so the markup has live sources to
		/// bind to once it loads.
		/// </summary>
		public EmployeeCodingNoticesDialog()
		{
			NoticesViewSource = new CollectionViewSource { Source = new System.Collections.ObjectModel.ObservableCollection<EmployeeCodingNotice>() };
			// Actionable notices sort first (true before false when descending), then oldest issue
			// date, then sequence number to keep same-day notices in order.
			NoticesViewSource.SortDescriptions.Add( new SortDescription( "IsActionable",
				System.ComponentModel.ListSortDirection.Descending ) );
			NoticesViewSource.SortDescriptions.Add( new SortDescription( "IssueDate",
				System.ComponentModel.ListSortDirection.Ascending ) );
			NoticesViewSource.SortDescriptions.Add( new SortDescription( "SequenceNumber",
				System.ComponentModel.ListSortDirection.Ascending ) );
			// The filter reads the actions collection, so the notice view must be refreshed
			// whenever actions are added or removed.
			NoticesViewSource.Filter += NoticesViewSource_Filter;

			NoticeActionsViewSource = new CollectionViewSource
				{ Source = new System.Collections.ObjectModel.ObservableCollection<EmployeeCodingNoticeAction>() };
			// Newest action dates come first; sequence number breaks ties.
			NoticeActionsViewSource.SortDescriptions.Add( new SortDescription( "ActionDate",
				System.ComponentModel.ListSortDirection.Descending ) );
			NoticeActionsViewSource.SortDescriptions.Add( new SortDescription( "SequenceNumber",
				System.ComponentModel.ListSortDirection.Ascending ) );

			InitializeComponent();
		}

		#endregion

		#region Window Event Handlers

		private void Window_Loaded( object sender, RoutedEventArgs args )
		{
			// Detaching the handler means a second Loaded event cannot add the actions twice or
			// subscribe twice.
			Loaded -= Window_Loaded;

			DataContext = Entities.Employer;
			AutoFillCredentials();

			// Add the notice actions to the observable collection
			foreach ( EmployeeCodingNoticeAction action in Entities.EmployeeCodingNoticeActions )
			{
				action.IsSelected = false; // Untick the action so it does not remain selected
				( (System.Collections.ObjectModel.ObservableCollection<EmployeeCodingNoticeAction>)
					NoticeActionsViewSource.Source ).Add( action );
			}

			// These subscriptions are matched by the removals in Dispose; without calling Dispose
			// the entities would keep the dialog reachable through these handlers.
			Entities.AddedEmployeeCodingNoticeAction += Entities_AddedEmployeeCodingNoticeAction;
			Entities.DeletedEmployeeCodingNoticeAction += Entities_DeletedEmployeeCodingNoticeAction;
		}

		/// <summary>
		/// Only detaches the entity event handlers attached in Window_Loaded; the connector is not
		/// touched here.
		/// </summary>
		public void Dispose()
		{
			Entities.AddedEmployeeCodingNoticeAction -= Entities_AddedEmployeeCodingNoticeAction;
			Entities.DeletedEmployeeCodingNoticeAction -= Entities_DeletedEmployeeCodingNoticeAction;
		}

		private void Entities_AddedEmployeeCodingNoticeAction( object sender,
			ItemEventArgs<EmployeeCodingNoticeAction> args )
		{
			// Dispatcher.Invoke runs the change on the window's thread, which WPF requires for
			// bound collections. Refreshing the notice view re-runs its filter, so the notice
			// matching the new action drops out of the list.
			Dispatcher.Invoke( () =>
			{
				( (System.Collections.ObjectModel.ObservableCollection<EmployeeCodingNoticeAction>)
					NoticeActionsViewSource.Source ).Add( args.Item );
				NoticeActionsViewSource.View.Refresh();
				NoticesViewSource.View.Refresh();
			} );
		}

		private void Entities_DeletedEmployeeCodingNoticeAction( object sender,
			ItemEventArgs<EmployeeCodingNoticeAction> args )
		{
			Dispatcher.Invoke( () =>
			{
				( (System.Collections.ObjectModel.ObservableCollection<EmployeeCodingNoticeAction>)
					NoticeActionsViewSource.Source ).Remove( args.Item );
				NoticeActionsViewSource.View.Refresh();
				NoticesViewSource.View.Refresh();
			} );
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Keeps only notices that have no action with the same Type and SequenceNumber. Non-notice
		/// items are rejected outright.
		/// </summary>
		private void NoticesViewSource_Filter( object sender, FilterEventArgs args )
		{
			var notice = args.Item as EmployeeCodingNotice;
			if ( notice == null )
			{
				args.Accepted = false;
				return;
			}

			// SequenceNumber is cast to long so it compares with the action's long value.
			args.Accepted = !( (System.Collections.ObjectModel.ObservableCollection<EmployeeCodingNoticeAction>)
				NoticeActionsViewSource.Source ).Any( e => e.Type == notice.Type && e.SequenceNumber == (long)notice.SequenceNumber );
		}

		private void SwitchCredentialsButton_Click( object sender, RoutedEventArgs args )
		{
			AutoFillCredentials( true );
		}

		/// <summary>
		/// Picks which stored credentials fill the sender ID and password box. Without a switch,
		/// agent credentials win only when they are available and either forced or no employer
		/// credentials exist. With a switch, agent credentials are chosen only if employer ones are
		/// in use now, otherwise employer ones are used. If neither set is available nothing
		/// changes.
		/// </summary>
		private void AutoFillCredentials( bool isSwitch = false )
		{
			bool isAgentCredentialsAvailable = ( Settings.Default.IsAgentCredentialsUsed &&
			                                     !String.IsNullOrEmpty( Settings.Default.AgentPayeSenderId ) &&
			                                     !String.IsNullOrEmpty( Settings.Default.AgentPayeSenderPassword ) );
			bool isEmployerCredentialsAvailable = ( !String.IsNullOrEmpty( Entities.Employer.HmrcSenderId ) &&
			                                        !String.IsNullOrEmpty( Entities.Employer.HmrcPassword ) );

			// Example: agent and employer credentials both present, agent not forced. The first
			// call takes the employer branch. A switch then takes this branch because employer
			// credentials are in use, and a further switch falls through to the employer branch
			// again.
			if ( isAgentCredentialsAvailable && ( !isSwitch || IsUsingEmployerCredentials ) &&
			     ( isSwitch || !( !Settings.Default.IsAgentCredentialsForced && isEmployerCredentialsAvailable ) ) )
			{
				SenderId = Settings.Default.AgentPayeSenderId;
				// The stored agent password is passed through SecurityUtilities.Xor before it goes
				// into the password box; the employer password below is used as stored.
				_passwordBox.Password = SecurityUtilities.Xor( Settings.Default.AgentPayeSenderPassword, "PROTECTION_KEY_PLACEHOLDER",
					10 );
				IsUsingAgentCredentials = true;
				IsUsingEmployerCredentials = false;
				IsCredentialsSwitchable = isEmployerCredentialsAvailable;
			}
			else if ( isEmployerCredentialsAvailable )
			{
				SenderId = Entities.Employer.HmrcSenderId;
				_passwordBox.Password = Entities.Employer.HmrcPassword;
				IsUsingEmployerCredentials = true;
				IsUsingAgentCredentials = false;
				IsCredentialsSwitchable = isAgentCredentialsAvailable;
			}
		}

		/// <summary>
		/// Replaces the whole notice list with the retrieved notices, then recounts open notices
		/// and saves before showing the results.
		/// </summary>
		private void OnRetrieved( List<EmployeeCodingNotice> notices )
		{
			var viewModel = (System.Collections.ObjectModel.ObservableCollection<EmployeeCodingNotice>)NoticesViewSource.Source;
			viewModel.Clear();
			foreach ( EmployeeCodingNotice notice in notices )
				viewModel.Add( notice );
			
			UpdateEmployerNumberOfOpenCodingNotices();
			
			Entities.SaveChanges();
			State = EmployeeCodingNoticesDialogState.Retrieved;
		}

		private void OnError( string message )
		{
			ErrorMessage = message;
			State = EmployeeCodingNoticesDialogState.Error;
		}

		/// <summary>
		/// Reads the sender ID and password at the moment of the click, so a credential switch
		/// takes effect on the next check.
		/// </summary>
		private void CheckButton_Click( object sender, RoutedEventArgs args )
		{
			if ( _connector == null )
			{
				_connector = new DpsConnector( Entities, SenderId, _passwordBox.Password );
				_connector.LoginStatusChanged += DpsConnector_LoginStatusChanged;
			}
			else
				_connector.SetCredentials( SenderId, _passwordBox.Password );

			// Clearing the message first stops a status from an earlier attempt from showing while
			// the new connection starts.
			ConnectingMessage = null;
			State = EmployeeCodingNoticesDialogState.Connecting;

			_connector.RetrieveEmployeeCodingNotices( Entities, OnRetrieved, OnError );
		}

		/// <summary>
		/// Status text is set through the dispatcher so the bound ConnectingMessage changes on the
		/// window's thread.
		/// </summary>
		private void DpsConnector_LoginStatusChanged( object sender, ItemEventArgs<String> args )
		{
			Dispatcher.Invoke( () => ConnectingMessage = args.Item );
		}

		private void CancelButton_Click( object sender, RoutedEventArgs args )
		{
			// The null-conditional call covers a cancel before any check has created the
			// connector.
			_connector?.Cancel();

			State = EmployeeCodingNoticesDialogState.Idle;
		}

		private void BackButton_Click( object sender, RoutedEventArgs args )
		{
			State = EmployeeCodingNoticesDialogState.Idle;
		}

		/// <summary>
		/// Acts on the list in the visible tab. A Type parameter restricts it to items whose
		/// runtime type equals it exactly, so subclasses are skipped; a null parameter selects all.
		/// Only items that pass the view's filter are touched.
		/// </summary>
		private void SelectAll_Executed( object sender, ExecutedRoutedEventArgs args )
		{
			var type = ( args.Parameter as Type );
			if ( _currentTabItem.IsSelected )
				foreach ( var notice in NoticesViewSource.View.Cast<EmployeeCodingNotice>()
					         .Where( e => type == null || e.GetType() == type ) )
					notice.IsSelected = true;
			else
				foreach ( var notice in NoticeActionsViewSource.View.Cast<EmployeeCodingNoticeAction>()
					         .Where( e => type == null || e.GetType() == type ) )
					notice.IsSelected = true;
		}

		private void SelectNone_Executed( object sender, ExecutedRoutedEventArgs args )
		{
			var type = ( args.Parameter as Type );
			if ( _currentTabItem.IsSelected )
				foreach ( var notice in NoticesViewSource.View.Cast<EmployeeCodingNotice>()
					         .Where( e => type == null || e.GetType() == type ) )
					notice.IsSelected = false;
			else
				foreach ( var notice in NoticeActionsViewSource.View.Cast<EmployeeCodingNoticeAction>()
					         .Where( e => type == null || e.GetType() == type ) )
					notice.IsSelected = false;
		}

		/// <summary>
		/// Selected notices are applied in issue-date order, oldest first. If any are not
		/// actionable the user must confirm; declining aborts before anything is applied.
		/// </summary>
		private void ApplyCodingNotices_Executed( object sender, ExecutedRoutedEventArgs args )
		{
			List<EmployeeCodingNotice> notices = NoticesViewSource.View.Cast<EmployeeCodingNotice>()
				.Where( e => e.IsSelected ).OrderBy( e => e.IssueDate ).ToList();
			if ( notices.Any( e => !e.IsActionable ) )
			{
				int count = notices.Count( e => !e.IsActionable );
				var dlg = new YesNoDialog
				{
					Title = "BrightPay 2025/26",
					Message = "Are you sure you want to continue?",
					AdditionalInformation = count.ToWordString( true ) + " of the coding notices you selected " +
					                        ( count == 1 ? "is" : "are" ) + " not actionable. If you continue, " +
					                        ( count == 1 ? "it" : "they" ) + " will simply be ignored.",
					Owner = this
				};
				if ( !dlg.ShowDialog().GetValueOrDefault() )
					return;
			}

			// The loop includes the non-actionable notices too; the confirmation text says those
			// will be ignored.
			foreach ( EmployeeCodingNotice notice in notices )
				notice.Apply( Entities );

			Entities.SaveChanges();
			
			// The count is recomputed from the entities' action list after the first save, and
			// then saved in its own pass.
			UpdateEmployerNumberOfOpenCodingNotices();
			
			Entities.SaveChanges();
		}

		private void ApplyCodingNotices_CanExecute( object sender, CanExecuteRoutedEventArgs args )
		{
			args.CanExecute = NoticesViewSource != null && ( NoticesViewSource.View.Cast<EmployeeCodingNotice>()
				.Any( e => e.IsSelected && e.IsActionable ) );
		}

		/// <summary>
		/// Every selected notice in the filtered view is ignored, actionable or not, which is why
		/// the CanExecute check only needs a selection.
		/// </summary>
		private void IgnoreCodingNotices_Executed( object sender, ExecutedRoutedEventArgs args )
		{
			foreach ( EmployeeCodingNotice notice in NoticesViewSource.View.Cast<EmployeeCodingNotice>()
				         .Where( e => e.IsSelected ) )
				notice.Ignore( Entities );

			Entities.SaveChanges();
			
			UpdateEmployerNumberOfOpenCodingNotices();
			
			Entities.SaveChanges();
		}

		private void IgnoreCodingNotices_CanExecute( object sender, CanExecuteRoutedEventArgs args )
		{
			args.CanExecute = NoticesViewSource != null && ( NoticesViewSource.View.Cast<EmployeeCodingNotice>()
				.Any( e => e.IsSelected ) );
		}

		/// <summary>
		/// After confirmation, each selected action is re-opened along with its matching notice.
		/// The lookup searches the unfiltered source because the filtered view hides notices that
		/// have actions; it passes null when no retrieved notice matches, such as before any check.
		/// </summary>
		private void ReopenCodingNotices_Executed( object sender, ExecutedRoutedEventArgs args )
		{
			var dlg = new YesNoDialog { Title = "BrightPay 2025/26" };
			dlg.Message = "Are you sure you want to re-open the selected coding notices?";
			dlg.AdditionalInformation =
				"Re-opening a coding notice will not undo any applied actions (e.g. tax code or Student Loan date changes). It will simply re-enable and re-assess the notice, comparing it against your employee data as it currently stands.";
			dlg.Owner = this;
			if ( dlg.ShowDialog().GetValueOrDefault() )
			{
				foreach ( var notice in NoticeActionsViewSource.View.Cast<EmployeeCodingNoticeAction>()
					         .Where( e => e.IsSelected ) )
					notice.Reopen( Entities, ( (System.Collections.ObjectModel.ObservableCollection<EmployeeCodingNotice>)
						NoticesViewSource.Source ).FirstOrDefault( e =>
						e.Type == notice.Type && (long)e.SequenceNumber == notice.SequenceNumber ) );

				Entities.SaveChanges();
				
				UpdateEmployerNumberOfOpenCodingNotices();
				
				Entities.SaveChanges();
			}
		}

		private void ReopenCodingNotices_CanExecute( object sender, CanExecuteRoutedEventArgs args )
		{
			args.CanExecute = ( NoticeActionsViewSource != null &&
			                    NoticeActionsViewSource.View.Cast<EmployeeCodingNoticeAction>()
				                    .Any( e => e.IsSelected ) );
		}

		private void Print_Executed( object sender, ExecutedRoutedEventArgs args )
		{
			// Any parameter that is not a print option is silently ignored.
			if ( !( args.Parameter is EmployeeCodingNoticesDialogPrintOption ) )
				return;

			var option = (EmployeeCodingNoticesDialogPrintOption)args.Parameter;
			if ( option == EmployeeCodingNoticesDialogPrintOption.CurrentList )
			{
				var document = new EmployeeCodingNoticesDocument( Entities,
					NoticesViewSource.View.Cast<EmployeeCodingNotice>() );
				( (MainWindow)Owner ).RegisterChildWindow( document.GetPrintDocument().PrintPreview( Dispatcher,
					new DocumentInfo( new DocumentSettings( "Employee Coding Notices", false ), PageOrientation.Portrait,
						Entities.Employer.GetClientRecipientOptions() )
					{
						Title = Entities.Employer.Name + " - Employee Coding Notices",
						ExportPath = App.GetExportPath( Entities.FilePath, "Reports" )
					} ) );
			}
			else
			{
				DateTime today = DateTimeUtilities.UtcToday;
				// toDate is tomorrow so that entries issued today still pass the strict IssueDate
				// < toDate test. With the one-week option, fromDate is seven days before tomorrow,
				// which covers today and the six days before it. Unknown options leave fromDate
				// null, meaning no lower bound.
				DateTime toDate = today.AddDays( 1 );
				DateTime? fromDate;
				if ( option == EmployeeCodingNoticesDialogPrintOption.History1Week )
					fromDate = toDate.AddDays( -7 );
				else if ( option == EmployeeCodingNoticesDialogPrintOption.History2Weeks )
					fromDate = toDate.AddDays( -14 );
				else if ( option == EmployeeCodingNoticesDialogPrintOption.History4Weeks )
					fromDate = toDate.AddDays( -28 );
				else if ( option == EmployeeCodingNoticesDialogPrintOption.History1Month )
					fromDate = toDate.AddMonths( -1 );
				else if ( option == EmployeeCodingNoticesDialogPrintOption.History3Months )
					fromDate = toDate.AddMonths( -3 );
				else if ( option == EmployeeCodingNoticesDialogPrintOption.History6Months )
					fromDate = toDate.AddMonths( -6 );
				else
					fromDate = null;

				// An action is kept if either its issue or action date falls on or after fromDate,
				// so an old notice acted on recently still prints. A setting can drop ignored
				// actions.
				var actions = NoticeActionsViewSource.View.Cast<EmployeeCodingNoticeAction>().Where( e =>
					( !fromDate.HasValue || e.IssueDate >= fromDate.Value || e.ActionDate >= fromDate.Value ) &&
					e.IssueDate < toDate && ( !Settings.Default.IsNotPrintIgnoredCodingNotices || !e.IsIgnored ) );
				// Checked before building the document so the user gets a message instead of an
				// empty report.
				if ( !actions.Any() )
				{
					var dlg = new MessageDialog { Title = "BrightPay 2025/26" };
					dlg.Message = "There are no coding notices for the selected date range.";
					dlg.Owner = this;
					dlg.ShowDialog();
					return;
				}

				var document =
					new EmployeeCodingNoticeActionsDocument( Entities, actions, fromDate, today );
				( (MainWindow)Owner ).RegisterChildWindow( document.GetPrintDocument().PrintPreview( Dispatcher,
					new DocumentInfo( new DocumentSettings( "Employee Coding Notices", false ), PageOrientation.Portrait,
						Entities.Employer.GetClientRecipientOptions() )
					{
						Title = Entities.Employer.Name + " - Employee Coding Notices",
						ExportPath = App.GetExportPath( Entities.FilePath, "Reports" )
					} ) );
			}
		}

		/// <summary>
		/// Printing is enabled only when the visible tab's list control shows at least one item;
		/// the null checks cover calls made before the named controls exist.
		/// </summary>
		private void Print_CanExecute( object sender, CanExecuteRoutedEventArgs args )
		{
			args.CanExecute =
				( _currentTabItem != null && _currentTabItem.IsSelected && _noticesItemsControl != null &&
				  _noticesItemsControl.HasItems ) ||
				( _historyTabItem != null && _historyTabItem.IsSelected && _actionsItemsControl != null &&
				  _actionsItemsControl.HasItems );
		}

		#endregion

		#region Local Methods

		/// <summary>
		/// Counts retrieved notices that have no stored action with the same Type and
		/// SequenceNumber, mirroring the notice filter. Actions are projected to a list once so
		/// each notice is compared in memory rather than by re-enumerating the entity collection.
		/// </summary>
		private void UpdateEmployerNumberOfOpenCodingNotices()
		{
			var actions = Entities.EmployeeCodingNoticeActions
				.Select( e => new { e.Type, e.SequenceNumber } ).ToList();
			Entities.Employer.NumberOfOpenCodingNotices = ( (System.Collections.ObjectModel.ObservableCollection<EmployeeCodingNotice>)
				NoticesViewSource.Source ).Count( e =>
					!actions.Any( f => f.Type == e.Type && f.SequenceNumber == (long)e.SequenceNumber ) );
		}

		#endregion

	}
}
