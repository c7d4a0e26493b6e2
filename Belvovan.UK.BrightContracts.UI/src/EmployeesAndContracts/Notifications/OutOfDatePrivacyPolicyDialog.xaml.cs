/*
 * Dialog for an employee whose privacy policy is out of date, following the same flow as
 * NoPrivacyPolicyDialog. Yes closes with true. The multiple option sets IsMultipleRequest and
 * closes with false, and it is enabled only if another employee also has no policy date or an
 * out-of-date one.
 */
using System.Linq;
using System.Windows;
using Belvovan.UK.BrightContracts.Controls;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightContracts.UI.EmployeesAndContracts.Notifications
{
    /// <summary>
    /// Interaction logic for OutOfDatePrivacyPolicyDialog.xaml
    /// </summary>
    internal partial class OutOfDatePrivacyPolicyDialog : Controls.Window, INoOrOutofDatePrivacyPolicyDialog
    {
        #region Constructors

        public OutOfDatePrivacyPolicyDialog()
        {
            lock (Locks.LoadComponentLock)
            {
                InitializeComponent();
            }
        }

        #endregion

        #region Properties 

        public static readonly DependencyProperty IsMultipleEnabledProperty =
            DependencyProperty.Register("IsMultipleEnabled", typeof(bool), typeof(OutOfDatePrivacyPolicyDialog));
        public bool IsMultipleEnabled
        {
            get { return (bool)GetValue(IsMultipleEnabledProperty); }
            set { SetValue(IsMultipleEnabledProperty, value); }
        }

        public bool IsMultipleRequest { get; set; }

        #endregion

        #region Methods 

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= Window_Loaded;
            IsMultipleEnabled = Entities.Employees.Any(e => e.Id != ((Employee)DataContext).Id && (!e.DateOfPrivacyPolicy.HasValue || e.IsPrivacyPolicyOutOfDate));
        }

        private void Yes_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }

        private void Multiple_Click(object sender, RoutedEventArgs args)
        {
            IsMultipleRequest = true;
            DialogResult = false;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs args)
        {
            // Unlike the other buttons, Cancel sets DialogResult to null, so the caller can tell
            // cancelling from the multiple request without reading IsMultipleRequest.
            DialogResult = null;
            Close();
        }

        #endregion
    }
}
