using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.UI.Analysis;
using Belvovan.IE.BrightPay.UI.AutoEnrolment;
using Belvovan.IE.BrightPay.UI.Payroll.Payslips;
using Belvovan.IE.BrightPay.UI.Revenue;
using Belvovan.Windows;
using Belvovan.Windows.Controls;

namespace Belvovan.IE.BrightPay.UI
{
    /// <summary>
    /// The screens of an open employer file, one shown at a time: the employees, the payroll of the
    /// open period (its RPN, AEPN and submission popups, the selected payslip's RPN and PSR status,
    /// settings and items, finalising), the revenue returns (P30s, the returns reconciliation) and
    /// the payslip reports.
    /// </summary>
    public partial class MainControl : Belvovan.IE.BrightPay.Controls.UserControl
    {
        public MainControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;
            Refresh();
        }

        /// <summary>
        /// Lists the employees, the payslips of the first period that has open ones, and the
        /// reconciliation of the P30s.
        /// </summary>
        private void Refresh()
        {
            EmployeesListBox.ItemsSource = Entities.Employees.ToList().OrderBy(e => e.Surname).ThenBy(e => e.Name).ToList();

            var period = Entities.Payslips.Where(e => e.IsOpen).Select(e => e.Period).OrderBy(e => e.EndDate).FirstOrDefault();
            RpnPopupControl.DataContext = PayrollSubmissionsPopupControl.DataContext = period;
            PeriodTextBlock.Text = period == null ? "No open payslips" : string.Format("{0} {1}, ending {2:d MMMM yyyy}", period.Type.Name, period.Number, period.EndDate);
            PayslipsListView.ItemsSource = period?.Payslips.Where(e => e.IsOpen).OrderBy(e => e.Employee.Surname).ToList();
            ReturnLookupControl.Refresh();
        }

        private void SectionButton_Click(object sender, RoutedEventArgs args)
        {
            foreach (var section in new UIElement[] { EmployeesSection, PayrollSection, RevenueSection, AnalysisSection })
                section.Visibility = section == ((FrameworkElement)sender).Tag ? Visibility.Visible : Visibility.Collapsed;
        }

        private Period OpenPeriod => (Period)RpnPopupControl.DataContext;

        private void RetrieveAepnsButton_Click(object sender, RoutedEventArgs args)
        {
            if (OpenPeriod != null)
                new RetrieveAepnsDialog(OpenPeriod) { Owner = Window.GetWindow(this) }.ShowDialog();
        }

        private void UpdateFromAepnsButton_Click(object sender, RoutedEventArgs args)
        {
            if (OpenPeriod != null)
                new UpdateFromAepnsDialog(OpenPeriod) { Owner = Window.GetWindow(this) }.ShowDialog();
        }

        /// <summary>
        /// Finalises the open payslips of the period, paid on its pay date, and shows the next.
        /// </summary>
        private void FinaliseButton_Click(object sender, RoutedEventArgs args)
        {
            var payslips = (List<Payslip>)PayslipsListView.ItemsSource;
            if (payslips == null || !payslips.Any())
                return;

            var period = payslips[0].Period;
            var dialog = new YesNoDialog { Title = App.Title, Message = string.Format("Finalise the payslips of {0} {1}?", period.Type.Name.ToLower(), period.Number), AdditionalInformation = string.Format("They will be paid on {0:d MMMM yyyy}; the next period's payslips are then opened.", period.GetEstimatedPayDate()), Owner = Window.GetWindow(this) };
            if (dialog.ShowDialog() != true)
                return;

            period.ClosePayslips(payslips, period.GetEstimatedPayDate(), ClosePayslipsAction.Normal);
            Refresh();
        }

        /// <summary>
        /// Lists the selected payslip's lump sums, directors' fees and illness benefit payments and
        /// adjustments, each shown by its own control.
        /// </summary>
        private void PayslipsListView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs args)
        {
            var payslip = PayslipsListView.SelectedItem as Payslip;
            PayslipItemsControl.ItemsSource = payslip == null ? null : Entities.LumpSumAdditions.Where(e => e.PayslipId == payslip.Id).ToList().Cast<object>()
                .Concat(Entities.DirectorsFeesAdditions.Where(e => e.PayslipId == payslip.Id).ToList())
                .Concat(Entities.IllnessBenefitPayments.Where(e => e.PayslipId == payslip.Id).ToList())
                .Concat(Entities.IllnessBenefitPaymentAdjustments.Where(e => e.PayslipId == payslip.Id).ToList()).ToList();
        }

        /// <summary>
        /// Adds the adjustment of an earlier illness benefit payment that the dialog makes to the
        /// selected payslip.
        /// </summary>
        private void AddIllnessBenefitAdjustmentButton_Click(object sender, RoutedEventArgs args)
        {
            if (!(PayslipsListView.SelectedItem is Payslip payslip))
                return;

            var dialog = new IllnessBenefitPaymentAdjustmentDialog(payslip) { Owner = Window.GetWindow(this) };
            if (dialog.ShowDialog() != true)
                return;

            dialog.IllnessBenefitPaymentAdjustment.Payslip = payslip;
            payslip.Calculate();
            Entities.SaveChanges();
            PayslipsListView_SelectionChanged(sender, null);
        }

        /// <summary>
        /// Recalculates the selected payslip recording its steps (simulated, so nothing is raised)
        /// and shows them.
        /// </summary>
        private void StepByStepCalculationButton_Click(object sender, RoutedEventArgs args)
        {
            if (!(PayslipsListView.SelectedItem is Payslip payslip))
                return;

            payslip.StepByStepInstructionSets = new List<Belvovan.IE.Workings.StepByStepInstructionSet>();
            payslip.IsRecordingStepByStepInstructions = true;
            payslip.Calculate(false, true);
            payslip.IsRecordingStepByStepInstructions = false;

            var document = new StepByStepCalculationDocument();
            document.AddTitle(payslip.Employee.FullName, string.Format("{0} {1}", payslip.Period.Type.Name, payslip.Period.Number));
            document.AddInstructionSets(payslip.StepByStepInstructionSets);
            var window = new FlowDocumentViewerWindow(Properties.Settings.Default) { Title = "Step By Step Calculation", PageSetupHeader = "Step By Step Calculation", FlowDocument = document, ExportPath = App.GetExportPath(Entities.FilePath, "Reports") };
            this.FindWindow<MainWindow>().RegisterChildWindow(window);
            window.Show();
        }

        private void P30Button_Click(object sender, RoutedEventArgs args)
        {
            var p30s = Entities.P30s.ToList().OrderBy(e => e.PeriodStartDate).ToList();
            if (!p30s.Any())
            {
                new MessageDialog { Title = App.Title, Message = "There are no P30 returns yet.", AdditionalInformation = "The P30s are made when the first payslips are finalised.", Owner = Window.GetWindow(this) }.ShowDialog();
                return;
            }

            var window = new FlowDocumentViewerWindow(Properties.Settings.Default) { Title = "P30", PageSetupHeader = "P30", FlowDocument = new P30Document(Entities.Employer, p30s), ExportPath = App.GetExportPath(Entities.FilePath, "P30s") };
            this.FindWindow<MainWindow>().RegisterChildWindow(window);
            window.Show();
        }

        /// <summary>
        /// Defines a new payslip report (the employees' surnames first) and shows it.
        /// </summary>
        private void NewReportButton_Click(object sender, RoutedEventArgs args)
        {
            if (!Entities.Payslips.Any(e => !e.IsOpen))
            {
                new MessageDialog { Title = App.Title, Message = "There are no finalised payslips to report on.", Owner = Window.GetWindow(this) }.ShowDialog();
                return;
            }

            var report = new PayslipReport(Entities, "Payslip Report", new Dictionary<EmployeeOrderingMethod, bool> { [EmployeeOrderingMethod.Surname] = true });
            if (new PayslipReportDefinitionDialog(Entities, report, true) { Owner = Window.GetWindow(this) }.ShowDialog() == true)
                ReportHost.Content = new PayslipReportControl { DataContext = report };
        }
    }
}
