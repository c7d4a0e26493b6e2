using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Xps.Packaging;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.UK.BrightContracts.UI.EmployeesAndContracts.Notifications;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightContracts.UI.EmployeesAndContracts
{
    /// <summary>
    /// The employees and contracts screen: the employees in the order the user chose, and the
    /// selected one's details, privacy policy notices, notes and contracts; it adds and deletes
    /// employees and handles the privacy policy commands the notices send. Path: Employee[Id=n]
    /// selects an employee.
    /// </summary>
    internal partial class MainControl : INavigationPathHandler
    {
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
                this.FindNavigator()?.Navigate(Dispatcher, string.Format("Employees/Employee/Employee[Id={0}]", employee.Id));
        }

        public void Navigate(NavigationPath path)
        {
            var instruction = path.Instructions.FirstOrDefault(e => e.HasParameter("Id"));
            if (instruction == null) return;

            var id = long.Parse(instruction["Id"]);
            var employee = ((ObservableCollection<Employee>) EmployeesViewSource.Source).FirstOrDefault(e => e.Id == id);
            if (employee != null && EmployeesListBox.SelectedItem != employee)
                EmployeesListBox.SelectedItem = employee;
        }

        /// <summary>
        /// Adds an employee named "New Employee" (flagged, having no contract yet) and selects them.
        /// </summary>
        private void NewEmployee_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var employee = new Employee { Name = "New", Surname = "Employee", GenderId = GenderId.PreferNot };
            Entities.Employees.AddObject(employee);
            employee.UpdateIsFlagged();
            Entities.SaveChanges();

            this.FindNavigator()?.Navigate(Dispatcher, string.Format("Employees/Employee/Employee[Id={0}]", employee.Id));
        }

        private void DeleteEmployee_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var employee = args.Parameter as Employee;
            if (employee == null) return;

            var dialog = new YesNoDialog { Title = "Bright Contracts", Message = string.Format("Are you sure you want to delete {0} {1}?", employee.Name, employee.Surname), AdditionalInformation = "Their contracts and notes will be deleted too.", Owner = Window.GetWindow(this) };
            if (dialog.ShowDialog() != true) return;

            employee.Delete(Entities);
            Entities.SaveChanges();
        }

        /// <summary>
        /// Asks whether the employee (or, from there, any employee without the latest privacy
        /// policy) has been given the latest privacy policy, and records it.
        /// </summary>
        private void EmployeeMarkLatestPrivacyPolicy_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var employee = (Employee) args.Parameter;
            INoOrOutofDatePrivacyPolicyDialog dialog = employee.DateOfPrivacyPolicy.HasValue
                ? (INoOrOutofDatePrivacyPolicyDialog) new OutOfDatePrivacyPolicyDialog { DataContext = employee, OwnerControl = this }
                : new NoPrivacyPolicyDialog { DataContext = employee, OwnerControl = this };

            if (dialog.ShowDialog() == true)
            {
                employee.MarkAsHavingLatestPrivacyPolicy();
                Entities.SaveChanges();
            }
            else if (dialog.IsMultipleRequest)
            {
                new MultiNoPrivacyPolicyDialog { OwnerControl = this }.ShowDialog();
            }
        }

        private void EmployeeViewPrivacyPolicy_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var filePath = Entities.PrivacyPolicy.CreateTemporaryXpsDocument();
            var xpsDocument = new XpsDocument(filePath, FileAccess.Read);
            var window = new FixedDocumentViewerWindow
                {
                    Title = "Privacy Policy",
                    Document = xpsDocument.GetFixedDocumentSequence(),
                    IsPrintDisabled = ((App) Application.Current).IsTrialVersion(Entities),
                    IsExportDisabled = ((App) Application.Current).IsTrialVersion(Entities),
                    IsPrintLandscape = Entities.PrivacyPolicy.IsLandscape
                };
            window.Closed += (s, a) => xpsDocument.Close();
            this.FindWindow<MainWindow>().RegisterChildWindow(window);
            window.Show();
        }

        private void EmployeeRevertPrivacyPolicy_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var employee = (Employee) args.Parameter;
            employee.DateOfPrivacyPolicy = null;
            employee.IsPrivacyPolicyOutOfDate = false;
            Entities.SaveChanges();
        }
    }
}
