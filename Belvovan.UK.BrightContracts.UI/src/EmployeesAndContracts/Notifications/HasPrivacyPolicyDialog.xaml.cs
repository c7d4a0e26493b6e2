/*
 * Modal dialog for an employee who already has a privacy policy, offering to view it, revert it,
 * or cancel. The employee comes from DataContext. Either action button runs its routed command on
 * CommandHandler, or on the dialog itself when none is set, and then closes with DialogResult
 * true. Cancel closes with false.
 */
using System.Windows;
using Belvovan.UK.BrightContracts.Controls;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightContracts.UI.EmployeesAndContracts.Notifications
{
    /// <summary>
    /// Interaction logic for HasPrivacyPolicyDialog.xaml
    /// </summary>
    internal partial class HasPrivacyPolicyDialog : Controls.Window
    {
        #region Constructors

        public HasPrivacyPolicyDialog()
        {
            lock (Locks.LoadComponentLock)
            {
                InitializeComponent();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The opener sets this before showing the dialog, so the commands are routed to an element
        /// outside it.
        /// </summary>
        public IInputElement CommandHandler { get; set; }
        private Employee Employee { get { return (Employee)DataContext; } }

        #endregion

        #region Methods 

        private void ViewPrivacyPolicy_Click(object sender, RoutedEventArgs args)
        {
            Commands.EmployeeViewPrivacyPolicy.Execute(Employee, CommandHandler ?? this);
            DialogResult = true;
            Close();
        }

        private void RevertPrivacyPolicy_Click(object sender, RoutedEventArgs args)
        {
            Commands.EmployeeRevertPrivacyPolicy.Execute(Employee, CommandHandler ?? this);
            DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }


        #endregion
    }
}
