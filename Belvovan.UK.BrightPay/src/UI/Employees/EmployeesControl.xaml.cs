using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI.Employers.Calendar;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// The Employees screen: the list of employees, in the order the user chose, and the details
    /// of the one selected (or of a new one).
    /// </summary>
    public partial class EmployeesControl : Belvovan.UK.BrightPay.Controls.UserControl, INavigationPathHandler
    {
        private readonly CollectionViewSource _viewSource = new CollectionViewSource();

        public EmployeesControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            App.ApplyEmployeeOrderingMethod(_viewSource);
            RefreshList();
        }

        private void RefreshList()
        {
            _viewSource.Source = Entities.Employees.ToList();
            ListBox.ItemsSource = _viewSource.View;
            NoEmployeesControl.Visibility = ListBox.HasItems || EmployeeControl.DataContext != null ? Visibility.Collapsed : Visibility.Visible;
        }

        void INavigationPathHandler.Navigate(NavigationPath navigationPath)
        {
            // "Employees/EmployeeDetails/New" opens a new employee; "Employees/EmployeeDetails[Id=5]"
            // opens employee 5. Anything else leaves the screen as it is.
            if (!navigationPath.HasInstructions())
                return;

            NavigationInstruction instruction = navigationPath.Instructions.First();
            NavigationPath subPath = navigationPath.GetSubPath();
            Employee employee = null;
            if (subPath.HasInstructions() && subPath.Instructions.First().Name == "New")
                employee = new Employee(Entities);
            else if (instruction.HasParameter("Id") && long.TryParse(instruction["Id"], out long id))
                employee = Entities.Employees.FirstOrDefault(e => e.Id == id);
            if (employee == null)
                return;

            EmployeeControl.DataContext = employee;
            EmployeeControl.Visibility = Visibility.Visible;
            NoEmployeesControl.Visibility = Visibility.Collapsed;
            ListBox.SelectionChanged -= ListBox_SelectionChanged;
            ListBox.SelectedItem = employee;
            ListBox.SelectionChanged += ListBox_SelectionChanged;
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            if (!(ListBox.SelectedItem is Employee employee))
                return;

            // A navigation refused by unsaved changes puts the previous selection back.
            this.FindNavigator().Navigate(Dispatcher, $"Employees/EmployeeDetails[Id={employee.Id}]", args, ListBox_SelectionChanged);
        }

        private void New_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            this.FindNavigator().Navigate(Dispatcher, "Employees/EmployeeDetails/New");
        }

        private void P60sButton_Click(object sender, RoutedEventArgs args)
        {
            new P60sDialog { Owner = Window.GetWindow(this) }.ShowDialog();
        }

        private void EmailP60sButton_Click(object sender, RoutedEventArgs args)
        {
            new EmailP60sDialog { Owner = Window.GetWindow(this) }.ShowDialog();
        }

        private void ExportP60sButton_Click(object sender, RoutedEventArgs args)
        {
            new ExportP60sDialog { Owner = Window.GetWindow(this) }.ShowDialog();
        }

        private void CodingNoticesButton_Click(object sender, RoutedEventArgs args)
        {
            // The dialog listens to the file's events until it is disposed.
            var dialog = new EmployeeCodingNoticesDialog { Owner = Window.GetWindow(this) };
            dialog.ShowDialog();
            dialog.Dispose();
        }

        private void CjrsClaimButton_Click(object sender, RoutedEventArgs args)
        {
            var mainWindow = this.FindWindow<MainWindow>();
            new CjrsClaimReportWindow(mainWindow) { Owner = mainWindow }.ShowDialog();
        }

        /// <summary>
        /// The employer's calendar, in a window owned by the main window (whose file it shows).
        /// </summary>
        private void CalendarButton_Click(object sender, RoutedEventArgs args)
        {
            new Belvovan.UK.BrightPay.Controls.Window { Title = "Calendar", Width = 900, Height = 650, WindowStartupLocation = WindowStartupLocation.CenterOwner, Owner = Window.GetWindow(this), Content = new EmployerCalendarControl() }.ShowDialog();
        }

        private void EmployeeControl_Saved(object sender, StateTrackingEventArgs args)
        {
            // A newly saved employee joins the list.
            if (args.IsAdd)
            {
                RefreshList();
                ListBox.SelectionChanged -= ListBox_SelectionChanged;
                ListBox.SelectedItem = EmployeeControl.DataContext;
                ListBox.SelectionChanged += ListBox_SelectionChanged;
            }
        }
    }
}
