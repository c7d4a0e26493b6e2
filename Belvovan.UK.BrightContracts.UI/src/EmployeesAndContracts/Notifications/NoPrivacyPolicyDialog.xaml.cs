/*
 * Asks whether to mark the employee in DataContext as having the latest privacy policy. Yes closes
 * with DialogResult true and Cancel closes with false. The multiple option also closes with false
 * but sets IsMultipleRequest first, so the caller must read that flag to tell it apart from
 * Cancel. The hyperlink reveals extra information through IsAdditionalInfoVisible.
 */
using System.Linq;
using System.Windows;
using Belvovan.UK.BrightContracts.Controls;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightContracts.UI.EmployeesAndContracts.Notifications
{
    /// <summary>
    /// Interaction logic for NoPrivacyPolicyDialog.xaml
    /// </summary>
    internal partial class NoPrivacyPolicyDialog : Controls.Window, INoOrOutofDatePrivacyPolicyDialog
    {
        #region Constructors

        public NoPrivacyPolicyDialog()
        {
            lock (Locks.LoadComponentLock)
            {
                InitializeComponent();
            }
        }

        #endregion

        #region Properties 

        public static readonly DependencyProperty IsMultipleEnabledProperty =
            DependencyProperty.Register("IsMultipleEnabled", typeof(bool), typeof(NoPrivacyPolicyDialog));
        public bool IsMultipleEnabled
        {
            get { return (bool)GetValue(IsMultipleEnabledProperty); }
            set { SetValue(IsMultipleEnabledProperty, value); }
        }

        /// <summary>
        /// The caller reads this after the dialog closes; only Multiple_Click sets it, and nothing
        /// resets it.
        /// </summary>
        public bool IsMultipleRequest { get; set; }

        public static readonly DependencyProperty IsAdditionalInfoVisibleProperty =
            DependencyProperty.Register("IsAdditionalInfoVisible", typeof(bool), typeof(NoPrivacyPolicyDialog));
        public bool IsAdditionalInfoVisible
        {
            get { return (bool)GetValue(IsAdditionalInfoVisibleProperty); }
            set { SetValue(IsAdditionalInfoVisibleProperty, value); }
        }

        #endregion

        #region Methods 

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= Window_Loaded;
            // The multiple option is enabled only when at least one other employee, compared by
            // Id, has no privacy policy date or an out-of-date one. For example, if the current
            // employee is the only one lacking a policy, this is false.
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
            DialogResult = false;
            Close();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs args)
        {
            IsAdditionalInfoVisible = true;
        }

        #endregion
    }
}
