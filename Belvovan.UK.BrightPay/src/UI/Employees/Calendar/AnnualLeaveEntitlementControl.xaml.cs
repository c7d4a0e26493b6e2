/*
 * Shows an employee's annual leave settings and entitlement as of a chosen date, and lets the user
 * change the entitlement in a modal dialog. The Employee comes from the control's DataContext.
 * Refresh stores the date, binds the inner grid to the settings for that date and loads the
 * entitlement. The edit button first saves pending changes on the main window, then opens the
 * dialog. If the user accepts, the entitlement is replaced and EntitlementUpdated is raised.
 */
using System;
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Employees.Calendar
{
    public partial class AnnualLeaveEntitlementControl : System.Windows.Controls.Grid
    {
        /// <summary>
        /// Raised only after the dialog returns true, once AnnualLeaveEntitlement already holds the
        /// dialog's value.
        /// </summary>
        public event EventHandler EntitlementUpdated;

        public static readonly DependencyProperty ToDateProperty = DependencyProperty.Register("ToDate", typeof(DateTime?), typeof(AnnualLeaveEntitlementControl));
        public DateTime? ToDate
        {
            get { return (DateTime?)GetValue(ToDateProperty); }
            set { SetValue(ToDateProperty, value); }
        }

        public static readonly DependencyProperty AnnualLeaveEntitlementProperty = DependencyProperty.Register("AnnualLeaveEntitlement", typeof(AnnualLeaveEntitlement), typeof(AnnualLeaveEntitlementControl));
        public AnnualLeaveEntitlement AnnualLeaveEntitlement
        {
            get { return (AnnualLeaveEntitlement)GetValue(AnnualLeaveEntitlementProperty); }
            set { SetValue(AnnualLeaveEntitlementProperty, value); }
        }

        /// <summary>
        /// A null DataContext yields null here, and Refresh with a date would then throw.
        /// </summary>
        private Employee Employee => (Employee)DataContext;

        public AnnualLeaveEntitlementControl()
        {
            InitializeComponent();
        }

        public void Refresh(DateTime? toDate)
        {
            ToDate = toDate;
            // A null date clears ToDate but leaves the grid and entitlement showing the previous
            // call's values.
            if (!ToDate.HasValue)
            {
                return;
            }
            _grid.DataContext = Employee.GetAnnualLeaveSettings(ToDate.Value);
            AnnualLeaveEntitlement = Employee.GetAnnualLeaveEntitlement(ToDate.Value, false, false);
        }

        private void EditButton_Click(object sender, RoutedEventArgs args)
        {
            var mainWindow = this.FindWindow<MainWindow>();
            // Pending changes are committed before the dialog opens, so they stay saved even if
            // the user cancels.
            mainWindow.Entities.SaveChanges();

            var dialog = new AnnualLeaveEntitlementDialog();
            dialog.DataContext = Employee;
            // The dialog starts from the entitlement currently shown, and its value is read back
            // only on OK.
            dialog.AnnualLeaveEntitlement = AnnualLeaveEntitlement;
            dialog.OwnerControl = this;
            dialog.CommandHandler = this;
            if (dialog.ShowDialog() == true)
            {
                AnnualLeaveEntitlement = dialog.AnnualLeaveEntitlement;
                // Skips raising when no handler is attached.
                if (EntitlementUpdated != null)
                {
                    EntitlementUpdated(this, EventArgs.Empty);
                }
            }
        }
    }
}
