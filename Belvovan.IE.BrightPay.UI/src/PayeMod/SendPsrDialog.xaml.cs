/*
 * Runs a three-step dialog that builds, sends and reviews a PSR, or a deletion PSR, for one
 * period. The constructor reopens a completed PSR of the requested kind or creates a new one, and
 * wraps it in a RosSubmission that becomes the DataContext. Step 0 lists eligible payslips, step 1
 * shows the request and step 2 the response. Edit collects per-payslip overrides that NextPage
 * passes to Populate along with the selected payslips. Send submits and moves to the response on
 * acceptance. Closing cancels any send still in progress, then reverts entity changes if the PSR
 * is still NotSent and saves them otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Belvovan.IE.BrightPay.Controls;
using Belvovan.IE.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI.PayeMod
{
    public partial class SendPsrDialog
    {
        /// <summary>
        /// True when the dialog handles a deletion PSR; set once from the constructor argument.
        /// </summary>
        public static readonly DependencyProperty IsDeletionProperty =
            DependencyProperty.Register(nameof(IsDeletion), typeof(bool), typeof(SendPsrDialog));

        /// <summary>
        /// Wizard position: 0 is payslip selection, 1 the request view and 2 the response view.
        /// NextPage and PreviousPage move one step at a time, and Print and Export act only at
        /// steps 1 and 2.
        /// </summary>
        public static readonly DependencyProperty StepProperty =
            DependencyProperty.Register(nameof(Step), typeof(int), typeof(SendPsrDialog), new PropertyMetadata(0));

        /// <summary>
        /// Set true when a send starts and reevaluated once it finishes; BrowseBack hides it again.
        /// </summary>
        public static readonly DependencyProperty IsOverlayVisibleProperty =
            DependencyProperty.Register(nameof(IsOverlayVisible), typeof(bool), typeof(SendPsrDialog));

        private readonly Period _period;
        /// <summary>
        /// Created on the first Edit and holding only payslips whose settings have an effect; it
        /// stays null if nothing was edited and is passed to Populate as is.
        /// </summary>
        private Dictionary<Payslip, PsrPayslipAssociationSettings> _settingsDictionary;
        /// <summary>
        /// Set as closing begins, so that later handlers neither call Close again nor update the
        /// window after an awaited send.
        /// </summary>
        private bool _isClosing = false;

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
        /// Read by the payslip filter in Window_Loaded and passed to Populate, so it must be set
        /// before the window loads to change which payslips are listed.
        /// </summary>
        public bool IsForceCorrection { get; set; }

        public RosSubmission Submission => DataContext as RosSubmission;

        public SendPsrDialog(Period period, bool isDeletion = false)
        {
            _period = period;
            IsDeletion = isDeletion;

            Psr psr;
            // An existing completed PSR of the same kind is reopened for viewing; only when there
            // is none is a new PSR created.
            if (!isDeletion)
                psr = period.Psrs.FirstOrDefault(e => e.RosStatus == RosStatus.Completed && !e.IsDeletion) ?? Psr.CreatePsr(period);
            else
                psr = period.Psrs.FirstOrDefault(e => e.RosStatus == RosStatus.Completed && e.IsDeletion) ?? Psr.CreateDeletionPsr(period);

            // Captures the synchronization context of the thread constructing the dialog for the
            // submission to use.
            DataContext = new RosSubmission(SynchronizationContext.Current, psr);

            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing makes the setup run only on the first load.
            Loaded -= Window_Loaded;

            // Duplicate PPS Number and Employment ID pairs block sending entirely, so the dialog
            // closes with a false result before any payslip is listed.
            if (Entities.HasDuplicateEmployments())
            {
                MessageDialog dialog = new MessageDialog()
                {
                    Title = "BrightPay 2026",
                    Message = $"Two or more employments have the same PPS Number and Employment ID combination.",
                    AdditionalInformation = $"The PPS Number and Employment ID must be unique for each employment. Duplicates must be corrected before sending a PSR."
                };

                dialog.Owner = this;
                dialog.ShowDialog();

                DialogResult = false;
                Close();

                return;
            }

            // Get the source and show the dialog.

            Psr psr = (Psr)Submission.Source;

            // A completed PSR skips payslip selection and opens directly on the request view at
            // step 1.
            if (psr.RosStatus == RosStatus.Completed)
            {
                _psrRequestControl.DataContext = psr;
                Step = 1;
            }
            else
            {
                IEnumerable<Payslip> payslips;

                if (psr.IsDeletion)
                {
                    // For deletions nothing is preselected, so the user chooses which payslips to
                    // undo.
                    _payslipSelectionListControl.IsAutoSelect = false;
                    payslips = Psr.GetUndoablePayslips(psr.Period);
                }
                else
                {
                    _payslipSelectionListControl.IsAutoSelect = true;

                    payslips = psr.Period.Payslips
                        .Where(e =>
                        {
                            // Only closed payslips that are not pre-paying qualify. Those whose
                            // PSR is already Accepted are left out unless a correction is being
                            // forced.
                            return !e.IsOpen
                                && !e.PrePayingPeriodNumber.HasValue
                                && (IsForceCorrection || e.PsrStatus != PsrStatus.Accepted);
                        });
                }

                // Reset all payslips' IsCustomisingPsr setting in case the DialogResult was false last time the dialog received focus.
                foreach (Payslip payslip in payslips)
                    payslip.IsCustomisingPsr = false;

                // Passing overrideExisting as false leaves any entries the list control already
                // holds as they are.
                _payslipSelectionListControl.AddRange(payslips, overrideExisting: false);
            }
        }

        private void Window_Closing(object sender, CancelEventArgs args)
        {
            _isClosing = true;

            // Any send still in progress is cancelled before deciding whether to keep or revert
            // changes.
            if (Submission != null && Submission.Status == RosSubmissionStatus.Sending)
                Submission.Cancel();

            // Anything other than NotSent means the submission reached Revenue, so the edits made
            // here must be kept. A new PSR that was never sent is thrown away along with its
            // edits.
            if (Submission.Source.RosStatus == RosStatus.NotSent)
            {
                // Abandon changes: they are only saved if the submission is accepted later
                Entities.RevertAllChanges();
            }
            else
            {
                // Save changes made in the dialog.
                Entities.SaveChanges();
            }
        }

        private async void NextPage_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // At step 0 the PSR is populated from the selected payslips and stored overrides; Step
            // changes only after that await completes.
            if (Step == 0)
            {
                Psr psr = (Psr)Submission.Source;
                await psr.Populate(_payslipSelectionListControl.GetSelectedPayslips().ToList(), Submission, _settingsDictionary, IsForceCorrection);

                _psrRequestControl.DataContext = Submission.Source;
                Step = 1;
            }
            else if (Step == 1)
            {
                _psrResponseControl.DataContext = Submission.Source;
                Step = 2;
            }
        }

        private void PreviousPage_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (Step == 1)
            {
                // Going back clears the DataContext of the view being left.
                _psrRequestControl.DataContext = null;
                Step = 0;
            }
            else if (Step == 2)
            {
                _psrResponseControl.DataContext = null;
                Step = 1;
            }
        }

        private void Edit_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (!(args.Parameter is Payslip payslip))
                return;

            if (_settingsDictionary == null)
                _settingsDictionary = new Dictionary<Payslip, PsrPayslipAssociationSettings>();

            // The settings dialog edits a fresh copy, so cancelling it leaves the stored entry
            // untouched.
            PsrPayslipAssociationSettings settings = new PsrPayslipAssociationSettings();

            if (_settingsDictionary.TryGetValue(payslip, out PsrPayslipAssociationSettings existingSettings))
            {
                settings.LineItemIdHandling = existingSettings.LineItemIdHandling;
                settings.OverridingLineItemId = existingSettings.OverridingLineItemId;
                settings.PreviousLineItemIdHandling = existingSettings.PreviousLineItemIdHandling;
                settings.OverridingPreviousLineItemId = existingSettings.OverridingPreviousLineItemId;
                settings.StartDateHandling = existingSettings.StartDateHandling;
                settings.LeaveDateHandling = existingSettings.LeaveDateHandling;
            }

            PsrPayslipAssociationSettingsDialog dialog = new PsrPayslipAssociationSettingsDialog(payslip, settings) { Owner = this };
            
            // A cancelled settings dialog leaves both the stored settings and the payslip's flag
            // unchanged.
            if (!dialog.ShowDialog().GetValueOrDefault())
                return;

            // Settings that change nothing are dropped and the flag cleared, so the payslip no
            // longer shows as customised.
            if (settings.IsIneffectual())
            {
                _settingsDictionary.Remove(payslip);
                payslip.IsCustomisingPsr = false;

                return;
            }

            _settingsDictionary[payslip] = settings;
            payslip.IsCustomisingPsr = true;
        }

        private async void Send_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // A null result means no certificate is available or chosen, and the send is
            // abandoned; the callback queues the Certificates command on the main window at
            // background priority.
            CertificateSettings certificateSettings = Properties.Settings.Default.GetCertificateSettings(Entities.Employer.PreferredCertificateThumbprint, () => { Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => { Commands.Certificates.Execute(null, Extensions.FindWindow<MainWindow>(this)?.MainControl); })); }, null, this);

            if (certificateSettings == null)
                return;

            Submission.CertificateSettings = certificateSettings;

            IsOverlayVisible = true;

            await Submission.SendAndReceive();

            // The window may have started closing while the send was awaited, so no further UI
            // changes are made.
            if (_isClosing)
                return;

            // The overlay stays visible while sending, after a communication error or once the PSR
            // has left NotSent. For example, a failure that leaves it NotSent with no
            // communication error hides the overlay so the request can be changed.
            IsOverlayVisible = Submission.Status == RosSubmissionStatus.Sending || Submission.Status == RosSubmissionStatus.CommunicationError || Submission.Source.RosStatus != RosStatus.NotSent;

            // Acceptance moves the dialog from the request view to the response view at step 2.
            if (Submission.Status == RosSubmissionStatus.Accepted)
                NavigationCommands.NextPage.Execute(null, this);
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // While a send is in progress, Cancel only stops the send; a second Cancel closes the
            // dialog.
            if (Submission != null && Submission.Status == RosSubmissionStatus.Sending)
            {
                Submission.Cancel();
                return;
            }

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
            args.Handled = true;

            if (Step == 1)
            {
                // The period is the command parameter and the control for the current step is the
                // target.
                ApplicationCommands.Print.Execute(_period, _psrRequestControl);
                return;
            }

            if (Step == 2)
                ApplicationCommands.Print.Execute(_period, _psrResponseControl);
        }

        private void Export_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            if (Step == 1)
            {
                Belvovan.Windows.Commands.Export.Execute(_period, _psrRequestControl);
                return;
            }

            if (Step == 2)
                Belvovan.Windows.Commands.Export.Execute(_period, _psrResponseControl);
        }

        private void Logs_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // The handler is attached before closing, so the logs dialog opens only after this
            // window has closed. It is queued at background priority and owned by this window's
            // owner.
            Closed += (s, a) =>
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    System.Windows.Window logsDialog = new PsrLogsDialog(_period) { Owner = Owner };
                    logsDialog.ShowDialog();
                }));
            };

            if (!_isClosing)
            {
                DialogResult = false;
                Close();
            }
        }

        private void DeleteMenuItem_Click(object sender, RoutedEventArgs args)
        {
            // Deletion is offered only while the submission is waiting for a response.
            if (Submission == null || !Submission.IsWaitingForResponse)
                return;

            YesNoDialog dialog = new YesNoDialog
            {
                Title = "BrightPay 2026",
                Message = $"Are you sure you want to cancel and delete this PSR?",
                AdditionalInformation = $"If Revenue has processed this PSR, you should check for the response instead. You should only delete this PSR if you know that it has not been processed by Revenue."
            };

            dialog.Owner = this;
            if (!dialog.ShowDialog().GetValueOrDefault())
                return;

            ((Psr)Submission.Source).Delete();
            // The deletion is saved at once rather than left to the closing handler.
            Entities.SaveChanges();

            // No need to save changes when the window closes.
            Closing -= Window_Closing;

            if (!_isClosing)
            {
                DialogResult = false;
                Close();
            }
        }
    }
}
