/*
 * Notification control for an employee with no privacy policy; its button runs the
 * mark-latest-privacy-policy command for the employee in DataContext.
 */
using System.Windows;
using Belvovan.UK.BrightContracts.Controls;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightContracts.UI.EmployeesAndContracts.Notifications
{
    /// <summary>
    /// Interaction logic for NoPrivacyPolicyNotificationControl.xaml
    /// </summary>
    internal partial class NoPrivacyPolicyNotificationControl : Controls.UserControl
    {
        #region Constructors

        public NoPrivacyPolicyNotificationControl()
        {
            lock (Locks.LoadComponentLock)
            {
                InitializeComponent();
            }
        }

        #endregion

        #region Properties

        private Employee Employee { get { return (Employee)DataContext; } }

        #endregion

        #region Event Handlers

        private void Button_Click(object sender, RoutedEventArgs args)
        {
            // The nearest MainControl ancestor is the command target, so that control handles the
            // command; no dialog is opened here.
            Commands.EmployeeMarkLatestPrivacyPolicy.Execute(Employee, this.FindAncestor<MainControl>());
        }

        #endregion
    }
}
