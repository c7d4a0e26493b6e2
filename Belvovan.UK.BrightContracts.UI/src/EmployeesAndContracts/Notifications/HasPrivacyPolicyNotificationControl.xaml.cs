/*
 * Notification control for an employee who has a privacy policy; its button opens
 * HasPrivacyPolicyDialog modally for the employee in DataContext.
 */
using System.Windows;
using Belvovan.UK.BrightContracts.Controls;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightContracts.UI.EmployeesAndContracts.Notifications
{
    /// <summary>
    /// Interaction logic for HasPrivacyPolicyNotificationControl.xaml
    /// </summary>
    internal partial class HasPrivacyPolicyNotificationControl : Controls.UserControl
    {
        #region Constructors

        public HasPrivacyPolicyNotificationControl()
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
            // The nearest MainControl ancestor becomes the command target, so the view and revert
            // commands are executed there rather than on the dialog; the dialog result is not
            // used.
            new HasPrivacyPolicyDialog { DataContext = Employee, OwnerControl = this, CommandHandler = this.FindAncestor<MainControl>() }
                .ShowDialog();
        }

        #endregion
    }
}
