using System.Windows;
using Belvovan.IE.BrightPay.Data;
using Window = Belvovan.IE.BrightPay.Controls.Window;

namespace Belvovan.IE.BrightPay.UI.Analysis
{
    /// <summary>
    /// Chooses the totals, averages, minimums and maximums a payslip report shows, for each
    /// period and for all periods. The report is edited in place; Cancel puts back the choices it
    /// had.
    /// </summary>
    public partial class SelectAggregatesDialog : Window
    {
        private readonly PayslipReport _report;
        private readonly bool[] _originalValues;

        public SelectAggregatesDialog(PayslipReport report)
        {
            _report = report;
            _originalValues = new[] { report.ShowSumResultsForEachPeriod, report.ShowAverageResultsForEachPeriod, report.ShowMinimumResultsForEachPeriod, report.ShowMaximumResultsForEachPeriod, report.ShowSumResultsForAllPeriods, report.ShowAverageResultsForAllPeriods, report.ShowMinimumResultsForAllPeriods, report.ShowMaximumResultsForAllPeriods };
            DataContext = report;

            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            _report.ShowSumResultsForEachPeriod = _originalValues[0];
            _report.ShowAverageResultsForEachPeriod = _originalValues[1];
            _report.ShowMinimumResultsForEachPeriod = _originalValues[2];
            _report.ShowMaximumResultsForEachPeriod = _originalValues[3];
            _report.ShowSumResultsForAllPeriods = _originalValues[4];
            _report.ShowAverageResultsForAllPeriods = _originalValues[5];
            _report.ShowMinimumResultsForAllPeriods = _originalValues[6];
            _report.ShowMaximumResultsForAllPeriods = _originalValues[7];

            DialogResult = false;
            Close();
        }
    }
}
