using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Belvovan.IE.BrightPay.Data;
using Belvovan.Utilities;
using Window = Belvovan.IE.BrightPay.Controls.Window;

namespace Belvovan.IE.BrightPay.UI.Analysis
{
    /// <summary>
    /// Interaction logic for SelectEmployeesDialog.xaml
    /// </summary>
    public partial class SelectEmployeesDialog : Window
    {
        public CollectionViewSource EmployeesViewSource { get; private set; }

        public SelectEmployeesDialog(IEnumerable<Selectable<Employee>> employees)
        {
            // Copying into a List fixes the set of rows for the dialog's lifetime, and every
            // handler below casts Source back to that List, so Source must never be replaced with
            // another type.
            EmployeesViewSource = new CollectionViewSource { Source = employees.ToList() };
            // The view source is created before InitializeComponent because the ListBox binds to
            // EmployeesViewSource.View while the XAML loads.
            InitializeComponent();
        }

        private void SelectAllButton_Click(object sender, RoutedEventArgs args)
        {
            // The check boxes only follow these changes if Selectable raises property change
            // notification for IsSelected.
            foreach (Selectable<Employee> item in (List<Selectable<Employee>>)EmployeesViewSource.Source)
            {
                item.IsSelected = true;
            }
        }

        private void SelectNoneButton_Click(object sender, RoutedEventArgs args)
        {
            foreach (Selectable<Employee> item in (List<Selectable<Employee>>)EmployeesViewSource.Source)
            {
                item.IsSelected = false;
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }

        public IEnumerable<Employee> GetSelectedEmployees()
        {
            // The query is lazy, so it reflects IsSelected at enumeration time; the caller should
            // enumerate after the dialog closes with DialogResult true.
            return ((List<Selectable<Employee>>)EmployeesViewSource.Source)
                .Where(e => e.IsSelected)
                .Select(e => e.Item);
        }
    }
}
