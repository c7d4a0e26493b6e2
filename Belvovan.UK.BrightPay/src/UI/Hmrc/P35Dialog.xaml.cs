/*
 * Runs the end-of-year P35 and P14 submission dialog, which sends returns through a GovTalk
 * submission control or opens print previews of them. On load it caches the employees whose P14
 * applies, flags whether a contracted-out number is needed, works out which submission kinds are
 * allowed, and wires the control's events. The Send command records the submission type, then
 * either builds the message at once or, for P14-only kinds, moves to an employee-selection state
 * first. On completion the dialog logs the exchange, marks the employer and employees as sent,
 * saves, and recomputes the permissions. Buttons move State between Normal, the two selecting
 * states and Sending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.XPath;
using Belvovan.Utilities;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.GovTalk;
using Belvovan.Windows;
using Window = Belvovan.UK.BrightPay.Controls.Window;

namespace Belvovan.UK.BrightPay.UI.Hmrc
{
	/// <summary>
	/// P35/P14 sending dialog
	/// </summary>
	public partial class P35Dialog
	{
		#region Dependency properties

		/// <summary>
		/// These are registered as dependency properties so that setting State or any CanSubmit
		/// flag from code raises WPF change notification for anything bound to them.
		/// </summary>
		public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(P35DialogState), typeof(P35Dialog));
		public static readonly DependencyProperty SubmissionTypeProperty = DependencyProperty.Register("SubmissionType", typeof(EndOfYearSubmissionType?), typeof(P35Dialog));
		public static readonly DependencyProperty CanSubmitP35AndP14sProperty = DependencyProperty.Register("CanSubmitP35AndP14s", typeof(bool), typeof(P35Dialog));
		public static readonly DependencyProperty CanSubmitAmendedP35AndP14sProperty = DependencyProperty.Register("CanSubmitAmendedP35AndP14s", typeof(bool), typeof(P35Dialog));
		public static readonly DependencyProperty CanSubmitP35Property = DependencyProperty.Register("CanSubmitP35", typeof(bool), typeof(P35Dialog));
		public static readonly DependencyProperty CanSubmitAmendedP35Property = DependencyProperty.Register("CanSubmitAmendedP35", typeof(bool), typeof(P35Dialog));
		public static readonly DependencyProperty CanSubmitP14sProperty = DependencyProperty.Register("CanSubmitP14s", typeof(bool), typeof(P35Dialog));
		public static readonly DependencyProperty CanSubmitAmendedP14sProperty = DependencyProperty.Register("CanSubmitAmendedP14s", typeof(bool), typeof(P35Dialog));
		public static readonly DependencyProperty IsSuccessfulProperty = DependencyProperty.Register("IsSuccessful", typeof(bool), typeof(P35Dialog));

		public P35DialogState State
		{
			get { return (P35DialogState) GetValue(StateProperty); }
			set { SetValue(StateProperty, value); }
		}

		public EndOfYearSubmissionType? SubmissionType
		{
			get { return (EndOfYearSubmissionType?) GetValue(SubmissionTypeProperty); }
			set { SetValue(SubmissionTypeProperty, value); }
		}

		public bool CanSubmitP35AndP14s
		{
			get { return (bool) GetValue(CanSubmitP35AndP14sProperty); }
			set { SetValue(CanSubmitP35AndP14sProperty, value); }
		}

		public bool CanSubmitAmendedP35AndP14s
		{
			get { return (bool) GetValue(CanSubmitAmendedP35AndP14sProperty); }
			set { SetValue(CanSubmitAmendedP35AndP14sProperty, value); }
		}

		public bool CanSubmitP35
		{
			get { return (bool) GetValue(CanSubmitP35Property); }
			set { SetValue(CanSubmitP35Property, value); }
		}

		public bool CanSubmitAmendedP35
		{
			get { return (bool) GetValue(CanSubmitAmendedP35Property); }
			set { SetValue(CanSubmitAmendedP35Property, value); }
		}

		public bool CanSubmitP14s
		{
			get { return (bool) GetValue(CanSubmitP14sProperty); }
			set { SetValue(CanSubmitP14sProperty, value); }
		}

		public bool CanSubmitAmendedP14s
		{
			get { return (bool) GetValue(CanSubmitAmendedP14sProperty); }
			set { SetValue(CanSubmitAmendedP14sProperty, value); }
		}

		public bool IsSuccessful
		{
			get { return (bool) GetValue(IsSuccessfulProperty); }
			set { SetValue(IsSuccessfulProperty, value); }
		}

		#endregion

		/// <summary>
		/// This casts the DataContext, so it throws if the DataContext is set to anything other
		/// than an Employer.
		/// </summary>
		private Employer Employer
		{
			get { return (Employer) DataContext; }
		}

		// Cached values
		private List<Employee> _p14Employees;

		/// <summary>
		/// Creates a new <see cref="P35Dialog"/> instance.
		/// </summary>
		public P35Dialog()
		{
			InitializeComponent();
		}

		// ReSharper disable InconsistentNaming

		private void Window_Loaded(object sender, RoutedEventArgs args)
		{
			// Loaded can fire again, for example after the window is re-parented, so the handler
			// unsubscribes to ensure setup and event wiring happen only once.
			Loaded -= Window_Loaded;

			// ToList loads every employee first, so IsP14Applicable is evaluated in memory. The
			// result is cached for the dialog's lifetime and is not refreshed afterwards.
			_p14Employees = Entities.Employees.ToList().Where(e => e.IsP14Applicable()).ToList();
			// Any closed payslip on a contracted-out NI table (D, E or L) makes the contracted-out number mandatory;
			// CanSendP35 enforces this before a P35 is sent.
			Employer.IsEmployerContractedOutNumberRequired = Entities.Payslips.Any(e => !e.IsOpen && (e.NationalInsuranceTable == NationalInsuranceTable.D || e.NationalInsuranceTable == NationalInsuranceTable.E || e.NationalInsuranceTable == NationalInsuranceTable.L));

			// SetPermissions reads _p14Employees, so it must run after the cache is filled.
			SetPermissions();

			// Each handler marshals onto the dialog's dispatcher, so it touches controls and
			// entities on the UI thread whichever thread raises the event.
			GovTalkSubmissionControl.CredentialsChanged += (s, a) =>
				Dispatcher.Invoke(() =>
				{
					// The stored sender type is the member named as the control's sender type.
					Entities.Employer.HmrcSenderType = (HmrcSenderType) Enum.Parse(typeof(HmrcSenderType), a.SenderType.ToString());
					// The new credentials are only written to the employer entity here; they reach
					// storage on the next SaveChanges, such as a tab change, close or completion.
					Entities.Employer.HmrcSenderId = a.SenderId;
					Entities.Employer.HmrcPassword = a.Password;
				});

			GovTalkSubmissionControl.Started += (s, a) =>
				Dispatcher.Invoke(() =>
				{
					// Unselected tabs are disabled during a submission because selecting another
					// tab would reset State and clear the pending message.
					foreach (var tabItem in TabControl.FindChildren<TabItem>(e => !e.IsSelected))
						tabItem.IsEnabled = false;

					CancelSendButton.IsEnabled = false;
				});

			GovTalkSubmissionControl.CompletedWithErrors += (s, a) =>
				Dispatcher.Invoke(() =>
				{
					// SubmissionType is always set by Send_Executed before a message exists, so
					// Value is safe here. The log is saved at once with a "(Failed)" suffix.
					Entities.GatewayCommunicationLogs.AddObject(new GatewayCommunicationLog { Description = String.Format("{0} (Failed)", SubmissionType.Value.AsString()), Log = GovTalkSubmissionControl.Log });
					Entities.SaveChanges();

					foreach (var tabItem in TabControl.FindChildren<TabItem>())
						tabItem.IsEnabled = true;

					CancelSendButton.IsEnabled = true;
				});

			GovTalkSubmissionControl.Completed += (s, a) =>
				Dispatcher.Invoke(() =>
				{
					Entities.GatewayCommunicationLogs.AddObject(new GatewayCommunicationLog { Description = SubmissionType.Value.AsString(), Log = GovTalkSubmissionControl.Log });

					// Every kind except P14Only and AmendedP14Only marks the employer's P35 as
					// sent.
					if (SubmissionType == EndOfYearSubmissionType.P35AndP14s || SubmissionType == EndOfYearSubmissionType.AmendedP35Only || SubmissionType == EndOfYearSubmissionType.P35Only || SubmissionType == EndOfYearSubmissionType.AmendedP35AndP14s)
						Employer.OnP35Sent();

					// For these two kinds, every cached employee is marked as having a P14 sent.
					// For the P14-only kinds, only the employees selected in SendListBox are
					// marked.
					if (SubmissionType == EndOfYearSubmissionType.P35AndP14s || SubmissionType == EndOfYearSubmissionType.AmendedP35Only)
						foreach (var employee in _p14Employees)
							employee.OnP14Sent();
					else if (SubmissionType == EndOfYearSubmissionType.P14Only || SubmissionType == EndOfYearSubmissionType.AmendedP14Only)
						foreach (var employee in SendListBox.SelectedItems.Cast<Employee>())
							employee.OnP14Sent();

					// Only the non-amended P14Only kind records a partial P14 send on the
					// employer.
					if (SubmissionType == EndOfYearSubmissionType.P14Only)
						Employer.OnP14PartSent();

					// SetPermissions then recomputes from the employer's IsP35Sent flag and each
					// cached employee's IsP14Issued flag.
					Entities.SaveChanges();

					SetPermissions();

					foreach (var tabItem in TabControl.FindChildren<TabItem>())
						tabItem.IsEnabled = true;

					IsSuccessful = true;
				});
		}

		/// <summary>
		/// For example, with three cached employees, one issued and no P35 sent: P35AndP14s is
		/// false, both amended P35 flags are false, CanSubmitP35 is true, and both P14 flags are
		/// true. With no employees, All is true on an empty list, so only CanSubmitP35AndP14s can
		/// be true.
		/// </summary>
		private void SetPermissions()
		{
			CanSubmitP35AndP14s = !Entities.Employer.IsP35Sent && _p14Employees.All(e => !e.IsP14Issued);
			CanSubmitAmendedP35AndP14s = Entities.Employer.IsP35Sent && _p14Employees.All(e => e.IsP14Issued);

			CanSubmitP35 = !Entities.Employer.IsP35Sent && _p14Employees.Any();
			CanSubmitAmendedP35 = Entities.Employer.IsP35Sent && _p14Employees.Any();

			CanSubmitP14s = _p14Employees.Any(e => !e.IsP14Issued);
			CanSubmitAmendedP14s = _p14Employees.Any(e => e.IsP14Issued);
		}

		/// <summary>
		/// Edits made in the dialog are persisted on close, whether or not anything was sent.
		/// </summary>
		private void Window_Closing(object sender, CancelEventArgs args)
		{
			Entities.SaveChanges();
		}

		#region TabItem

		/// <summary>
		/// Switching tabs saves, returns to Normal and drops any prepared message, so a submission
		/// never carries over to another tab.
		/// </summary>
		private void TabItem_Selected(object sender, RoutedEventArgs args)
		{
			Entities.SaveChanges();
			State = P35DialogState.Normal;
			GovTalkSubmissionControl.Message = null;
		}

		#endregion

		#region Send

		private void Send_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// Commands without an EndOfYearSubmissionType parameter are ignored.
			if (args.Parameter == null || !(args.Parameter is EndOfYearSubmissionType))
				return;

			// This is stored before any check, so it changes even when CanSendP35 refuses; the
			// completion handlers and CancelSendButton read it.
			SubmissionType = (EndOfYearSubmissionType) args.Parameter;

			if (((EndOfYearSubmissionType) args.Parameter) == EndOfYearSubmissionType.P35AndP14s && CanSendP35())
				PrepareToSend();
			else if (((EndOfYearSubmissionType) args.Parameter) == EndOfYearSubmissionType.P35Only && CanSendP35())
			{
				// A standalone P35 needs every cached employee's P14 issued. For example, four
				// employees with three issued gives 3 < 4, so the send is refused. With no
				// employees, 0 < 0 lets it proceed.
				if (_p14Employees.Count(e => e.IsP14Issued) < _p14Employees.Count())
				{
					new MessageDialog { Title = "BrightPay 2012/13", Message = "You have not sent P14s for all your employees.", AdditionalInformation = "You must send all P14 part(s) before sending the P35 Part.", Owner = this }.ShowDialog();
					return;
				}

				PrepareToSend();
			}
			else if (((EndOfYearSubmissionType) args.Parameter) == EndOfYearSubmissionType.P14Only)
			{
				// P14Only does not call PrepareToSend here. It lists only employees not yet
				// issued, selects them all, and waits for SendP14sButton. The contracted-out check
				// is not applied to P14-only kinds.
				State = P35DialogState.SelectingEmployeesToSend;

				var collectionViewSource = new CollectionViewSource { Source = _p14Employees.Where(e => !e.IsP14Issued).ToList() };
				App.ApplyEmployeeOrderingMethod(collectionViewSource);
				SendListBox.ItemsSource = collectionViewSource.View;
				SendListBox.SelectAll();
			}
			else if (((EndOfYearSubmissionType) args.Parameter) == EndOfYearSubmissionType.AmendedP35Only && CanSendP35())
				PrepareToSend();
			else if (((EndOfYearSubmissionType) args.Parameter) == EndOfYearSubmissionType.AmendedP35AndP14s && CanSendP35())
			{
				PrepareToSend();
			}
			// This is a plain if rather than an else-if, but no earlier branch matches this value,
			// so at most one branch runs. The amended list holds only employees already issued.
			if (((EndOfYearSubmissionType) args.Parameter) == EndOfYearSubmissionType.AmendedP14Only)
			{
				State = P35DialogState.SelectingEmployeesToSend;

				var collectionViewSource = new CollectionViewSource { Source = _p14Employees.Where(e => e.IsP14Issued).ToList() };
				App.ApplyEmployeeOrderingMethod(collectionViewSource);
				SendListBox.ItemsSource = collectionViewSource.View;
				SendListBox.SelectAll();
			}
		}

		#endregion

		#region PrintPreview

		/// <summary>
		/// P35AndP14s previews the P35 with a GetP14(true) result for every cached employee, and
		/// P35Only previews the P35 with no P14s. P14Only previews the print-list selection. Other
		/// kinds do nothing.
		/// </summary>
		private void PrintPreview_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (args.Parameter == null || !(args.Parameter is EndOfYearSubmissionType))
				return;

			if (((EndOfYearSubmissionType) args.Parameter) == EndOfYearSubmissionType.P35AndP14s)
				this.FindWindow<MainWindow>().ShowP35DocumentViewerWindow("P35 Employer Annual Return", "BrightPay", Entities.Employer.GetP35(Entities), _p14Employees.Select(e => (object) e.GetP14(true)).ToArray());
			else if (((EndOfYearSubmissionType) args.Parameter) == EndOfYearSubmissionType.P35Only)
				this.FindWindow<MainWindow>().ShowP35DocumentViewerWindow("P35 Employer Annual Return", "BrightPay", Entities.Employer.GetP35(Entities), null);
			else if (((EndOfYearSubmissionType) args.Parameter) == EndOfYearSubmissionType.P14Only)
			{
				// If the print list was never opened, PrintListBox has no items, so an empty array
				// is passed.
				this.FindWindow<MainWindow>().ShowP14DocumentViewerWindow("P14 End of Year Summaries", "BrightPay", PrintListBox.SelectedItems.Cast<Employee>().Select(e => (object) e.GetP14(false)).ToArray());
			}
		}

		#endregion

		/// <summary>
		/// When the contracted-out number is required but null or empty, this shows a message and
		/// returns false; otherwise it returns true.
		/// </summary>
		private bool CanSendP35()
		{
			if (Employer.IsEmployerContractedOutNumberRequired && String.IsNullOrEmpty(Employer.EmployerContractedOutNumber))
			{
				new MessageDialog { Title = "BrightPay 2012/13", Message = "Please enter the Employer Contracted-Out Number (ECON).", AdditionalInformation = "One or more contracted-out pension schemes have been added, and so the Employer Contracted-Out Number must be entered before continuing. The ECON can be entered in the P35 'Additional Information' section.", Owner = this }.ShowDialog();
				return false;
			}

			return true;
		}

		private void PrepareToSend()
		{
			// P14-only kinds pass the current SendListBox selection, and every other kind passes
			// null. If SubmissionType is null, the previous message is left as it was, but State
			// still becomes Sending.
			if (SubmissionType != null)
				GovTalkSubmissionControl.Message = Entities.Employer.CreateEndOfYearMessage(Entities, SubmissionType.Value, SubmissionType == EndOfYearSubmissionType.P14Only || SubmissionType == EndOfYearSubmissionType.AmendedP14Only ? SendListBox.SelectedItems.Cast<Employee>() : null);

			State = P35DialogState.Sending;
		}

		#region Close

		private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			Close();
		}

		#endregion

		#region Select Employees To Send

		private void CancelSelectEmployeesToSendButton_OnClick(object sender, RoutedEventArgs args)
		{
			State = P35DialogState.Normal;
		}

		/// <summary>
		/// The message is built from whatever is selected in SendListBox when the button is
		/// clicked.
		/// </summary>
		private void SendP14sButton_OnClick(object sender, RoutedEventArgs args)
		{
			PrepareToSend();
		}

		#endregion


		private void CancelSendButton_OnClick(object sender, RoutedEventArgs args)
		{
			// For P14-only kinds, cancelling returns to the selection list so the user can change
			// the employees. Otherwise it returns to Normal. Either way the prepared message is
			// discarded.
			State = SubmissionType != EndOfYearSubmissionType.P14Only && SubmissionType != EndOfYearSubmissionType.AmendedP14Only ? P35DialogState.Normal : P35DialogState.SelectingEmployeesToSend;
			GovTalkSubmissionControl.Message = null;
		}

		private void SelectEmployeesToPrintButton_Click(object sender, RoutedEventArgs args)
		{
			State = P35DialogState.SelectingEmployeesToPrint;

			// The print list is built only once and reused, so a selection the user changed is
			// kept on later visits. It starts with all cached employees selected, in the app's
			// employee ordering.
			if (PrintListBox.ItemsSource == null)
			{
				var collectionViewSource = new CollectionViewSource { Source = _p14Employees };
				App.ApplyEmployeeOrderingMethod(collectionViewSource);
				PrintListBox.ItemsSource = collectionViewSource.View;
				PrintListBox.SelectAll();
			}
		}

		private void CancelSelectEmployeesToPrintButton_OnClick(object sender, RoutedEventArgs args)
		{
			State = P35DialogState.Normal;
		}

		#region Select Employees To Send

		/// <summary>
		/// This selection is what PrepareToSend reads for the P14-only kinds.
		/// </summary>
		private void SendListBox_SelectAllButton_Click(object sender, RoutedEventArgs args)
		{
			SendListBox.SelectAll();
		}

		private void SendListBox_SelectNoneButton_Click(object sender, RoutedEventArgs args)
		{
			SendListBox.UnselectAll();
		}

		#endregion

		#region Select Employees To Print

		/// <summary>
		/// This selection decides which employees the P14Only print preview includes.
		/// </summary>
		private void PrintListBox_SelectAllButton_Click(object sender, RoutedEventArgs args)
		{
			PrintListBox.SelectAll();
		}

		private void PrintListBox_SelectNoneButton_Click(object sender, RoutedEventArgs args)
		{
			PrintListBox.UnselectAll();
		}

		#endregion

		// ReSharper restore InconsistentNaming
	}
}
