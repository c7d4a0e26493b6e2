using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Belvovan.IE.BrightContracts.Data;
using Belvovan.Windows;
using Belvovan.Windows.Navigation;

namespace Belvovan.IE.BrightContracts.UI.EmployeesAndContracts
{
    /// <summary>
    /// The employees and contracts screen: the employees in the order the user chose, and the
    /// selected one's details and contracts. Path: Employee[Id=n] selects an employee.
    /// </summary>
    internal partial class MainControl : INavigationPathHandler
    {
        public static readonly Converters.EmployeeToStringConverter EmployeeToString = new Converters.EmployeeToStringConverter();

        private CollectionViewSource EmployeesViewSource { get; } = new CollectionViewSource { Source = new ObservableCollection<Employee>() };

        public MainControl()
        {
            App.ApplyEmployeeOrderingMethod(EmployeesViewSource);
            InitializeComponent();
            EmployeesListBox.ItemsSource = EmployeesViewSource.View;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            var employees = (ObservableCollection<Employee>) EmployeesViewSource.Source;
            foreach (var employee in Entities.Employees.ToList())
                employees.Add(employee);

            Entities.AddedEmployee += (s, a) => employees.Add(a.Item);
            // A deleted employee leaves the context once the deletion is saved.
            Entities.ObjectStateManager.ObjectStateManagerChanged += (s, a) =>
                {
                    if (a.Action == System.ComponentModel.CollectionChangeAction.Remove && a.Element is Employee employee)
                        employees.Remove(employee);
                };
        }

        private void EmployeesListBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            var employee = EmployeesListBox.SelectedItem as Employee;
            if (employee != null)
                Window.GetWindow(this).FindNavigator()?.Navigate(Dispatcher, string.Format("Employees/Employee/Employee[Id={0}]", employee.Id));
        }

        public void RefreshListOrder()
        {
            App.ApplyEmployeeOrderingMethod(EmployeesViewSource);
            EmployeesViewSource.View.Refresh();
        }

        public void Navigate(NavigationPath path)
        {
            var instruction = path.Instructions.FirstOrDefault(e => e.HasParameter("Id"));
            if (instruction == null) return;

            var id = int.Parse(instruction["Id"]);
            var employee = ((ObservableCollection<Employee>) EmployeesViewSource.Source).FirstOrDefault(e => e.Id == id);
            if (employee != null && EmployeesListBox.SelectedItem != employee)
                EmployeesListBox.SelectedItem = employee;
        }
    }
}
