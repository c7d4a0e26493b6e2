using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.UK.BrightPay.UI.Cis;
using Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
    /// <summary>
    /// The payslip in the DataContext: its notifications, its period, hourly and daily payments
    /// (added from the payments' context menu), additions and deductions
    /// (each with its settings popup and description on the payslip), its settings, payment, RTI,
    /// previous employment and department details, and the calendar days of its period that carry
    /// leave; saved or reverted as a whole.
    /// </summary>
    public partial class PayslipControl : Belvovan.UK.BrightPay.Controls.StateTrackingUserControl, IPayslipItemSettingsPopupParent, IStatementControl
    {
        // The rates the hourly and daily payments' rate popups list: the file's standard rates
        // available to employees, then the employee's own rates.
        public ObservableCollection<HourlyRate> StandardHourlyRates { get; } = new ObservableCollection<HourlyRate>();
        public CollectionViewSource AdditionalHourlyRatesViewSource { get; } = new CollectionViewSource();
        public ObservableCollection<DailyRate> StandardDailyRates { get; } = new ObservableCollection<DailyRate>();
        public CollectionViewSource AdditionalDailyRatesViewSource { get; } = new CollectionViewSource();

        public PayslipControl()
        {
            InitializeComponent();
            // The FrameworkElement event, which also reports a payslip being cleared.
            ((FrameworkElement) this).DataContextChanged += PayslipControl_DataContextChanged;
        }

        public Payslip Payslip => DataContext as Payslip;

        private void PayslipControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            UpdateCalendarEvents();
        }

        /// <summary>
        /// Reads again the employee's days in the payslip's period, e.g. after a leave was changed.
        /// </summary>
        public void UpdateCalendarEvents()
        {
            Payslip payslip = Payslip;
            CalendarEventsItemsControl.ItemsSource = payslip?.Employee?.Days
                .Where(e => e.Date >= payslip.Period.StartDate && e.Date <= payslip.Period.EndDate)
                .OrderBy(e => e.Date)
                .ToList();
        }

        /// <summary>
        /// The SSP notification's Reset SSP: the SSP kept from the payslip's finalising is worked
        /// out again.
        /// </summary>
        private void ResetSsp_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (Payslip == null)
                return;

            Payslip.IsSspFinalised = false;
            Payslip.Calculate();
        }

        private void ItemSettingsButton_Click(object sender, RoutedEventArgs args)
        {
            ((IPayslipItemSettingsPopupParent) this).ShowItemPopup((UIElement) sender, (IPayslipItem) ((FrameworkElement) sender).DataContext);
        }

        private void DescriptionButton_Click(object sender, RoutedEventArgs args)
        {
            new IStatementItemDescriptionDialog((IStatementItem) ((FrameworkElement) sender).DataContext) { Owner = System.Windows.Window.GetWindow(this) }.ShowDialog();
        }

        private void OverrideRefundButton_Click(object sender, RoutedEventArgs args)
        {
            new AeOverrideRefundAmountDialog { DataContext = ((FrameworkElement) sender).DataContext, Owner = System.Windows.Window.GetWindow(this) }.ShowDialog();
        }

        /// <summary>
        /// A new deduction type is added to the file and deducted on this payslip.
        /// </summary>
        private void NewDeductionTypeButton_Click(object sender, RoutedEventArgs args)
        {
            if (Payslip == null)
                return;

            var deductionType = new DeductionType();
            if (new DeductionTypeDialog { DataContext = deductionType, Owner = System.Windows.Window.GetWindow(this) }.ShowDialog() != true)
                return;

            Entities.DeductionTypes.AddObject(deductionType);
            new Deduction(Payslip, deductionType);
        }

        private void AddPeriodPayment_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            new PeriodPayment(Payslip);
        }

        /// <summary>
        /// A daily payment at the payslip's standard daily rate, asked for first while it is nil.
        /// </summary>
        private void AddDailyPayment_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (Payslip.DailyRate == 0m)
            {
                decimal? rate = PromptRate("Daily Rate", "daily", "per day");
                if (rate == null)
                    return;
                Payslip.DailyRate = rate.Value;
            }

            new DailyPayment(Payslip);
        }

        private void AddHourlyPayment_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (Payslip.HourlyRate == 0m)
            {
                decimal? rate = PromptRate("Hourly Rate", "hourly", "per hour");
                if (rate == null)
                    return;
                Payslip.HourlyRate = rate.Value;
            }

            new HourlyPayment(Payslip);
        }

        private decimal? PromptRate(string title, string kind, string suffix)
        {
            var promptDialog = new Belvovan.Windows.TextPromptDialog { Title = title };
            promptDialog.Message = string.Format("Enter {0}'s standard {1} rate.", Payslip.Employee.FullName, kind);
            promptDialog.ValuePrefix = "£";
            promptDialog.ValueSuffix = suffix;
            promptDialog.ValidationPattern = "^[0-9]*(\\.[0-9]*)?$";
            promptDialog.Owner = System.Windows.Window.GetWindow(this);

            if (!promptDialog.ShowDialog().GetValueOrDefault())
                return null;
            return decimal.TryParse(promptDialog.Value, out decimal rate) ? rate : (decimal?)null;
        }

        /// <summary>
        /// An hourly payment's rate popup lists the rates as they are now.
        /// </summary>
        private void HourlyPaymentControl_PopupOpened(object sender, RoutedEventArgs args)
        {
            args.Handled = true;

            StandardHourlyRates.Clear();
            foreach (var rate in PayrollUI.StandardHourlyRates(Payslip.HourlyRate))
                StandardHourlyRates.Add(rate);
            AdditionalHourlyRatesViewSource.Source = Payslip.Employee.HourlyRates.Concat(Entities.HourlyRates.Where(e => e.EmployeeId == null && e.SubcontractorId == null && e.IsAvailableToEmployees)).OrderBy(e => e.Description).ToList();
        }

        private void DailyPaymentControl_PopupOpened(object sender, RoutedEventArgs args)
        {
            args.Handled = true;

            StandardDailyRates.Clear();
            foreach (var rate in PayrollUI.StandardDailyRates(Payslip.DailyRate))
                StandardDailyRates.Add(rate);
            AdditionalDailyRatesViewSource.Source = Payslip.Employee.DailyRates.Concat(Entities.DailyRates.Where(e => e.EmployeeId == null && e.SubcontractorId == null && e.IsAvailableToEmployees)).OrderBy(e => e.Description).ToList();
        }

        void IStatementControl.ShowItemPopup(UIElement placementTarget, IPayslipItem dataContext) => ((IPayslipItemSettingsPopupParent) this).ShowItemPopup(placementTarget, dataContext);

        void IPayslipItemSettingsPopupParent.ShowItemPopup(UIElement placementTarget, IPayslipItem dataContext)
        {
            var items = Payslip.IPayslipItems.Where(e => e.GetType() == dataContext.GetType()).OrderBy(e => e.Order).ToList();
            SettingsPopup.IsMoveUpEnabled = items.IndexOf(dataContext) > 0;
            SettingsPopup.IsMoveDownEnabled = items.IndexOf(dataContext) < items.Count - 1;
            SettingsPopup.IsDeleteEnabled = Payslip.IsOpen;
            SettingsPopup.Show(placementTarget, dataContext);
        }

        void IPayslipItemSettingsPopupParent.MoveItemUp(FrameworkElement element) => MoveItem(element, -1);

        void IPayslipItemSettingsPopupParent.MoveItemDown(FrameworkElement element) => MoveItem(element, 1);

        /// <summary>
        /// Swaps the item's order with the one before or after it among the items of its kind.
        /// </summary>
        private void MoveItem(FrameworkElement element, int step)
        {
            if (!(element?.DataContext is IPayslipItem item))
                return;

            var items = Payslip.IPayslipItems.Where(e => e.GetType() == item.GetType()).OrderBy(e => e.Order).ToList();
            int index = items.IndexOf(item) + step;
            if (index < 0 || index >= items.Count)
                return;

            (items[index].Order, item.Order) = (item.Order, items[index].Order);
        }

        void IPayslipItemSettingsPopupParent.OnItemDeleted(IPayslipItem payslipItem)
        {
            Payslip?.Calculate();
        }
    }
}
