/*
 * Turns the routed SourceUpdated event, raised when a binding inside the control writes back to
 * its source, into a plain HoursUpdated event for the owner.
 */
namespace Belvovan.UK.ValdeRia.UI.Employees.Calendar
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Interaction logic for NumberOfHoursControl.xaml
    /// </summary>
    public partial class NumberOfHoursControl : UserControl
    {
        public event EventHandler HoursUpdated;

        public NumberOfHoursControl()
        {
            this.InitializeComponent();
        }

        private void UserControl_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            // Marking it handled stops the routed event bubbling further, so ancestors learn of
            // the change only through HoursUpdated.
            args.Handled = true;
            this.HoursUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
