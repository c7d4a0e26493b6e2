using System;
using System.Windows;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.Calendar
{
	/// <summary>
	/// Interaction logic for AnnualLeaveHoursControl.xaml
	/// </summary>
	public partial class AnnualLeaveHoursControl : UserControl
	{
        /// <summary>
        /// Constructor
        /// </summary>
        public AnnualLeaveHoursControl()
        {
            // InitializeComponent runs under the shared LoadComponentLock, the same lock every
            // constructor in these files takes, so loading one of these components never overlaps
            // another.
            lock (Belvovan.Windows.Locks.LoadComponentLock)
            {
                this.InitializeComponent();
            }
        }

        /// <summary>
        /// Occurs when the hours are updated.
        /// </summary>
        public event EventHandler HoursUpdated;

        /// <summary>
        /// Handles the SourceUpdated event of our control.
        /// </summary>
        /// <remarks>
        /// We handle this event so that we can update the holiday pay. It is a second best solution compared to using a change notification
        /// in an entity object, however, it replicates the desktop databases functionality, and is also relatively easy to implement.
        /// </remarks>
        /// <param name="sender">The source of this event.</param>
        /// <param name="args">A <see cref="DataTransferEventArgs"/> object that describes the event arguments.</param>
        private void UserControl_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            // Stop anyone else from handling this event
            args.Handled = true;

            // Make sure we have something subscribed to the event
            if (this.HoursUpdated == null) return;
            // WPF raises SourceUpdated only for bindings with NotifyOnSourceUpdated set. Each edit
            // that reaches the source raises HoursUpdated once, and marking the event handled
            // above stops parent elements from reacting to the same edit.
            this.HoursUpdated.Invoke(this, EventArgs.Empty);
        }
    }
}
