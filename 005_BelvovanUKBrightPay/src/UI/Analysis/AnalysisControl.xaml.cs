using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Analysis
{
    /// <summary>
    /// The Reports screen: the employer's reports; each one opened shows on its own tab.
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

            ReportsListBox.ItemsSource = Entities.Reports.ToList().OrderBy(e => e.Name).ToList();
        }

        private void ReportsListBox_MouseDoubleClick(object sender, MouseButtonEventArgs args)
        {
            if (!(ReportsListBox.SelectedItem is Report report))
                return;

            // A report already open is brought to the front rather than opened twice.
            TabItem tabItem = TabControl.Items.OfType<TabItem>().FirstOrDefault(e => ((FrameworkElement) e.Content).DataContext == report);
            if (tabItem == null)
            {
                tabItem = new TabItem { Header = report.Name, Content = new ReportControl { DataContext = report } };
                TabControl.Items.Add(tabItem);
            }

            tabItem.IsSelected = true;
        }
    }
}
