/*
 * Code-behind for a popup that drives two parallel sets of payroll submission commands, one for
 * PSR and one for AECS: send, undo, mark as done, unmark as done and view logs. When the popup
 * opens, it checks once whether anything can be undone or unmarked and stores the results in four
 * flags, which the matching CanExecute handlers return. The "mark as done" commands instead check
 * the current period's counts each time they are queried. Every action opens a modal dialog owned
 * by the hosting window, and the mark and unmark actions go through a selection dialog and a
 * confirmation dialog before changing data, waiting on the task and saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Belvovan.IE.BrightPay.Controls;
using Window = System.Windows.Window;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.UI.PayeMod;
using Belvovan.IE.BrightPay.UI.AutoEnrolment;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI.Payroll
{
    public partial class PayrollSubmissionsPopupControl
    {
        #region Member Variables
        
        /// <summary>
        /// These four flags are set only in Popup_Opened and read by the undo and unmark CanExecute
        /// handlers. Until the popup has first opened they are false, so those commands stay
        /// disabled.
        /// </summary>
        private bool _canUndoPsr;
        private bool _canUnmarkPsrAsDone;
        private bool _canUndoAecs;
        private bool _canUnmarkAecsAsDone;

        #region Properties

        /// <summary>
        /// Casts the DataContext, so the popup must be bound to a Period. Any other non-null
        /// context throws an InvalidCastException the first time a handler reads this.
        /// </summary>
        private Period Period
        {
            get { return (Period) DataContext; }
        }

        #endregion

        #endregion

        #region Constructors & Destructor

        public PayrollSubmissionsPopupControl()
        {
            InitializeComponent();
        }
        #endregion


        #region Event Handling

        private void Popup_Opened(object sender, EventArgs args)
        {
            // pre-cache to have the buttons populated 
            _canUndoPsr = Psr.GetUndoablePayslips(Period).Any();
            // The four queries need only to find whether any match exists. Any() stops at the
            // first matching payslip rather than building the whole list.
            _canUnmarkPsrAsDone = Psr.GetUnmarkableAsAcceptedPayslips(Period).Any();
            _canUndoAecs = Aecs.GetUndoablePayslips(Period).Any();
            _canUnmarkAecsAsDone = Aecs.GetUnmarkableAsAcceptedPayslips(Period).Any();
        }

        private void SendPsr_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Marking the command as handled stops it from routing on to handlers further up the
            // element tree.
            args.Handled = true;

            var dialog = new SendPsrDialog(Period, false);
            // Only a string parameter equal to "ForceCorrection", in any letter case, turns on
            // force correction. A null, missing or non-string parameter leaves it false.
            dialog.IsForceCorrection = args.Parameter is string && string.Equals((string) args.Parameter, "ForceCorrection", StringComparison.OrdinalIgnoreCase);
            // Making the hosting window the owner keeps the modal dialog tied to that window.
            dialog.Owner = Window.GetWindow(this);
            dialog.ShowDialog();
        }

        private void PsrMenu_Opened(object sender, System.Windows.RoutedEventArgs args)
        {
            // The chained assignment gives the AECS item the computed visibility and then copies
            // the same value to the PSR item. Both force-correction entries therefore appear only
            // if Shift is held at the moment the menu opens.
            _forceSendCorrectionPsrMenuItem.Visibility = (_forceSendCorrectionAecsMenuItem.Visibility = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) ? Visibility.Visible : Visibility.Collapsed);
        }

        private void UndoPsr_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = _canUndoPsr;
        }

        private void UndoPsr_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // Uses the same dialog class as sending, but passes true where SendPsr_Executed passes
            // false.
            var dialog = new SendPsrDialog(Period, true);
            dialog.Owner = Window.GetWindow(this);
            dialog.ShowDialog();
        }

        private void MarkPsrAsDone_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Recomputed on every query rather than cached. For example, counts of 0 not sent, 0
            // corrections not sent and 2 rejected sum to 2, which enables the command. The command
            // is disabled only when all three counts are zero.
            args.CanExecute =
                Period.NumberOfPayslipsWithPsrNotSent +
                Period.NumberOfPayslipsWithPsrCorrectionNotSent +
                Period.NumberOfPayslipsWithPsrRejected > 0;
        }

        private void MarkPsrAsDone_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // Both Shift and Ctrl must be held when the command runs. Shift alone, or Ctrl alone,
            // leaves this false and limits the action to the current period.
            bool isAllEmployees = (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl));

            // select which employee(s) to mark as done
            var individualSelectionDialog = new GenericPayslipSelectionListDialog(Period.Payslips.Where(e => !e.IsOpen && e.PsrStatus != PsrStatus.Accepted))
            {
                Instructions = "Select the employees for whom you wish to mark the PSR as having already been submitted" + (isAllEmployees ? " FOR ALL PAY PERIODS" : null) + ".",
                IsAutoSelectAll = false
            };
            // ShowDialog returns a nullable bool. GetValueOrDefault treats a null result the same
            // as false, so closing the dialog without confirming ends the handler.
            individualSelectionDialog.Owner = Window.GetWindow(this);
            if (!individualSelectionDialog.ShowDialog().GetValueOrDefault())
                return;

            // The selection is materialised into a list here because both the message count and
            // the marking call below use it.
            var selectedPayslips = individualSelectionDialog.GetSelectedPayslips().ToList();

            // last chance to back out
            var confirmDialog = new YesNoDialog { Title = "BrightPay 2026" };
            // A null format argument renders as empty text. With a count of 1 this gives "1
            // employee", and with 3 it gives "3 employees". A count of 0 also takes the plural
            // "s".
            confirmDialog.Message = string.Format("Are you sure you want to mark the PSR as having already been submitted for {0} employee{1}{2}?", selectedPayslips.Count, (selectedPayslips.Count != 1 ? "s" : null), isAllEmployees ? " FOR ALL PAY PERIODS" : null);
            confirmDialog.AdditionalInformation = "You should only do this if you have already submitted the PSR to Revenue by other means. If so, you should check that the submission amounts are the same as what was submitted to ensure that the figures held by you and Revenue match up.";
            confirmDialog.Owner = Window.GetWindow(this);
            if (!confirmDialog.ShowDialog().GetValueOrDefault())
                return;

            // go ahead and mark as done
            if (isAllEmployees)
                Psr.ManuallyMarkAsAccepted(Entities, selectedPayslips.Select(e => e.Employee).ToList()).Wait();
            else
                Psr.ManuallyMarkAsAccepted(Period, selectedPayslips).Wait();
            // Runs only after the chosen marking call has completed, so the status changes it made
            // are included in this save.
            Entities.SaveChanges();
        }

        private void UnmarkPsrAsDone_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = _canUnmarkPsrAsDone;
        }

        private void UnmarkPsrAsDone_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // select which employee(s) to un-mark as done:
            var individualSelectionDialog = new GenericPayslipSelectionListDialog(Psr.GetUnmarkableAsAcceptedPayslips(Period))
            {
                Instructions = "Select the employees for whom you wish to unmark the PSR as submitted. (NOTE: This action is only available for employees who were previously manually marked as submitted).",
                IsAutoSelectAll = false
            };
            individualSelectionDialog.Owner = Window.GetWindow(this);
            if (!individualSelectionDialog.ShowDialog().GetValueOrDefault())
                return;

            var selectedPayslips = individualSelectionDialog.GetSelectedPayslips().ToList();

            // last chance to back out
            var confirmDialog = new YesNoDialog { Title = "BrightPay 2026" };
            // Same pluralisation as the mark-as-done message, but with no all-periods suffix,
            // because unmarking always works on the current Period.
            confirmDialog.Message = string.Format("Are you sure you want to unmark the PSR as submitted for {0} employee{1}?", selectedPayslips.Count, (selectedPayslips.Count != 1 ? "s" : null));
            confirmDialog.Owner = Window.GetWindow(this);
            if (!confirmDialog.ShowDialog().GetValueOrDefault())
                return;

            // un-mark as done
            Psr.ManuallyUnmarkAsAccepted(Period, selectedPayslips).Wait();
            Entities.SaveChanges();
        }

        private void PsrLogs_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // The log dialog is opened only once at least one PSR exists in Entities. Otherwise an
            // informational message is shown and the handler returns.
            if (!Entities.Psrs.Any())
            {
                var informationDialog = new MessageDialog { Title = "BrightPay 2026" };
                informationDialog.Message = "PSR submission logs will be available after you have sent your first PSR.";
                informationDialog.Owner = Window.GetWindow(this);
                informationDialog.ShowDialog();

                return;
            }

            // A boolean true parameter opens the log on the latest response. Any other
            // parameter, including none from the buttons, opens it with no auto-selection.
            var window = new PsrLogsDialog(Period, args.Parameter is bool && (bool) args.Parameter ? PsrLogsDialogBehaviour.AutoSelectLatestResponseWithRejection : PsrLogsDialogBehaviour.None);
            window.Owner = Window.GetWindow(this);
            window.ShowDialog();
        }

        private void SendAecs_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            var dialog = new UploadAecsDialog(Period, false);
            // Same rule as for PSR: only the string "ForceCorrection", matched without regard to
            // case, sets force correction.
            dialog.IsForceCorrection = args.Parameter is string && string.Equals((string)args.Parameter, "ForceCorrection", StringComparison.OrdinalIgnoreCase);
            dialog.Owner = Window.GetWindow(this);
            dialog.ShowDialog();
        }

        private void UndoAecs_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = _canUndoAecs;
        }

        private void UndoAecs_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // Passes true, where SendAecs_Executed passes false, to the same upload dialog.
            var dialog = new UploadAecsDialog(Period, true);
            dialog.Owner = Window.GetWindow(this);
            dialog.ShowDialog();
        }

        private void MarkAecsAsDone_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // Checked live on each query. The command is enabled when the not-sent,
            // correction-not-sent and rejected AECS counts add up to more than zero.
            args.CanExecute =
                Period.NumberOfPayslipsWithAecsNotSent +
                Period.NumberOfPayslipsWithAecsCorrectionNotSent +
                Period.NumberOfPayslipsWithAecsRejected > 0;
        }

        private void MarkAecsAsDone_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // Requires Shift and Ctrl to be held together when the command runs, as in the PSR
            // version.
            bool isAllEmployees = (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl));

            // select which employee(s) to mark as done
            var individualSelectionDialog = new GenericPayslipSelectionListDialog(Period.Payslips.Where(e => !e.IsOpen && e.AeEnrolmentStatus == AeEnrolmentStatus.Active && e.AecsStatus != AecsStatus.Accepted))
            {
                Instructions = "Select the employees for whom you wish to mark the AECS as having already been submitted" + (isAllEmployees ? " FOR ALL PAY PERIODS" : null) + ".",
                IsAutoSelectAll = false
            };
            individualSelectionDialog.Owner = Window.GetWindow(this);
            // A cancelled or closed selection dialog, with a null or false result, ends the
            // handler before anything is changed.
            if (!individualSelectionDialog.ShowDialog().GetValueOrDefault())
                return;

            var selectedPayslips = individualSelectionDialog.GetSelectedPayslips().ToList();

            // last chance to back out
            var confirmDialog = new YesNoDialog { Title = "BrightPay 2026" };
            confirmDialog.Message = string.Format("Are you sure you want to mark the AECS as having already been submitted for {0} employee{1}{2}?", selectedPayslips.Count, (selectedPayslips.Count != 1 ? "s" : null), isAllEmployees ? " FOR ALL PAY PERIODS" : null);
            confirmDialog.AdditionalInformation = "You should only do this if you have already submitted the AECS to NAERSA by other means. If so, you should check that the submission amounts are the same as what was submitted to ensure that the figures held by you and NAERSA match up.";
            confirmDialog.Owner = Window.GetWindow(this);
            if (!confirmDialog.ShowDialog().GetValueOrDefault())
                return;

            // go ahead and mark as done
            if (isAllEmployees)
                Aecs.ManuallyMarkAsAccepted(Entities, selectedPayslips.Select(e => e.Employee).ToList()).Wait();
            else
                Aecs.ManuallyMarkAsAccepted(Period, selectedPayslips).Wait();
            // The save happens only if the marking task above completed without throwing.
            Entities.SaveChanges();
        }

        private void UnmarkAecsAsDone_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = _canUnmarkAecsAsDone;
        }

        private void UnmarkAecsAsDone_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // select which employee(s) to un-mark as done:
            var individualSelectionDialog = new GenericPayslipSelectionListDialog(Aecs.GetUnmarkableAsAcceptedPayslips(Period))
            {
                Instructions = "Select the employees for whom you wish to unmark the AECS as submitted. (NOTE: This action is only available for employees who were previously manually marked as submitted).",
                IsAutoSelectAll = false
            };
            individualSelectionDialog.Owner = Window.GetWindow(this);
            if (!individualSelectionDialog.ShowDialog().GetValueOrDefault())
                return;

            var selectedPayslips = individualSelectionDialog.GetSelectedPayslips().ToList();

            // last chance to back out
            var confirmDialog = new YesNoDialog { Title = "BrightPay 2026" };
            confirmDialog.Message = string.Format("Are you sure you want to unmark the AECS as submitted for {0} employee{1}?", selectedPayslips.Count, (selectedPayslips.Count != 1 ? "s" : null));
            confirmDialog.Owner = Window.GetWindow(this);
            if (!confirmDialog.ShowDialog().GetValueOrDefault())
                return;

            // un-mark as done
            Aecs.ManuallyUnmarkAsAccepted(Period, selectedPayslips).Wait();
            Entities.SaveChanges();
        }

        private void AecsLogs_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // If no AECS exists yet, an informational message is shown instead of the log dialog.
            if (!Entities.Aecses.Any())
            {
                var informationDialog = new MessageDialog { Title = "BrightPay 2026" };
                informationDialog.Message = "AECS submission logs will be available after you have sent your first AECS.";
                informationDialog.Owner = Window.GetWindow(this);
                informationDialog.ShowDialog();

                return;
            }

            // The parameter is interpreted the same way as in PsrLogs_Executed.
            var window = new AecsLogsDialog(Period, args.Parameter is bool && (bool) args.Parameter ? AecsLogsDialogBehaviour.AutoSelectLatestResponseWithRejection : AecsLogsDialogBehaviour.None);
            window.Owner = Window.GetWindow(this);
            window.ShowDialog();
        }

        #endregion
    }
}
