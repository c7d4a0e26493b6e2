using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.ActionControls;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Control giving actions available for employees with "Enrol Employee" or "Mark Employee as Exempt" status.
    /// </summary>
    public class StatusWithEnrolOrExemptActionsControl : StatusWithEnrolActionsControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public StatusWithEnrolOrExemptActionsControl()
        {
            // Attach commands.
            CommandBindings.Add(new CommandBinding(Commands.AeBeginMarkAsOptedOutOrCeased,
                                                   (sender, args) => MarkAsOptedOutOrCeased()));
            // The command parameter must be a boxed bool: a null or non-bool parameter makes the
            // cast throw. Ceased flag and date are read from the action control enclosing the
            // command source, not from this control.
            CommandBindings.Add(new CommandBinding(Commands.AeConfirmMarkAsOptedOutOrCeased, (sender, args) =>
            {
                // Find which control is raising the command - it will be the nearest ancestor.
                var actionControl = ((DependencyObject)args.OriginalSource).FindAncestor<MarkAsOptedOutOrCeasedActionControl>();

                // Mark as opted out or ceased.
                this.ConfirmMarkAsOptedOutOrCeased(actionControl.IsCeased, actionControl.Date, (bool)args.Parameter);
            }));
            // Beginning only shows the action inputs; payslips change only on confirm.
            CommandBindings.Add(new CommandBinding(Commands.AeBeginExempt,
                                                   (sender, args) => Exempt()));
            // As with the opt-out confirm, the parameter must be a bool.
            CommandBindings.Add(new CommandBinding(Commands.AeConfirmExempt,
                                                   (sender, args) => this.ConfirmExempt((bool)args.Parameter)));
        }

        /// <summary>
        /// Mark the selected employee as opted out or ceased.
        /// </summary>
        private void MarkAsOptedOutOrCeased()
        {
            // Go to the action control, which has inputs.
            Action = "MarkAsOptedOutOrCeased";

            // Make these actions visible.
            IsActionVisible = true;
        }

        /// <summary>
        /// Confirm mark as opted out or ceased and perform the action.
        /// </summary>
        /// <param name="isCeased">Whether ceased or opted out.</param>
        /// <param name="date">The date.</param>
        /// <param name="isBatch">Whether batch selection of employees within the action is to be used..</param>
        private void ConfirmMarkAsOptedOutOrCeased(bool isCeased, DateTime? date, bool isBatch = false)
        {
            // Validate - if invalid, do not leave this screen.
            if (this.Validate(false) && date.HasValue)
            {
                // Reached only when validation passes and a date is set; otherwise nothing is
                // applied and the inputs stay on screen. The prompt and button text follow the
                // ceased or opted-out choice.
                var payslips = GetPayslips(isBatch,
                                           $"Select which employees to mark as {(isCeased ? "ceased" : "opted out")}.",
                                           $"Mark Selected Employees as {(isCeased ? "Ceased" : "Opted Out")}");

                // Mark the selected payslips as opted out or ceased with these values.
                if (payslips != null)
                {
                    // A null payslip list skips marking entirely, leaving all payslips unchanged.
                    foreach (var payslip in payslips)
                    {
                        // Every chosen payslip gets the same ceased flag and date.
                        payslip.AeMarkAsOptedOutOrCeased(isCeased, date.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Mark the selected employee as exempt.
        /// </summary>
        private void Exempt()
        {
            // Go to the action control, which has inputs.
            Action = "Exempt";

            // Make these actions visible.
            IsActionVisible = true;
        }

        /// <summary>
        /// Confirm exempt and perform the action.
        /// </summary>
        /// <param name="isBatch">Whether batch selection of employees within the action is to be used..</param>
        private void ConfirmExempt(bool isBatch = false)
        {
            // Unlike opting out or ceasing, exempting runs no validation and needs no date.
            var payslips = GetPayslips(isBatch,
                                       $"Select which employees are exempt from enrolment.",
                                       $"Mark Selected Employees as Exempt");

            // Mark the selected payslips as exempt.
            if (payslips != null)
            {
                // A null payslip list leaves every payslip unchanged.
                foreach (var payslip in payslips)
                {
                    payslip.AeExempt();
                }
            }
        }
    }
}
