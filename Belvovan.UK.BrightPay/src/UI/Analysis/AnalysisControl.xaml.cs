using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI.Analysis3;

namespace Belvovan.UK.BrightPay.UI.Analysis
{
    /// <summary>
    /// The Reports screen: the employer's reports and saved payslip reports; each one opened shows
    /// on its own tab. A new payslip report is defined in PayslipReportDefinitionDialog, built on
    /// its tab and saved under the name typed.
    /// </summary>
    public partial class AnalysisControl : Belvovan.UK.BrightPay.Controls.UserControl
    {
        public AnalysisControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            UpdateReports();
        }

        /// <summary>Lists the reports and the saved payslip reports.</summary>
        private void UpdateReports()
        {
            ReportsListBox.ItemsSource = Entities.Reports.ToList().Cast<object>().Concat(Entities.PayslipReports.Where(e => e.IsSaved).ToList()).OrderBy(e => e is Report report ? report.Name : ((PayslipReport) e).Name).ToList();
        }

        private void ReportsListBox_MouseDoubleClick(object sender, MouseButtonEventArgs args)
        {
            if (ReportsListBox.SelectedItem != null)
                Open(ReportsListBox.SelectedItem);
        }

        /// <summary>Shows the report on its tab; a report already open is brought to the front rather than opened twice.</summary>
        private void Open(object report)
        {
            TabItem tabItem = TabControl.Items.OfType<TabItem>().FirstOrDefault(e => ((FrameworkElement) e.Content).DataContext == report);
            if (tabItem == null)
            {
                PayslipReport payslipReport = report as PayslipReport;
                tabItem = new TabItem
                {
                    Header = payslipReport?.Name ?? ((Report) report).Name,
                    Content = payslipReport != null ? new PayslipReportControl { DataContext = payslipReport } : new ReportControl { DataContext = report }
                };
                TabControl.Items.Add(tabItem);
                if (tabItem.Content is PayslipReportControl control)
                {
                    // Built once it is shown (a tab's content loads again each time it is selected).
                    RoutedEventHandler build = null;
                    build = (s, a) => { control.Loaded -= build; control.BuildReport(); };
                    control.Loaded += build;
                }
            }

            tabItem.IsSelected = true;
        }

        /// <summary>The payslip report of the tab shown, if it shows one.</summary>
        private PayslipReportControl SelectedPayslipReportControl => (TabControl.SelectedItem as TabItem)?.Content as PayslipReportControl;

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            if (args.OriginalSource == TabControl)
                ReportNameTextBox.Text = SelectedPayslipReportControl?.Report.Name;
        }

        /// <summary>Shows the definition dialog of the report; on OK its choices are kept.</summary>
        private bool Define(PayslipReport report, bool isNewReport)
        {
            PayslipReport.AddColumns(Entities);
            PayslipReportDefinitionDialog dialog = new PayslipReportDefinitionDialog { DataContext = report, IsNewReport = isNewReport, Owner = System.Windows.Window.GetWindow(this) };
            if (dialog.ShowDialog() != true)
                return false;

            report.SetDefinition(dialog.EmployeesListBox.SelectedItems.Cast<Employee>(), dialog.ColumnsListBox.SelectedItems.Cast<PayslipReportColumn>(), dialog.OrderInstructions);
            return true;
        }

        private void NewReportButton_Click(object sender, RoutedEventArgs args)
        {
            PayslipReport report = new PayslipReport { Name = "New Report" };
            Entities.PayslipReports.AddObject(report);
            if (!Define(report, true))
            {
                Entities.DeleteObject(report);
                return;
            }

            Open(report);
        }

        private void EditReportButton_Click(object sender, RoutedEventArgs args)
        {
            PayslipReportControl control = SelectedPayslipReportControl;
            if (control == null)
                return;

            if (Define(control.Report, false))
                control.BuildReport();
            else if (control.Report.EntityState != System.Data.Entity.EntityState.Added)
                Entities.Refresh(RefreshMode.StoreWins, control.Report);
        }

        /// <summary>Saves the payslip report shown under the name typed, to be listed and opened again.</summary>
        private void SaveReportButton_Click(object sender, RoutedEventArgs args)
        {
            PayslipReportControl control = SelectedPayslipReportControl;
            if (control == null || string.IsNullOrWhiteSpace(ReportNameTextBox.Text))
                return;

            control.Report.Name = ReportNameTextBox.Text.Trim();
            control.Report.IsSaved = true;
            Entities.SaveChanges();
            ((TabItem) TabControl.SelectedItem).Header = control.Report.Name;
            UpdateReports();
        }

        private void ManageReportsButton_Click(object sender, RoutedEventArgs args)
        {
            new ManageReportsDialog { Owner = System.Windows.Window.GetWindow(this) }.ShowDialog();

            // A deleted report's tab goes with it.
            foreach (TabItem tabItem in TabControl.Items.OfType<TabItem>().Where(e => e.Content is PayslipReportControl control && control.Report.EntityState == System.Data.Entity.EntityState.Detached).ToList())
                TabControl.Items.Remove(tabItem);
            UpdateReports();
        }

        private void PrintingPreferencesButton_Click(object sender, RoutedEventArgs args)
        {
            new PrintingPreferencesDialog { Owner = System.Windows.Window.GetWindow(this) }.ShowDialog();
        }
    }
}
