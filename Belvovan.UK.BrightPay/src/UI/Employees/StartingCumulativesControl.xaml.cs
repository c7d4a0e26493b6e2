/*
 * Starting cumulatives panel for an employee. The user can delete NIC table summaries after a
 * guard and a confirmation, and any summary removed from the employee's collection by other means
 * is deleted as well. The control follows the current Employee DataContext and keeps its
 * collection handler attached only to that employee.
 */
using System.ComponentModel;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.Workings;
using Belvovan.Windows;


namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// Interaction logic for StartingCumulativesControl.xaml
    /// </summary>
    public partial class StartingCumulativesControl : Controls.UserControl
    {
        #region Callbacks

        void DeleteButton_Click(object sender, RoutedEventArgs args)
        {
            // The last remaining summary cannot be deleted: a count of 1 shows a message and
            // returns without asking.
            if (this.FindAncestor<EmployeeControl>().StartingNationalInsuranceTableSummaries.Count == 1)
            {
                new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "This item cannot be removed.",
                    AdditionalInformation =
                        "At least one NIC table summary must be completed.",
                    Owner = Window.GetWindow(this)
                }.ShowDialog();

                return;
            }

            YesNoDialog yesNoDialog = new YesNoDialog
            {
                Title = "BrightPay 2025/26",
                Message =
                    "Are you sure you wish to delete this NIC table summary?",
                Owner = Window.GetWindow(this)
            };

            // ShowDialog returns null if the dialog closes without a choice, and GetValueOrDefault
            // treats that as No.
            if (yesNoDialog.ShowDialog().GetValueOrDefault())
            {
                // Deletes whatever object the clicked button is bound to through its DataContext.
                Entities.DeleteObject(((FrameworkElement)sender).DataContext);
            }
        }

        /// <summary>
        /// A summary that a NationalInsuranceTableSummaryControl takes away from the employee (its
        /// Employee cleared) is deleted, as it cannot be kept without one.
        /// </summary>
        void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Unhooking the old employee first stops removals from a previously shown employee's
            // collection from deleting its summaries.
            if (args.OldValue is Employee oldEmployee)
                oldEmployee.StartingNationalInsuranceTableSummaries.AssociationChanged -= Summaries_AssociationChanged;
            if (args.NewValue is Employee newEmployee)
                newEmployee.StartingNationalInsuranceTableSummaries.AssociationChanged += Summaries_AssociationChanged;
        }

        void Summaries_AssociationChanged(object sender, CollectionChangeEventArgs args)
        {
            // The flag mask ignores summaries whose state is Deleted or Detached, so only
            // summaries still tracked as live are deleted here.
            if (args.Action == CollectionChangeAction.Remove && args.Element is StartingNationalInsuranceTableSummary summary && (summary.EntityState & (EntityState.Deleted | EntityState.Detached)) == 0)
                Entities.DeleteObject(summary);
        }

        #endregion

        #region Construction

        public StartingCumulativesControl()
        {
            InitializeComponent();
        }

        #endregion
    }
}
