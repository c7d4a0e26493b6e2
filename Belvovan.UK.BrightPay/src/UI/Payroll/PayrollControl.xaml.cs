using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Controls.Payments;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI.Payroll.Journals;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
    /// <summary>
    /// The Payroll screen: the periods of a pay frequency as a timeline (or its schedule set-up
    /// while it has none), the actions on the period shown, its payslips, and the payslip selected.
    /// </summary>
    public partial class PayrollControl : Belvovan.UK.BrightPay.Controls.UserControl, INavigationPathHandler
    {
        public PayrollControl()
        {
            InitializeComponent();
        }

        /// <summary>The period shown.</summary>
        public Period Period { get; private set; }

        private PeriodType PeriodType => PeriodTypeComboBox.SelectedItem as PeriodType;

        private System.Windows.Window Owner => System.Windows.Window.GetWindow(this);

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            PeriodTypeComboBox.ItemsSource = Entities.PeriodTypes.ToList().OrderBy(e => e.Id).ToList();
            // A period navigated to before the section loaded stays shown.
            if (Period != null)
            {
                ShowPeriod(Period);
                return;
            }

            PeriodTypeComboBox.SelectedItem = ((List<PeriodType>)PeriodTypeComboBox.ItemsSource).FirstOrDefault(e => e.Periods.Any()) ?? ((List<PeriodType>)PeriodTypeComboBox.ItemsSource).FirstOrDefault();
        }

        void INavigationPathHandler.Navigate(NavigationPath navigationPath)
        {
            // "Payroll/Monthly[Number=3]" shows month 3; "Payroll" alone leaves the period as it is.
            if (!navigationPath.HasInstructions())
                return;

            NavigationInstruction instruction = navigationPath.Instructions.First();
            if (!instruction.HasParameter("Number") || !int.TryParse(instruction["Number"], out int number))
                return;

            Period period = Entities.Periods.FirstOrDefault(e => e.Type.Name == instruction.Name && e.Number == number);
            if (period == null)
                return;

            ShowPeriod(period);
        }

        private void ShowPeriod(Period period)
        {
            // The period being worked on opens the payslips of starters added since it was opened.
            if (period != null && period.Payslips.Any(e => e.IsOpen) && period.OpenFirstPayslips() > 0)
                Entities.SaveChanges();

            Period = period;
            PeriodTypeComboBox.SelectionChanged -= PeriodTypeComboBox_SelectionChanged;
            PeriodTypeComboBox.SelectedItem = period?.Type;
            PeriodTypeComboBox.SelectionChanged += PeriodTypeComboBox_SelectionChanged;
            PeriodsItemsControl.ItemsSource = period?.Type.Periods.OrderBy(e => e.Number).ToList();
            PeriodUserRequestNotificationControl.DataContext = period;
            PeriodActionsPanel.IsEnabled = period != null;
            SetUpPanel.Visibility = Visibility.Collapsed;
            PayslipsPanel.Visibility = Visibility.Visible;
            PayslipsListBox.ItemsSource = period?.Payslips.OrderBy(e => e.Employee.Surname).ThenBy(e => e.Employee.Name).ToList();
            PayslipControl.DataContext = null;
        }

        /// <summary>
        /// A pay frequency with periods shows its latest open one (else its last); one with none
        /// shows its schedule set-up.
        /// </summary>
        private void PeriodTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            if (PeriodType == null)
                return;

            List<Period> periods = PeriodType.Periods.OrderBy(e => e.Number).ToList();
            if (periods.Count == 0)
            {
                ShowSetUp(PeriodType);
                return;
            }

            Period period = periods.FirstOrDefault(e => e.Payslips.Any(p => p.IsOpen)) ?? periods.Last();
            this.FindNavigator().Navigate(Dispatcher, string.Format("Payroll/{0}[Number={1}]", period.Type.Name, period.Number));
        }

        private void ShowSetUp(PeriodType periodType)
        {
            Period = null;
            PeriodsItemsControl.ItemsSource = null;
            PeriodUserRequestNotificationControl.DataContext = null;
            PeriodActionsPanel.IsEnabled = false;
            PayslipsPanel.Visibility = Visibility.Collapsed;
            SetUpContent.Content = new SetUpScheduleControl { DataContext = periodType };
            SetUpPanel.Visibility = Visibility.Visible;
        }

        private void RedefineScheduleButton_Click(object sender, RoutedEventArgs args)
        {
            if (PeriodType == null || !PeriodType.Periods.Any())
                return;

            if (new RedefinePeriodsDialog { PeriodType = PeriodType, Owner = Owner }.ShowDialog() == true)
                ShowSetUp(PeriodType);
        }

        private void PreviewButton_Click(object sender, RoutedEventArgs args)
        {
            new SetUpPreviewDialog(new Dictionary<long, List<PeriodPreview>> { { PeriodType.Id, PeriodType.GetPeriodPreviews() } }) { Owner = Owner }.ShowDialog();
        }

        /// <summary>
        /// Pay dates outside the tax year are shown for a check first; then the periods are set up by
        /// the schedule and the first is shown.
        /// </summary>
        private void SetUpButton_Click(object sender, RoutedEventArgs args)
        {
            List<PeriodPreview> previews = PeriodType.GetPeriodPreviews();
            if (previews.Any(e => e.IsWarning) && new SetUpPreviewWarningDialog(PeriodType.Id, PeriodType.Name, previews) { Owner = Owner }.ShowDialog() != true)
                return;

            Period period = PeriodType.ApplySchedule();
            Entities.SaveChanges();
            if (period != null)
                this.FindNavigator().Navigate(Dispatcher, string.Format("Payroll/{0}[Number={1}]", period.Type.Name, period.Number));
        }

        private void RefreshPeriod()
        {
            ShowPeriod(Period);
        }

        private void FinaliseButton_Click(object sender, RoutedEventArgs args)
        {
            new ClosePayslipsDialog(Period) { Owner = Owner }.ShowDialog();
            RefreshPeriod();
        }

        /// <summary>
        /// Re-opens the selected finalised payslip, or with none selected all the period's finalised
        /// payslips (their FPS is deleted then, as the RTI screen says).
        /// </summary>
        private void ReopenButton_Click(object sender, RoutedEventArgs args)
        {
            List<Payslip> payslips = PayslipsListBox.SelectedItem is Payslip selected ? new List<Payslip> { selected } : Period.Payslips.ToList();
            if (new YesNoDialog { Title = "Re-open Payslips", Message = string.Format("Do you want to re-open the finalised payslips of {0} {1}?", Period.Type.Name, Period.Number), Owner = Owner }.ShowDialog() != true)
                return;

            Period.OpenPayslips(payslips);
            Entities.SaveChanges();
            RefreshPeriod();
        }

        private void RecalculateButton_Click(object sender, RoutedEventArgs args)
        {
            new RecalculatePayslipsDialog { DataContext = Period, Owner = Owner }.ShowDialog();
            RefreshPeriod();
        }

        private void ExportPayslipsButton_Click(object sender, RoutedEventArgs args)
        {
            new ExportPayslipsDialog { DataContext = Period, Owner = Owner }.ShowDialog();
        }

        private void PayslipOptionsButton_Click(object sender, RoutedEventArgs args)
        {
            new PayslipDocumentOptionsDialog(Entities.Employer) { Owner = Owner }.ShowDialog();
        }

        private void AttachmentOrdersButton_Click(object sender, RoutedEventArgs args)
        {
            new PayAttachmentOrdersDialog { DataContext = Period, Owner = Owner }.ShowDialog();
        }

        /// <summary>
        /// The columns are chosen first; the summary of the period's finalised payslips follows.
        /// </summary>
        private void PeriodSummaryButton_Click(object sender, RoutedEventArgs args)
        {
            if (new SelectPeriodSummaryColumnsDialog(Entities) { Owner = Owner }.ShowDialog() != true)
                return;

            var document = new PeriodSummaryDocument(Period.Payslips.Where(e => !e.IsOpen).ToList());
            this.FindWindow<MainWindow>().RegisterChildWindow(document.PrintPreview(Dispatcher, new DocumentInfo(new DocumentSettings("Period Summary"), PageOrientation.Landscape, Entities.Employer.GetClientRecipientOptions())
            {
                Title = $"Period Summary - {Period.Type.Name} {Period.Number} - {Entities.Employer.Name}",
                ExportPath = App.GetExportPath(Entities.FilePath, "Period Summaries")
            }));
        }

        /// <summary>
        /// The journal of the period's pay dates, with the employer's nominal ledger mapping (a new
        /// one where the file has none).
        /// </summary>
        private void JournalButton_Click(object sender, RoutedEventArgs args)
        {
            NominalLedgerMapping mapping = Entities.NominalLedgerMappings.FirstOrDefault();
            if (mapping == null)
            {
                mapping = new NominalLedgerMapping();
                Entities.NominalLedgerMappings.AddObject(mapping);
            }

            List<DateTime> payDates = Period.Payslips.Where(e => e.PayDate != null).Select(e => e.PayDate.Value).ToList();
            DateTime fromDate = payDates.Any() ? payDates.Min() : Period.GetEstimatedPayDate();
            DateTime toDate = payDates.Any() ? payDates.Max() : Period.GetEstimatedPayDate();
            new CreateJournalDialog(mapping, fromDate, toDate) { Owner = Owner }.ShowDialog();
        }

        private void PaymentsButton_Click(object sender, RoutedEventArgs args)
        {
            new PayStatementsDialog(Period, null) { Owner = Owner }.ShowDialog();
        }

        private void PaymentServiceButton_Click(object sender, RoutedEventArgs args)
        {
            new CreatePaymentsDialog(PaymentServiceProvider.Modulr, Period, null) { Owner = Owner }.ShowDialog();
        }

        private void PayslipsListBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // Leaving a payslip with unsaved changes asks first; a refusal keeps it selected.
            if (PayslipControl.DataContext != null && !PayslipControl.AskToSaveChanges())
            {
                PayslipsListBox.SelectionChanged -= PayslipsListBox_SelectionChanged;
                PayslipsListBox.SelectedItem = PayslipControl.DataContext;
                PayslipsListBox.SelectionChanged += PayslipsListBox_SelectionChanged;
                return;
            }

            PayslipControl.DataContext = PayslipsListBox.SelectedItem as Payslip;
        }
    }
}
