/*
 * A three-step wizard window for sending or deleting an AECS for one period. Step 0 selects
 * payslips, step 1 shows the request and step 2 shows the response. The constructor reuses an AECS
 * of the same kind that is still waiting for a response, or creates one, and sets as DataContext a
 * NaersaSubmission whose factories build upload, status and error requests for it. Loading either
 * resumes at step 1 or fills the payslip list; NextPage populates the AECS from the selected
 * payslips and the per-payslip overrides gathered by Edit, and Send advances on a valid response.
 * Closing reverts all changes while the status is None and saves them otherwise, and _isClosing
 * stops later handlers from closing again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Naersa;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI.AutoEnrolment
{
	public partial class UploadAecsDialog : Controls.Window
	{
		public static readonly DependencyProperty IsDeletionProperty = DependencyProperty.Register("IsDeletion", typeof(bool), typeof(UploadAecsDialog));
		/// <summary>
		/// Selects the wizard page: 0 selection, 1 request, 2 response.
		/// </summary>
		public static readonly DependencyProperty StepProperty = DependencyProperty.Register("Step", typeof(int), typeof(UploadAecsDialog), new PropertyMetadata(0));
		/// <summary>
		/// Shown after Send when the response is invalid or an error occurred; cleared when sending
		/// and by BrowseBack.
		/// </summary>
		public static readonly DependencyProperty IsOverlayVisibleProperty = DependencyProperty.Register("IsOverlayVisible", typeof(bool), typeof(UploadAecsDialog));
		private readonly Aecs _aecs;
		/// <summary>
		/// Per-payslip overrides from Edit; it stays null until the first edit and is passed to
		/// Populate as it is.
		/// </summary>
		private Dictionary<Payslip, AecsPayslipAssociationSettings> _settingsDictionary;
		/// <summary>
		/// Set once Window_Closing gets past its wait check; afterwards handlers skip Close and
		/// Send stops updating the window.
		/// </summary>
		private bool _isClosing;

		public bool IsDeletion
		{
			get => (bool)GetValue(IsDeletionProperty);
			set => SetValue(IsDeletionProperty, value);
		}

		public int Step
		{
			get => (int)GetValue(StepProperty);
			set => SetValue(StepProperty, value);
		}

		public bool IsOverlayVisible
		{
			get => (bool)GetValue(IsOverlayVisibleProperty);
			set => SetValue(IsOverlayVisibleProperty, value);
		}

		/// <summary>
		/// When true, already-accepted payslips are listed and Populate is told to force a
		/// correction; it must be set before Loaded to affect the list.
		/// </summary>
		public bool IsForceCorrection { get; set; }

		/// <summary>
		/// Null if DataContext holds anything other than a NaersaSubmission.
		/// </summary>
		public NaersaSubmission Submission => DataContext is NaersaSubmission submission ? submission : null;

		public UploadAecsDialog(Period period, bool isDeletion = false)
		{
			IsDeletion = isDeletion;
			if (!isDeletion)
			{
				// Reusing a waiting AECS of the same kind lets a reopened dialog resume it instead
				// of creating a second one.
				_aecs = period.Aecss.FirstOrDefault(e => e.IsWaitingForResponse() && !e.IsDeletion) ?? Aecs.CreateAecs(period);
			}
			else
			{
				_aecs = period.Aecss.FirstOrDefault(e => e.IsWaitingForResponse() && e.IsDeletion) ?? Aecs.CreateDeletionAecs(period);
			}

			// SynchronizationContext.Current is taken on the constructing thread; the factories
			// build new requests bound to _aecs on each call.
			DataContext = new NaersaSubmission(SynchronizationContext.Current, () => new UploadAecsRequest(period.Context, _aecs),
			                                   () => new GetAecsStatusRequest(period.Context, _aecs), () => new GetAecsErrorsRequest(period.Context, _aecs));
			InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs args)
		{
			// Detaching makes the load logic run only once.
			Loaded -= Window_Loaded;
			// Duplicate employments block the whole dialog, which closes with a false result after
			// the message.
			if (Entities.HasDuplicateEmployments())
			{
				MessageDialog dialog = new()
				{
					Title = "BrightPay 2026",
					Message = "Two or more employments have the same PPS Number and Employment ID combination.",
					AdditionalInformation =
						"The PPS Number and Employment ID must be unique for each employment. Duplicates must be corrected before sending a AECS."
				};
				dialog.Owner = this;
				dialog.ShowDialog();
				DialogResult = false;
				Close();
				return;
			}

			// Acknowledged without a response: the dialog resumes at step 1 in the waiting state
			// and skips payslip selection.
			if (_aecs.AcknowledgementDateTime != null && _aecs.ResponseDateTime == null)
			{
				Submission.IsWaitingForResponse = true;
				_aecsRequestControl.DataContext = _aecs;
				Step = 1;
				return;
			}

			IEnumerable<Payslip> payslips;
			if (_aecs.IsDeletion)
			{
				_payslipSelectionListControl.IsAutoSelect = false;
				payslips = Aecs.GetUndoablePayslips(_aecs.Period);
			}
			else
			{
				_payslipSelectionListControl.IsAutoSelect = true;
				// Only closed, actively enrolled payslips with no pre-paying period are offered,
				// and accepted ones only when a correction is forced.
				payslips = _aecs.Period.Payslips.Where(e => !e.IsOpen && e.AeEnrolmentStatus == AeEnrolmentStatus.Active && e.PrePayingPeriodNumber == null &&
				                                            (IsForceCorrection || e.AecsStatus != AecsStatus.Accepted));
			}

			foreach (Payslip payslip in payslips)
			{
				// Customisation flags are cleared because the override dictionary starts empty for
				// each dialog.
				payslip.IsCustomisingAecs = false;
			}

			_payslipSelectionListControl.AddRange(payslips, false);
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs args)
		{
			if (Submission != null)
			{
				// A cancellable submission is cancelled and closing goes on; a busy one blocks the
				// close until it finishes.
				if (Submission.Status == NaersaSubmissionStatus.Submitted && Submission.CanCancel)
				{
					Submission.Cancel();
				}
				else if (Submission.Status == NaersaSubmissionStatus.Submitted || Submission.Status == NaersaSubmissionStatus.Sending ||
				         Submission.Status == NaersaSubmissionStatus.CheckingForResponse)
				{
					args.Cancel = true;
					MessageDialog dialog = new()
					{
						Title = "BrightPay 2026",
						Message = "Please wait for the submission to complete.",
						Owner = this
					};
					dialog.ShowDialog();
					return;
				}
			}

			_isClosing = true;
			// With status None nothing was sent, so the edits made by Populate are discarded.
			if (Submission.Status == NaersaSubmissionStatus.None)
			{
				Entities.RevertAllChanges();
			}
			else
			{
				Entities.SaveChanges();
			}
		}

		private async void NextPage_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (Step == 0)
			{
				// The page changes only after Populate has completed.
				await _aecs.Populate(_payslipSelectionListControl.GetSelectedPayslips().ToList(), Submission, _settingsDictionary, IsForceCorrection);
				_aecsRequestControl.DataContext = _aecs;
				Step = 1;
			}
			else if (Step == 1)
			{
				_aecsResponseControl.DataContext = _aecs;
				Step = 2;
			}
		}

		private void PreviousPage_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (Step == 1)
			{
				_aecsRequestControl.DataContext = null;
				Step = 0;
			}
			else if (Step == 2)
			{
				_aecsResponseControl.DataContext = null;
				Step = 1;
			}
		}

		private void Edit_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (!(args.Parameter is Payslip payslip))
			{
				return;
			}

			if (_settingsDictionary == null)
			{
				_settingsDictionary = new Dictionary<Payslip, AecsPayslipAssociationSettings>();
			}

			// Editing a fresh copy leaves the stored settings untouched if the dialog is
			// cancelled.
			AecsPayslipAssociationSettings settings = new();
			if (_settingsDictionary.TryGetValue(payslip, out AecsPayslipAssociationSettings existing))
			{
				settings.LineItemIdHandling = existing.LineItemIdHandling;
				settings.OverridingLineItemId = existing.OverridingLineItemId;
				settings.PreviousLineItemIdHandling = existing.PreviousLineItemIdHandling;
				settings.OverridingPreviousLineItemId = existing.OverridingPreviousLineItemId;
			}

			AecsPayslipAssociationSettingsDialog dialog = new(payslip, settings) {Owner = this};
			if (dialog.ShowDialog() != true)
			{
				return;
			}

			// Settings that change nothing remove the entry, so the dictionary and
			// IsCustomisingAecs hold real overrides only.
			if (settings.IsIneffectual())
			{
				_settingsDictionary.Remove(payslip);
				payslip.IsCustomisingAecs = false;
			}
			else
			{
				_settingsDictionary[payslip] = settings;
				payslip.IsCustomisingAecs = true;
			}
		}

		private async void Send_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// The callback queues the Certificates command on the main window's control at
			// background priority; a null result stops the send.
			CertificateSettings certificateSettings = Properties.Settings.Default.GetCertificateSettings(Entities.Employer.PreferredCertificateThumbprint,
			                                                                                            () => Dispatcher.BeginInvoke(DispatcherPriority.Background,
				                                                                                            new Action(() =>
				                                                                                                       {
					                                                                                                       Commands.Certificates.Execute(null,
						                                                                                                       this.FindWindow<MainWindow>()
							                                                                                                       ?.MainControl);
				                                                                                                       })), null, this);
			if (certificateSettings == null)
			{
				return;
			}

			Submission.CertificateSettings = certificateSettings;
			IsOverlayVisible = false;
			await Submission.SendAndReceive();
			// The window may have closed while awaiting, so no further UI state is touched.
			if (_isClosing)
			{
				return;
			}

			// A valid response moves on to step 2 through NextPage; invalid or error responses
			// show the overlay instead.
			IsOverlayVisible = Submission.Status == NaersaSubmissionStatus.ResponseInvalid || Submission.Status == NaersaSubmissionStatus.Error;
			if (Submission.Status == NaersaSubmissionStatus.ResponseValid)
			{
				NavigationCommands.NextPage.Execute(null, this);
			}
		}

		private void Cancel_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// Same cancel and wait rules as Window_Closing.
			if (Submission != null && Submission.Status == NaersaSubmissionStatus.Submitted && Submission.CanCancel)
			{
				Submission.Cancel();
			}
			else if (Submission != null && (Submission.Status == NaersaSubmissionStatus.Submitted || Submission.Status == NaersaSubmissionStatus.Sending ||
			                                Submission.Status == NaersaSubmissionStatus.CheckingForResponse))
			{
				MessageDialog dialog = new()
				{
					Title = "BrightPay 2026",
					Message = "Please wait for the submission to complete.",
					Owner = this
				};
				dialog.ShowDialog();
				return;
			}

			// Setting DialogResult closes the window, so both steps are skipped when a close is
			// already under way.
			if (!_isClosing)
			{
				DialogResult = false;
				Close();
			}
		}

		private void BrowseBack_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			IsOverlayVisible = false;
		}

		private void Print_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// Marked handled so the command doesn't route further; step 0 has nothing to print.
			args.Handled = true;
			if (Step == 1)
			{
				ApplicationCommands.Print.Execute(_aecs.Period, _aecsRequestControl);
			}
			else if (Step == 2)
			{
				ApplicationCommands.Print.Execute(_aecs.Period, _aecsResponseControl);
			}
		}

		private void Export_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			args.Handled = true;
			if (Step == 1)
			{
				Belvovan.Windows.Commands.Export.Execute(_aecs.Period, _aecsRequestControl);
			}
			else if (Step == 2)
			{
				Belvovan.Windows.Commands.Export.Execute(_aecs.Period, _aecsResponseControl);
			}
		}

		private void Logs_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// The logs dialog opens after this window has closed, owned by this window's owner.
			Closed += (s, a) => Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
			{
				Window dialog = new AecsLogsDialog(_aecs.Period);
				dialog.Owner = Owner;
				dialog.ShowDialog();
			}));
			if (!_isClosing)
			{
				DialogResult = false;
				Close();
			}
		}

		private void DeleteMenuItem_Click(object sender, RoutedEventArgs args)
		{
			// Deleting is offered only while waiting for a response.
			if (Submission == null || !Submission.IsWaitingForResponse)
			{
				return;
			}

			YesNoDialog dialog = new()
			{
				Title = "BrightPay 2026",
				Message = "Are you sure you want to cancel and delete this AECS?",
				AdditionalInformation =
					"If NAERSA has processed this AECS, you should check for the response instead. You should only delete this AECS if you know that it has not been processed by NAERSA.",
				Owner = this
			};
			if (dialog.ShowDialog() != true)
			{
				return;
			}

			_aecs.Delete();
			Entities.SaveChanges();
			// Detaching Window_Closing means the close skips its wait check and revert-or-save,
			// since the deletion is already saved.
			Closing -= Window_Closing;
			if (!_isClosing)
			{
				DialogResult = false;
				Close();
			}
		}
	}
}
