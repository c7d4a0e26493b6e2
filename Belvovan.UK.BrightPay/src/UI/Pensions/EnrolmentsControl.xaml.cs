/*
 * A WPF control that lists a pension account's enrolment records and shows the summed employee,
 * employer and total contribution amounts. Its DataContext is cast to the account. Each time the
 * control becomes visible, Refresh brings the collection behind ViewSource into line with the
 * account's enrolments, then recomputes the totals and two cached flags. The mark and unmark
 * CanExecute handlers read those flags. Every command handler first saves pending entity changes,
 * then opens a modal dialog owned by the window that contains the control.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    public partial class EnrolmentsControl : Controls.UserControl
    {
        /// <summary>
        /// Only InvalidateCommands writes these, so CanExecute reflects the enrolments as they were
        /// at the last Refresh or status-updated event, not live state.
        /// </summary>
        private bool _markAsSentCanExecute;
        private bool _unmarkAsSentCanExecute;

        #region Dependency Properties

        /// <summary>
        /// Refresh sets this to true when Entities.Periods has no entries.
        /// </summary>
        public static readonly DependencyProperty IsSchedulesUnavailableProperty =
            DependencyProperty.Register("IsSchedulesUnavailable", typeof(bool), typeof(EnrolmentsControl));

        public bool IsSchedulesUnavailable
        {
            get { return (bool)GetValue(IsSchedulesUnavailableProperty); }
            set { SetValue(IsSchedulesUnavailableProperty, value); }
        }

        /// <summary>
        /// This and the two sums below are assigned only in Refresh, over the enrolments currently
        /// in the view; an empty list gives 0.
        /// </summary>
        public static readonly DependencyProperty SumOfEmployeeContributionAmountProperty =
            DependencyProperty.Register("SumOfEmployeeContributionAmount", typeof(decimal), typeof(EnrolmentsControl));

        public decimal SumOfEmployeeContributionAmount
        {
            get { return (decimal)GetValue(SumOfEmployeeContributionAmountProperty); }
            set { SetValue(SumOfEmployeeContributionAmountProperty, value); }
        }

        public static readonly DependencyProperty SumOfEmployerContributionAmountProperty =
            DependencyProperty.Register("SumOfEmployerContributionAmount", typeof(decimal), typeof(EnrolmentsControl));

        public decimal SumOfEmployerContributionAmount
        {
            get { return (decimal)GetValue(SumOfEmployerContributionAmountProperty); }
            set { SetValue(SumOfEmployerContributionAmountProperty, value); }
        }

        public static readonly DependencyProperty SumOfTotalContributionAmountProperty =
            DependencyProperty.Register("SumOfTotalContributionAmount", typeof(decimal), typeof(EnrolmentsControl));

        public decimal SumOfTotalContributionAmount
        {
            get { return (decimal)GetValue(SumOfTotalContributionAmountProperty); }
            set { SetValue(SumOfTotalContributionAmountProperty, value); }
        }

        #endregion


        /// <summary>
        /// Several methods cast Source back to ObservableCollection&lt;AeEnrolment&gt;, so
        /// assigning a Source of another type would make those casts throw.
        /// </summary>
        public CollectionViewSource ViewSource { get; set; }

        /// <summary>
        /// Returns null when DataContext is null; any other non-account DataContext makes the cast
        /// throw.
        /// </summary>
        private AeAccount Account => (AeAccount)DataContext;


        public EnrolmentsControl()
        {
            ViewSource = new CollectionViewSource
                             {
                                 Source = new ObservableCollection<AeEnrolment>()
                             };
            // Applies the app's employee ordering to the view, with each property path prefixed by
            // "Employee." so sorting goes through the enrolment's Employee.
            App.ApplyEmployeeOrderingMethod(ViewSource, $"{nameof(AeEnrolment.Employee)}.", true);

            // ViewSource is a plain property with no change notification, so it is assigned before
            // the markup is loaded.
            InitializeComponent();

            // BeginInvoke defers the handler until the dispatcher has finished the current work,
            // rather than running it inside the visibility change.
            IsVisibleChanged += (sender, args) => Dispatcher.BeginInvoke(
                    new DependencyPropertyChangedEventHandler(UserControl_IsVisibleChanged), sender, args);
        }


        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Becoming hidden does nothing; a refresh happens only when the control becomes
            // visible with a DataContext.
            if (!IsVisible || DataContext == null) return;

            Refresh();
        }


        private void Refresh()
        {
            if (Account == null) return;

            // The wait cursor is set synchronously, and the reset at the end is queued at
            // Background priority, which runs after pending layout and rendering. The early return
            // above happens before the cursor is set.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => Mouse.OverrideCursor = Cursors.Wait));

            IsSchedulesUnavailable = !Entities.Periods.Any();

            var enrolmentsInView = (ObservableCollection<AeEnrolment>)ViewSource.Source;
            var enrolmentsInDb = Account.GetEnrolments();

            // Existing items are kept rather than replaced, so items already in the view stay put.
            // ToList snapshots the items to remove so the collection is not changed while it is
            // being enumerated. Example: view {A,B} and account {B,C} remove A, then add C, giving
            // {B,C}.
            foreach (
                var enrolment in
                enrolmentsInView.Where(e => !enrolmentsInDb.Contains(e)).ToList())
            {
                enrolmentsInView.Remove(enrolment);
            }
            // Contains is evaluated lazily against the view as it grows, so an enrolment listed
            // twice by the account is added only once.
            foreach (var enrolment in enrolmentsInDb.Where(e => !enrolmentsInView.Contains(e)))
            {
                enrolmentsInView.Add(enrolment);
            }

            // The flags are recomputed only after the collection matches the account.
            InvalidateCommands();

            SumOfEmployeeContributionAmount = enrolmentsInView.Sum(e => e.EmployeeContributionAmount);
            SumOfEmployerContributionAmount = enrolmentsInView.Sum(e => e.EmployerContributionAmount);
            SumOfTotalContributionAmount = enrolmentsInView.Sum(e => e.TotalContributionAmount);

            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => Mouse.OverrideCursor = null));
        }


        /// <summary>
        /// Submission status changes alter which enrolments are eligible to be marked or unmarked,
        /// so the cached flags are recomputed.
        /// </summary>
        private void AeAccount_EnrolmentSubmissionStatusUpdated(object sender, DataTransferEventArgs args)
        {
            InvalidateCommands();
        }


        /// <summary>
        /// Example: one Failed and one ManuallySent enrolment set both flags to true; an empty list
        /// sets both to false.
        /// </summary>
        private void InvalidateCommands()
        {
            var enrolments = (ObservableCollection<AeEnrolment>)ViewSource.Source;

            _markAsSentCanExecute = enrolments.Any(e => e.SubmissionStatus == AeSubmissionStatus.Pending || e.SubmissionStatus == AeSubmissionStatus.Submitted || e.SubmissionStatus == AeSubmissionStatus.Failed);
            _unmarkAsSentCanExecute = enrolments.Any(e => e.SubmissionStatus == AeSubmissionStatus.ManuallySent);
        }


        private void AeEnrolmentSubmission_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // Stops when the navigator reports that it cannot navigate.
            if (!this.FindNavigator().CanNavigate()) return;

            // Returns silently when the account's enrolment file is not applicable.
            if (!Account.IsEnrolmentFileApplicable) return;

            // Saves first, so the setup validation and the submission dialog work on persisted
            // data.
            Entities.SaveChanges();

            if (Account.HasValidateSetupErrors())
            {
                var dialog = new YesNoCancelDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = $"Your {Account.Name} scheme may not be set up correctly and could cause your enrolment submission to fail.",
                    AdditionalInformation = Account.SetupValidationInformation,
                    YesButtonLabel = "Show Details",
                    NoButtonLabel = "Ignore and Continue",
                    CancelButtonLabel = "Stop Reminding Me About This",
                    Owner = Window.GetWindow(this)
                };
                dialog.ShowDialog();


                // Yes runs the setup validation command and abandons the submission. Cancel sets
                // the ignore flag, saves it, then continues. Any other result continues straight
                // to the submission dialog.
                if (dialog.YesNoCancelResult == YesNoCancelResult.Yes)
                {
                    Commands.AeValidateSetup.Execute(Account, this);
                    return;
                }
                if (dialog.YesNoCancelResult == YesNoCancelResult.Cancel)
                {
                    Account.IsIgnoringValidateSetupErrors = true;
                    Entities.SaveChanges();
                }

            }

            var submissionDialog = new SubmissionDialog(Account, false);
            submissionDialog.Owner = Window.GetWindow(this);
            submissionDialog.ShowDialog();
        }


        private void AePollSubmission_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            Entities.SaveChanges();

            var dialog = new WebServicePollDialog(Account);
            dialog.Owner = Window.GetWindow(this);
            dialog.ShowDialog();

            // Saves again to persist whatever changed while the poll dialog was open.
            Entities.SaveChanges();
        }


        private void AeViewSubmissionErrors_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            Entities.SaveChanges();

            var dialog = new WebServiceErrorsDialog(Account, AeWebServiceThreadType.EnrolmentSubmission);
            dialog.Owner = Window.GetWindow(this);
            dialog.ShowDialog();
        }


        private void AeResetSubmission_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            Entities.SaveChanges();

            // Whether Shift is held at the moment the command runs decides between restarting all
            // submissions and only the latest, along with the matching message.
            var restartAll = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);

            var dialog = new YesNoDialog
            {
                Title = "BrightPay 2025/26",
                Message = restartAll ? "Are you sure you wish to completely restart all enrolment submissions?" : "Are you sure you wish to restart the latest enrolment submission?",
                AdditionalInformation = $"Doing so will stop waiting for a response from {Account.Name} and allow you to resend your submission from the beginning. You should only do this if you are having trouble receiving a response or if something has gone wrong.",
                Owner = Window.GetWindow(this)
            };
            // A null result, such as closing the dialog, is treated like No.
            if (!dialog.ShowDialog().GetValueOrDefault()) return;

            Account.ResetEnrolmentRequest(restartAll);
        }


        private void MarkAsSent_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Returns the cached value rather than scanning the enrolments on every query.
            args.CanExecute = _markAsSentCanExecute;
        }


        private void MarkAsSent_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            Entities.SaveChanges();

            // Offers only the enrolments that passed the same Pending, Submitted or Failed test
            // used for the mark flag. The instruction wording depends on whether the account
            // submits through the web service or by CSV file.
            var enrolmentSelectionDialog = new AeEnrolmentSelectionListDialog(from e in (ObservableCollection<AeEnrolment>)ViewSource.Source
                                                                                     where e.SubmissionStatus == AeSubmissionStatus.Pending || e.SubmissionStatus == AeSubmissionStatus.Submitted || e.SubmissionStatus == AeSubmissionStatus.Failed
                                                                                     select e, null);
            enrolmentSelectionDialog.Title = "Select Employees";
            enrolmentSelectionDialog.Instructions = $"Select which employees you would like to mark as having been included in an enrolment {(Account.SubmissionMethod == AeAccountSubmissionMethod.WebService ? "submission" : "CSV file")}.";
            enrolmentSelectionDialog.Owner = Window.GetWindow(this);
            if (!enrolmentSelectionDialog.ShowDialog().GetValueOrDefault()) return;

            var selectedEnrolments = enrolmentSelectionDialog.GetSelectedEnrolments();

            foreach (var enrolment in selectedEnrolments)
            {
                enrolment.MarkSubmissionAsSent();
            }

            // The account status is refreshed after each selected enrolment has been marked, and
            // then saved. Nothing here calls InvalidateCommands, so the flags change only on the
            // next Refresh or status-updated event.
            Account.RefreshEnrolmentSubmissionStatus(false);

            Entities.SaveChanges();
        }


        private void UnmarkAsSent_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = _unmarkAsSentCanExecute;
        }


        private void UnmarkAsSent_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            Entities.SaveChanges();

            // This is the inverse of marking, so only ManuallySent enrolments are offered.
            var enrolmentSelectionDialog = new AeEnrolmentSelectionListDialog(from e in (ObservableCollection<AeEnrolment>)ViewSource.Source
                                                                                     where e.SubmissionStatus == AeSubmissionStatus.ManuallySent
                                                                                     select e, null);
            enrolmentSelectionDialog.Title = "Select Employees";
            enrolmentSelectionDialog.Instructions = $"Select which employees you would like to unmark as having been included in an enrolment {(Account.SubmissionMethod == AeAccountSubmissionMethod.WebService ? "submission" : "CSV file")}.";
            enrolmentSelectionDialog.Owner = Window.GetWindow(this);
            if (!enrolmentSelectionDialog.ShowDialog().GetValueOrDefault()) return;

            var selectedEnrolments = enrolmentSelectionDialog.GetSelectedEnrolments();

            foreach (var enrolment in selectedEnrolments)
            {
                enrolment.UnmarkSubmissionAsSent();
            }

            // Refreshes the account status after every unmark, then saves, in the same order as
            // marking.
            Account.RefreshEnrolmentSubmissionStatus(false);

            Entities.SaveChanges();
        }


        private void AeViewSubmissionLogs_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            Entities.SaveChanges();

            // A read-only view of the enrolment submission logs; no save follows the dialog.
            var dialog = new WebServiceLogsDialog(Account, AeWebServiceThreadType.EnrolmentSubmission);
            dialog.Owner = Window.GetWindow(this);
            dialog.ShowDialog();
        }
    }
}
