using System.Windows.Input;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Actions for an enrolled (or joined, or opted in) employee: switch to another scheme, opt
    /// out, or cease active membership. Opting out and ceasing are confirmed as marking the
    /// employee opted out or ceased.
    /// </summary>
    public class StatusWithEnrolledActionsControl : StatusWithEnrolOrExemptActionsControl
    {
        public StatusWithEnrolledActionsControl()
        {
            CommandBindings.Add(new CommandBinding(Commands.AeBeginOptOut, (sender, args) => Begin("OptOut")));
            CommandBindings.Add(new CommandBinding(Commands.AeBeginCease, (sender, args) => Begin("Cease")));
        }

        /// <summary>Enrolling an enrolled employee switches the enrolment to another scheme.</summary>
        protected override bool IsSwitching => true;

        private void Begin(string action)
        {
            Action = action;
            IsActionVisible = true;
        }
    }
}
