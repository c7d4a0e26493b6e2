using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Base for status controls that offer actions. A Begin command names the action and shows
    /// its inputs; the Confirm command applies it to this payslip or, as a batch, to the chosen
    /// payslips of the period that have the same auto enrolment status.
    /// </summary>
    public class StatusWithActionsControl : StatusControl
    {
        public static readonly DependencyProperty ActionProperty = DependencyProperty.Register(nameof(Action), typeof(string), typeof(StatusWithActionsControl));
        public static readonly DependencyProperty IsActionVisibleProperty = DependencyProperty.Register(nameof(IsActionVisible), typeof(bool), typeof(StatusWithActionsControl), new PropertyMetadata(false, IsActionVisible_Changed));
        public static readonly DependencyProperty IsBatchActionEnabledProperty = DependencyProperty.Register(nameof(IsBatchActionEnabled), typeof(bool), typeof(StatusWithActionsControl));

        /// <summary>The batch candidates of the action shown, besides having the same status.</summary>
        private Func<Payslip, bool> _batchPredicate;

        /// <summary>The name of the action whose inputs are shown, e.g. "Enrol".</summary>
        public string Action
        {
            get => (string)GetValue(ActionProperty);
            set => SetValue(ActionProperty, value);
        }

        public bool IsActionVisible
        {
            get => (bool)GetValue(IsActionVisibleProperty);
            set => SetValue(IsActionVisibleProperty, value);
        }

        /// <summary>Whether other payslips could take the action shown as a batch.</summary>
        public bool IsBatchActionEnabled
        {
            get => (bool)GetValue(IsBatchActionEnabledProperty);
            set => SetValue(IsBatchActionEnabledProperty, value);
        }

        public StatusWithActionsControl()
        {
            // Cancel hides the inputs of the action shown.
            CommandBindings.Add(new CommandBinding(Belvovan.Windows.Commands.Cancel, (sender, args) => IsActionVisible = false));
        }

        private static void IsActionVisible_Changed(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            var control = (StatusWithActionsControl)d;
            if ((bool)args.NewValue)
                control.IsBatchActionEnabled = control.GetBatchCandidates(control._batchPredicate).Skip(1).Any();
            else
                control._batchPredicate = null;
        }

        /// <summary>Shows the action, offering as a batch only the payslips the predicate accepts.</summary>
        protected void ShowWithIsBatchActionEnabledPredicate(Func<Payslip, bool> predicate)
        {
            _batchPredicate = predicate;
            IsActionVisible = false;
            IsActionVisible = true;
        }

        /// <summary>
        /// This payslip, or, for a batch, the payslips the user ticks among the candidates (all
        /// ticked at first with <paramref name="isAutoSelect"/>, otherwise only this one); null
        /// when the user cancels.
        /// </summary>
        protected List<Payslip> GetPayslips(bool isBatch, string text = null, string buttonText = null, bool isAutoSelect = false, Func<Payslip, bool> predicate = null)
        {
            if (!isBatch)
                return new List<Payslip> { Payslip };

            List<Payslip> candidates = GetBatchCandidates(predicate).ToList();
            var dialog = new GenericEmployeeSelectionListDialog(candidates.Select(e => e.Employee), isAutoSelect ? null : Payslip.Employee)
            {
                Title = "BrightPay 2025/26",
                IsAutoSelect = isAutoSelect,
                Owner = System.Windows.Window.GetWindow(this)
            };
            if (text != null)
                dialog.Instructions = text;
            if (buttonText != null)
                dialog.OkButtonLabel = buttonText;
            if (dialog.ShowDialog() != true)
                return null;

            HashSet<Employee> employees = new HashSet<Employee>(dialog.GetSelectedEmployees());
            return candidates.Where(e => employees.Contains(e.Employee)).ToList();
        }

        /// <summary>Whether the letters can be e-mailed: at least one of the employees has an e-mail address.</summary>
        protected bool IsEmailActionAllowed(List<Payslip> payslips)
        {
            if (payslips.Any(e => !string.IsNullOrWhiteSpace(e.Employee.PrimaryEmailAddressValue)))
                return true;
            new Belvovan.Windows.MessageDialog { Title = "BrightPay 2025/26", Message = payslips.Count == 1 ? $"An email address has not been entered for {payslips[0].Employee.FullName}." : "None of the selected employees has an email address.", Owner = System.Windows.Window.GetWindow(this) }.ShowDialog();
            return false;
        }

        /// <summary>
        /// Whether the letters can be offered on self service: the employer is synchronised to BrightPay Connect and
        /// at least one of the employees uses self service.
        /// </summary>
        protected bool IsSelfServiceActionAllowed(List<Payslip> payslips)
        {
            string message = string.IsNullOrEmpty(Entities.Employer.CloudId) ? $"'{Entities.Employer.Name}' is not synchronised to BrightPay Connect."
                : !payslips.Any(e => e.Employee.CloudIsSelfServiceEnabled) ? (payslips.Count == 1 ? $"{payslips[0].Employee.FullName} does not have access to Self Service." : "None of the selected employees has access to Self Service.")
                : null;
            if (message == null)
                return true;
            new Belvovan.Windows.MessageDialog { Title = "BrightPay 2025/26", Message = message, Owner = System.Windows.Window.GetWindow(this) }.ShowDialog();
            return false;
        }

        /// <summary>The payslips of this period with this payslip's status (this one first).</summary>
        private IEnumerable<Payslip> GetBatchCandidates(Func<Payslip, bool> predicate)
        {
            if (Payslip == null)
                return Enumerable.Empty<Payslip>();
            return new[] { Payslip }.Concat(Payslip.Period.Payslips.Where(e => e != Payslip && e.AeStatus == Payslip.AeStatus && (predicate == null || predicate(e))));
        }
    }
}
