using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.Calendar
{
    /// <summary>
    /// Interaction logic for the NumberOfDaysControl
    /// </summary>
    public partial class NumberOfDaysControl
    {
        /// <summary>
        /// DaysUpdated delegate event
        /// </summary>
        public event EventHandler DaysUpdated;

        /// <summary>
        /// Constructor
        /// </summary>
        public NumberOfDaysControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Source updated on number of days.
        /// </summary>
        private void UserControl_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            // Marking the event handled stops SourceUpdated bubbling to parent elements; listeners
            // use DaysUpdated instead. The event fires only for bindings with
            // NotifyOnSourceUpdated set.
            args.Handled = true;
            DaysUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
