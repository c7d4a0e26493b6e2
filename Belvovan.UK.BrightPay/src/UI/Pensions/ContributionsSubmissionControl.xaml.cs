/*
 * Handles the commands on a pension contributions submission view, with each handler taking its
 * submission from the DataContext. Most handlers follow the same order: mark the command handled,
 * save pending entity changes, then open a modal dialog owned by the hosting window. Sending runs
 * two checks first, one on the scheme's setup and one on part submissions. Marking and unmarking
 * filter the contributions, let the user pick employees, update each one, refresh the submission's
 * status and save. When the DataContext changes, a provider-specific settings panel is rebuilt for
 * the account type.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// Interaction logic for ContributionsSubmissionControl.xaml
    /// </summary>
    public partial class ContributionsSubmissionControl : Belvovan.UK.BrightPay.Controls.UserControl
    {
        /// <summary>
        /// A direct cast, so a DataContext of any other type throws here, while a null DataContext
        /// gives null.
        /// </summary>
        private AeContributionsSubmission Submission => (AeContributionsSubmission)DataContext;

        /// <summary>
        /// Initializes a new instance of the ContributionsSubmissionControl class.
        /// </summary>
        public ContributionsSubmissionControl()
        {
            InitializeComponent();
        }

        private void AeContributionsSubmission_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;
            // Pending edits are saved before the setup check runs and before any dialog opens.
            Entities.SaveChanges();
            // check the setup is OK
            if (Submission.Account.HasValidateSetupErrors())
            {
                var dialog = new YesNoCancelDialog()
                {
                    Title = "BrightPay 2025/26",
                    Message = $"Your {Submission.Account.Name} scheme may not be set up correctly and could cause your contributions submission to fail.",
                    AdditionalInformation = Submission.Account.SetupValidationInformation,
                    YesButtonLabel = "Show Details",
                    NoButtonLabel = "Ignore and Continue",
                    CancelButtonLabel = "Stop Reminding Me About This",
                    Owner = Window.GetWindow(this)
                };
                dialog.ShowDialog();

                // Yes opens the setup validation for the account and abandons this send. No
                // carries on to the next check. Cancel also carries on, but first records that
                // setup errors are being ignored.
                if (dialog.YesNoCancelResult == YesNoCancelResult.Yes)
                {
                    Commands.AeValidateSetup.Execute(Submission.Account, this);
                    return;
                }
                else
                {
                    if (dialog.YesNoCancelResult == YesNoCancelResult.Cancel)
                    {
                        // Saved at once, so the choice is kept even if the user then backs out of
                        // the part-submission prompt.
                        Submission.Account.IsIgnoringValidateSetupErrors = true;
                        Entities.SaveChanges();
                    }
                }
            }

            // The warning is shown only when the account does not accept part submissions and this
            // submission counts as one.
            if (!Submission.Account.IsPartSubmissionEnabled && Submission.IsPartSubmission())
            {
                var dialog = new YesNoDialog()
                {
                    Title = "BrightPay 2025/26",
                    Message = "There may be more payslips to be finalised before this submission can be sent. Do you want to continue?",
                    AdditionalInformation = Submission.Account.Name + " require that each contributions submission contain all contributions data for the applicable " + Submission.IPeriod.Type.Name.ToLower() + ". Part submissions are not supported.",
                    Owner = Window.GetWindow(this)
                };
                // ShowDialog returns a nullable bool, so a closed dialog (null) is treated the
                // same as No and stops the send.
                if (!dialog.ShowDialog().GetValueOrDefault())
                {
                    return;
                }
            }
            // This point is reached only after both checks have passed or the user has chosen to
            // go on.
            var submissionDialog = new SubmissionDialog(Submission)
            {
                Owner = Window.GetWindow(this)
            };
            submissionDialog.ShowDialog();
        }

        private void AePollSubmission_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;
            Entities.SaveChanges();
            var dialog = new WebServicePollDialog(Submission)
            {
                Owner = Window.GetWindow(this)
            };
            dialog.ShowDialog();
            // Saved again after polling, so anything the poll dialog changed on the submission is
            // persisted.
            Entities.SaveChanges();
        }

        private void AeViewSubmissionErrors_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;
            Entities.SaveChanges();
            var dialog = new WebServiceErrorsDialog(Submission)
            {
                Owner = Window.GetWindow(this)
            };
            dialog.ShowDialog();
        }

        private void AeResetSubmission_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;
            Entities.SaveChanges();
            // The Shift state is read when the command runs. Holding either Shift key asks about a
            // complete restart and passes true to the reset, and without Shift only the latest
            // submission is reset.
            var complete = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
            var dialog = new YesNoDialog()
            {
                Title = "BrightPay 2025/26",
                Message = complete ? "Are you sure you wish to completely restart this submission?" : "Are you sure you wish to restart the latest submission?",
                AdditionalInformation = string.Format("Doing so will stop waiting for a response from {0} and allow you to resend the submission from the beginning. You should only do this if you are having trouble receiving a response or if something has gone wrong.", Submission.Account.Name),
                Owner = Window.GetWindow(this)
            };
            if (!dialog.ShowDialog().GetValueOrDefault())
            {
                return;
            }
            Submission.ResetContributionsRequest(complete);
        }

        private void MarkAsSent_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;
            Entities.SaveChanges();
            // Candidates are contributions not yet sent or rejected, plus any flagged with a CIS
            // error whatever their status. The query is lazy, so Any and the selection dialog each
            // enumerate it.
            var contributions = Submission.GetContributions().Where(e => e.SubmissionStatus == AeSubmissionStatus.NotSent || e.SubmissionStatus == AeSubmissionStatus.Rejected || e.IsCisError);
            if (!contributions.Any())
            {
                // The wording follows the account's submission method: "submission" for Api and
                // "CSV file" for every other method. The same rule applies to the other prompts
                // here.
                var dialog = new MessageDialog()
                {
                    Title = "BrightPay 2025/26",
                    Message = string.Format("All employees have already been included in a {0}.", Submission.Account.SubmissionMethod == AeAccountSubmissionMethod.Api ? "submission" : "CSV file"),
                    Owner = Window.GetWindow(this)
                };
                dialog.ShowDialog();
                return;
            }
            var selectionDialog = new AeContributionSelectionListDialog(contributions)
            {
                Title = "Select Employees",
                Instructions = string.Format("Select which employees you would like to mark as having been included in a {0}.", Submission.Account.SubmissionMethod == AeAccountSubmissionMethod.Api ? "submission" : "CSV file"),
                Owner = Window.GetWindow(this)
            };
            if (!selectionDialog.ShowDialog().GetValueOrDefault())
            {
                return;
            }
            foreach (var contribution in selectionDialog.GetSelectedContributions())
            {
                // The status is refreshed only after every selected contribution is marked, so the
                // submission-level status reflects the whole batch before it is saved.
                contribution.MarkSubmissionAsSent();
            }
            Submission.RefreshStatus();
            Entities.SaveChanges();
        }

        private void UnmarkAsSent_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;
            Entities.SaveChanges();
            // Rejected contributions appear in this list and also in the mark-as-sent list, so
            // either direction can be applied to them.
            var contributions = Submission.GetContributions().Where(e => e.SubmissionStatus == AeSubmissionStatus.Sent || e.SubmissionStatus == AeSubmissionStatus.Rejected);
            if (!contributions.Any())
            {
                var dialog = new MessageDialog()
                {
                    Title = "BrightPay 2025/26",
                    Message = string.Format("No employees have been included in a {0}.", Submission.Account.SubmissionMethod == AeAccountSubmissionMethod.Api ? "submission" : "CSV file"),
                    Owner = Window.GetWindow(this)
                };
                dialog.ShowDialog();
                return;
            }
            var selectionDialog = new AeContributionSelectionListDialog(contributions)
            {
                Title = "Select Employees",
                Instructions = string.Format("Select which employees you would like to unmark as having been included in a {0}.", Submission.Account.SubmissionMethod == AeAccountSubmissionMethod.Api ? "submission" : "CSV file"),
                Owner = Window.GetWindow(this)
            };
            if (!selectionDialog.ShowDialog().GetValueOrDefault())
            {
                return;
            }
            foreach (var contribution in selectionDialog.GetSelectedContributions())
            {
                // As with marking, every selected contribution is updated first, then the
                // submission status is refreshed and saved.
                contribution.UnmarkSubmissionAsSent();
            }
            Submission.RefreshStatus();
            Entities.SaveChanges();
        }

        private void AeViewChanges_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;
            Entities.SaveChanges();
            // Only contributions with Submitted status are passed in. Unlike the other dialogs,
            // this one is given no Owner.
            var dialog = new ViewChangesDialog(Submission.GetContributions().Where(e => e.SubmissionStatus == AeSubmissionStatus.Submitted));
            dialog.ShowDialog();
        }

        private void AeViewSubmissionLogs_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;
            Entities.SaveChanges();
            var dialog = new WebServiceLogsDialog(Submission)
            {
                Owner = Window.GetWindow(this)
            };
            dialog.ShowDialog();
        }

        /// <summary>
        /// Shows the settings the account's provider takes for the submission's file.
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // The null-conditional gives null when there is no submission, which falls to the
            // default branch and clears the panel. Each change builds new controls and new
            // settings objects.
            switch (Submission?.Account.Type)
            {
                case AeAccountType.NestAe:
                    // Nest gets two panels stacked together: its own settings control and the
                    // earnings-period settings.
                    _settingsContentControl.Content = new StackPanel { Children = { new Nest.ContributionsSubmissionSettingsControl { Submission = Submission }, new AeEarningsPeriodSubmissionSettingsControl { Submission = Submission, DataContext = new AeEarningsPeriodSubmissionSettings(Submission) } } };
                    break;
                case AeAccountType.PeoplesPension:
                    // People's Pension uses only the earnings-period settings.
                    _settingsContentControl.Content = new AeEarningsPeriodSubmissionSettingsControl { Submission = Submission, DataContext = new AeEarningsPeriodSubmissionSettings(Submission) };
                    break;
                case AeAccountType.Salvus:
                    // Salvus gets its own settings control, bound to a Salvus settings object.
                    _settingsContentControl.Content = new Salvus.ContributionsSubmissionSettingsControl { Submission = Submission, DataContext = new Data.Salvus.SalvusContributionsSubmissionSettings(Submission) };
                    break;
                default:
                    _settingsContentControl.Content = null;
                    break;
            }
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs args)
        {
            // Tax periods have no payroll page to go to, so the click does nothing for them.
            if (!(Submission.IPeriod is TaxPeriod))
            {
                // The path uses the period type's name and number. For example, a type named
                // Monthly with number 4 gives "Payroll/Monthly[Number=4]".
                this.FindVisualNavigator().Navigate(Dispatcher, string.Format("Payroll/{0}[Number={1}]", Submission.IPeriod.Type.Name, Submission.IPeriod.Number));
            }
        }
    }
}
