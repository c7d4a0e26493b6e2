/*
 * Dialog for marking several employees at once as having the latest privacy policy. On load it
 * shows the handbook's last-updated date and lists every employee with no privacy policy date or
 * an out-of-date one, sorted by the application's employee ordering. OK marks and saves each
 * selected employee, then closes with true. Cancel closes with false, and the select-all and
 * select-none buttons only change the list selection.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Windows;
using Belvovan.UK.BrightContracts.Controls;

namespace Belvovan.UK.BrightContracts.UI.EmployeesAndContracts.Notifications
{
    /// <summary>
    /// Interaction logic for MultiNoPrivacyPolicyDialog.xaml
    /// </summary>
    internal partial class MultiNoPrivacyPolicyDialog : Controls.Window
    {
        #region Constructors

        public MultiNoPrivacyPolicyDialog()
        {
            lock (Locks.LoadComponentLock)
            {
                InitializeComponent();
            }
        }

        #endregion

        #region Properties 

        public static readonly DependencyProperty DateOfHandbookProperty =
            DependencyProperty.Register("DateOfHandbook", typeof(DateTime), typeof(MultiNoPrivacyPolicyDialog));
        public DateTime DateOfHandbook
        {
            get { return (DateTime)GetValue(DateOfHandbookProperty); }
            set { SetValue(DateOfHandbookProperty, value); }
        }

        #endregion

        #region Methods 

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing makes the query and list setup run only for the first Loaded event.
            Loaded -= Window_Loaded;
            DateOfHandbook = Entities.Handbook.DateLastUpdated;
            // ToList snapshots the matching employees, so marking them later does not remove them
            // from the list.
            var employeeViewSource = new CollectionViewSource { Source = Entities.Employees.Where(e => !e.DateOfPrivacyPolicy.HasValue || e.IsPrivacyPolicyOutOfDate).ToList() };
            App.ApplyEmployeeOrderingMethod(employeeViewSource, null);
            _listBox.ItemsSource = employeeViewSource.View;
        }



        #endregion

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            Dispatcher.Invoke(new Action(() => IsWaiting = true));
            foreach (Employee employee in _listBox.SelectedItems.Cast<Employee>())
            {
                employee.MarkAsHavingLatestPrivacyPolicy();
                // Saving inside the loop means employees marked before a failing save stay saved.
                Entities.SaveChanges();
            }
            Dispatcher.Invoke(new Action(() => IsWaiting = false));
            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }

        private void SelectAllButton_Click(object sender, RoutedEventArgs args)
        {
            _listBox.SelectAll();
        }

        private void SelectNoneButton_Click(object sender, RoutedEventArgs args)
        {
            _listBox.UnselectAll();
        }
    }
}
