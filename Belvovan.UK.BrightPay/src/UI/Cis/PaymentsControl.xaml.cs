using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Controls.Payments;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.UK.BrightPay.UI.Cis.Batch;
using Belvovan.Windows;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightPay.UI.Cis
{
    /// <summary>
    /// The CIS payments screen: the timeline of tax periods, the subcontractors, and the payment
    /// statement of the subcontractor selected for the period; the period's statements are
    /// finalised, zeroised, e-mailed, exported, printed and paid from here.
    /// </summary>
    public partial class PaymentsControl : Belvovan.UK.BrightPay.Controls.UserControl, INavigationPathHandler
    {
        public static readonly DependencyProperty PeriodProperty = DependencyProperty.Register(nameof(Period), typeof(TaxPeriod), typeof(PaymentsControl));

        public PaymentsControl()
        {
            InitializeComponent();
        }

        /// <summary>The tax period shown.</summary>
        public TaxPeriod Period
        {
            get => (TaxPeriod) GetValue(PeriodProperty);
            private set => SetValue(PeriodProperty, value);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            UpdateTimeline();
            SubcontractorsListBox.ItemsSource = Entities.Subcontractors.ToList().OrderBy(e => e.TradingName).ToList();
        }

        /// <summary>The tax weeks and/or tax months the subcontractors are paid in.</summary>
        private void UpdateTimeline()
        {
            List<KeyValuePair<string, IList>> timelines = CisPaymentsUI.TimelineDictionary(Entities).ToList();
            TimelineComboBox.ItemsSource = timelines;
            TimelineComboBox.SelectedItem = timelines.FirstOrDefault(e => Period != null && e.Value.Contains(Period));
            if (TimelineComboBox.SelectedItem == null && timelines.Count > 0)
                TimelineComboBox.SelectedIndex = 0;
        }

        private void TaxPeriodTimelineButton_Loaded(object sender, RoutedEventArgs args)
        {
            ((TaxPeriodTimelineButton) sender).UpdateIsTickVisible(Entities);
        }

        void INavigationPathHandler.Navigate(NavigationPath navigationPath)
        {
            // "Cis/Payments/Month[Number=3]/Subcontractor[Id=5]" shows subcontractor 5 in tax
            // month 3; "Cis/Payments" alone leaves the screen as it is.
            if (!navigationPath.HasInstructions())
                return;

            NavigationInstruction instruction = navigationPath.Instructions.First();
            if (!instruction.HasParameter("Number") || !int.TryParse(instruction["Number"], out int number))
                return;

            TaxPeriod period = ((IEnumerable<TaxPeriod>) Entities.TaxMonths).Concat((IEnumerable<TaxPeriod>) Entities.TaxWeeks).FirstOrDefault(e => e.Type.Name == instruction.Name && e.Number == number);
            if (period == null)
                return;

            Period = period;
            UpdateTimeline();
            ((INavigationPathHandler) SubcontractorPayslipControl).Navigate(navigationPath.GetSubPath());
        }

        private void SubcontractorsListBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            if (Period != null && SubcontractorsListBox.SelectedItem is Subcontractor subcontractor)
                this.FindNavigator().Navigate(Dispatcher, $"Cis/Payments/{Period.Type.Name}[Number={Period.Number}]/Subcontractor[Id={subcontractor.Id}]", args, SubcontractorsListBox_SelectionChanged);
        }

        /// <summary>Shows the period and statement again after they were changed, with the ticks of the timeline.</summary>
        private void Refresh()
        {
            Entities.SaveChanges();
            foreach (TaxPeriodTimelineButton button in this.FindDescendants<TaxPeriodTimelineButton>())
                button.UpdateIsTickVisible(Entities);
            Subcontractor subcontractor = SubcontractorPayslipControl.Payslip?.Subcontractor;
            ((INavigationPathHandler) SubcontractorPayslipControl).Navigate(new NavigationPath(subcontractor != null ? $"Subcontractor[Id={subcontractor.Id}]" : ""));
        }

        /// <summary>Finalises the open statements of the period chosen in ClosePayslipsDialog.</summary>
        public void Finalise()
        {
            if (Period == null || !this.FindNavigator().CanNavigate())
                return;

            ClosePayslipsDialog dialog = new ClosePayslipsDialog(Period.GetSubcontractorPayslipDelegates(Entities).Where(e => e.IsOpen).ToList(), SubcontractorPayslipControl.Payslip) { DataContext = Period, Owner = System.Windows.Window.GetWindow(this) };
            if (dialog.ShowDialog() != true)
                return;

            Period.CloseSubcontractorPayslips(dialog.GetSelectedPayslips(), dialog.PayDate);
            Refresh();
        }

        /// <summary>Zeroises the items ZeroiseDialog chooses on the open statements it selects.</summary>
        public void Zeroise()
        {
            if (Period == null || !this.FindNavigator().CanNavigate())
                return;

            ZeroiseDialog dialog = new ZeroiseDialog(SubcontractorPayslipControl.Payslip) { DataContext = Period, Owner = System.Windows.Window.GetWindow(this) };
            if (dialog.ShowDialog() != true)
                return;

            // A subcontractor with no statement yet has no items to zeroise.
            foreach (SubcontractorPayslip payslip in dialog.GetSelectedPayslips().OfType<SubcontractorPayslip>())
                payslip.Zeroise(dialog.Settings);
            Refresh();
        }

        /// <summary>Opens a dialog of the period (e-mail, export or print its statements, its payments).</summary>
        public void ShowPeriodDialog(System.Windows.Window dialog)
        {
            if (Period == null)
                return;

            dialog.DataContext = Period;
            dialog.Owner = System.Windows.Window.GetWindow(this);
            dialog.ShowDialog();
        }

        /// <summary>The payments of the period's finalised statements.</summary>
        public void ShowPayments()
        {
            if (Period != null)
                new PayStatementsDialog(Entities, Period) { Owner = System.Windows.Window.GetWindow(this) }.ShowDialog();
        }

        /// <summary>Pays the period's finalised statements through the payment service.</summary>
        public void PayByPaymentService()
        {
            if (Period != null)
                new CreatePaymentsDialog(PaymentServiceProvider.Modulr, Entities, Period) { Owner = System.Windows.Window.GetWindow(this) }.ShowDialog();
        }
    }
}
