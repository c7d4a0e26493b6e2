using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;
using Belvovan.UK.BrightPay.Support;
using Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{

    /// <summary>
    /// Interaction logic for DailyPaymentControl.xaml
    /// </summary>
    public partial class DailyPaymentControl : Belvovan.UK.BrightPay.Controls.UserControl, IExpendablePayslipItemControl
    {
        #region Dependency Properties

        /// <summary>
        /// Indicates that the popup has been opened.
        /// </summary>
        public static readonly RoutedEvent PopupOpenedEvent = EventManager.RegisterRoutedEvent("PopupOpened", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DailyPaymentControl));

        /// <summary>
        /// Gets or sets a value indicating whether the rate popup is open.
        ///  </summary>
        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(DailyPaymentControl));

        /// <summary>
        /// Gets or sets a value indicating whether the department input is visible.
        /// </summary>
        public static readonly DependencyProperty AreDepartmentsRelevantProperty = DependencyProperty.Register("AreDepartmentsRelevant", typeof(bool), typeof(DailyPaymentControl));

        /// <summary>
        /// Gets or sets a value indicating the department part of the visible description.
        /// </summary>
        public static readonly DependencyProperty DepartmentSummaryProperty = DependencyProperty.Register("DepartmentSummary", typeof(string), typeof(DailyPaymentControl));

        /// <summary>
        /// Gets or sets the standard rate amount.
        /// </summary>
        public static readonly DependencyProperty StandardRateProperty = DependencyProperty.Register("StandardRate", typeof(decimal?), typeof(DailyPaymentControl));

        #endregion

        #region Initialize

        /// <summary>
        /// Sets up a <see cref="DailyPaymentControl"/>.
        /// </summary>
        public DailyPaymentControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        /// <summary>
        /// Event raised when the popup is opened.
        /// </summary>
        public event RoutedEventHandler PopupOpened
        {
            add
            {
                AddHandler(PopupOpenedEvent, value);
            }
            remove
            {
                RemoveHandler(PopupOpenedEvent, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the rate popup is open.
        /// </summary>
        public bool IsPopupOpen
        {
            get { return (bool)GetValue(IsPopupOpenProperty); }
            set { SetValue(IsPopupOpenProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the department input is visible.
        /// </summary>
        public bool AreDepartmentsRelevant
        {
            get { return (bool)GetValue(AreDepartmentsRelevantProperty); }
            set { SetValue(AreDepartmentsRelevantProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating the department part of the visible description.
        /// </summary>
        public string DepartmentSummary
        {
            get { return (string)GetValue(DepartmentSummaryProperty); }
            set { SetValue(DepartmentSummaryProperty, value); }
        }

        /// <summary>
        /// Gets or sets the standard rate amount.
        /// </summary>
        public decimal? StandardRate
        {
            get { return (decimal?)GetValue(StandardRateProperty); }
            set { SetValue(StandardRateProperty, value); }
        }

        /// <summary>
        /// Gets the daily payment.
        /// </summary>
        public DailyPayment DailyPayment
        {
            // The as-cast makes any other DataContext type yield null rather than throw, and the
            // handlers check for that.
            get { return DataContext as DailyPayment; }
        }

        /// <summary>
        /// Sets a fresh <see cref="DailyPayment"/> before setting up bindings.
        /// </summary>
        void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Ignore unless we have set a valid daily payment
            if (DataContext == null || !(DataContext is DailyPayment) || DailyPayment.Statement == null)
            {
                // Only payments attached to a statement are handled, since without one there is no
                // DailyRate to bind and no open state to read.
                return;
            }

            // Work out department name to be shown in main panel
            if (!DailyPayment.Statement.IsOpen)
            {
                // Show department name inside parentheses in main panel
                if (DailyPayment.DepartmentAssociations.Count > 1)
                {
                    // A weighting of exactly 1 means that department is paid the whole amount;
                    // when no association is at 1, the pay is split.
                    var single = DailyPayment.DepartmentAssociations.FirstOrDefault(e => e.Weighting == 1M);
                    DepartmentSummary = single != null ? "in " + single.Department.Name : " in multiple departments";
                }
                else
                    DepartmentSummary = null;
            }
            else
            {
                // Set up bindings if the payslip is editable
                SetBinding(StandardRateProperty, new Binding() { Source = DailyPayment.Statement, Path = new PropertyPath("DailyRate"), Mode = BindingMode.OneWay, NotifyOnTargetUpdated = true });
                // Tag is bound to the first association's weighting only so that TargetUpdated is
                // raised when weightings change, which refreshes the department selection.
                if (DailyPayment.DepartmentAssociations.Count > 1)
                    SetBinding(TagProperty, new Binding("Weighting") { Source = DailyPayment.DepartmentAssociations.First(), NotifyOnTargetUpdated = true, Mode = BindingMode.OneWay });
                // The department list is filled before a newly added payment gets its deferred
                // focus; Background priority lets the text box finish layout first.
                RefreshDepartments();

                // Scroll to daily payment and start editing daily rate
                if (DailyPayment.EntityState == System.Data.Entity.EntityState.Added)
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => { _textBox.Focus(); _textBox.SelectAll(); }));
            }
        }

        /// <summary>
        /// Executed when a daily rate commandlink is clicked.
        /// </summary>
        void SelectIRate_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Marking the command handled stops it routing further up the tree.
            args.Handled = true;

            // Check whether a rate has been chosen
            var rate = args.Parameter as IRate;
            // A null parameter comes from the custom multiplier link rather than from a stored
            // rate.
            if (rate == null)
            {
                // Show custom rate multiplier dialog
                var dialog = new RateMultiplierDialog(DailyPayment) { Owner = Window.GetWindow(this) };
                if (dialog.ShowDialog() == true)
                {
                    // A multiplier applies to the statement's standard rate, so the stored rate
                    // and custom fields are cleared. A standard-rate payment is recalculated
                    // whenever the statement's DailyRate changes.
                    DailyPayment.IsUsingStandardRate = true;
                    DailyPayment.Multiplier = dialog.Multiplier;
                    DailyPayment.DailyRateId = null;
                    DailyPayment.CustomRate = null;
                    DailyPayment.CustomDescription = null;
                    DailyPayment.CustomIsOvertime = null;
                }
            }
            else
            {
                // Update from standard rate
                PayslipPaymentUI.UpdateDailyPayment(DailyPayment, rate);
            }

            // Close popup
            IsPopupOpen = false;
        }

        /// <summary>
        /// Executed when add link is clicked.
        /// </summary>
        void AddDailyRate_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Ensure daily rates are only exposed for employees and subcontractors
            var payee = DailyPayment.Payslip != null ? (IPayee)DailyPayment.Payslip.Employee : DailyPayment.SubcontractorPayslip?.Subcontractor;
            // Payslip takes precedence over SubcontractorPayslip; with neither, no rate can be
            // stored.
            if (payee == null)
                return;

            // Set up daily rate
            var rate = new DailyRate();
            // The dialog is pre-filled with the current custom rate so that it can be kept as a
            // stored rate.
            if (DailyPayment.CustomRate != null)
            {
                var dailyPayment = DailyPayment;
                rate.Description = dailyPayment.CustomDescription;
                rate.Rate = dailyPayment.CustomRate.Value;
                rate.IsOvertime = dailyPayment.CustomIsOvertime ?? false;
            }

            // Show get rate dialog
            var dialog = new DailyRateDialog(payee) { DataContext = rate, Owner = Window.GetWindow(this) };
            // The dialog edits this rate object in place through its DataContext; on cancel
            // nothing is applied to the payment.
            if (dialog.ShowDialog() == true)
            {
                // Update statement
                DailyPayment.DisableCalculation = true;
                // Calculation stays off while the related fields change together, and is turned
                // back on before the single Calculate call after the branch.
                if (rate.IsCustom)
                {
                    // Update to custom rate
                    DailyPayment.IsUsingStandardRate = false;
                    DailyPayment.Multiplier = 1M;
                    DailyPayment.DailyRateId = null;
                    DailyPayment.UseRateSettings(rate);
                    DailyPayment.CustomRate = rate.Rate;
                    DailyPayment.CustomDescription = rate.Description;
                    DailyPayment.CustomIsOvertime = rate.IsOvertime;
                }
                else
                {
                    // Save new stored daily rate
                    Entities.DailyRates.AddObject(rate);
                    DailyPayment.IsUsingStandardRate = false;
                    DailyPayment.Multiplier = 1M;
                    // The rate is assigned through the navigation property because the new rate
                    // has no key until SaveChanges runs.
                    DailyPayment.DailyRate = rate;
                    DailyPayment.UseRateSettings(rate);
                    DailyPayment.CustomRate = null;
                    DailyPayment.CustomDescription = null;
                    DailyPayment.CustomIsOvertime = null;
                }
                DailyPayment.DisableCalculation = false;
                DailyPayment.Calculate();
                // This saves the payment and, for a stored rate, the DailyRate added to the
                // context.
                Entities.SaveChanges();
            }
        }

        /// <summary>
        /// Updates rate and departments when we are set up with a statement.
        /// </summary>
        void UserControl_TargetUpdated(object sender, DataTransferEventArgs args)
        {
            // Check daily payment is set
            if (DailyPayment == null)
                return;

            // Check if we are recalculating daily rate and update calculations
            if (args.Property == StandardRateProperty)
            {
                // Ignore if using custom rate, otherwise, recalculate
                if (!DailyPayment.IsUsingStandardRate)
                    return;
                // Only a standard-rate payment depends on the statement's DailyRate; custom and
                // stored rates have already returned above.
                DailyPayment.Calculate();
            }

            // Ensure departments are updated
            else if (args.Property == TagProperty)
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => RefreshDepartments(true)));
        }

        /// <summary>
        /// Refresh and show the departments being paid, either from scratch or using the weightings.
        /// </summary>
        internal void RefreshDepartments(bool isWeightingsOnly = false)
        {
            // Check we are set up with a daily payment if needed before updating
            if (!(DataContext is DailyPayment))
                return;

            // Suspened selection changed event temporarily while we update departments
            DepartmentComboBox.SelectionChanged -= DepartmentComboBox_SelectionChanged;
            // The selection handler was detached above so that setting SelectedItem below does not
            // write weightings. It is reattached only when more than one association exists.
            var associations = DailyPayment.DepartmentAssociations;
            if (associations.Count > 1)
            {
                // Show department selection
                if (!isWeightingsOnly)
                {
                    // The list is rebuilt, sorted by name, only on a full refresh; a
                    // weighting-only refresh keeps it and just updates the selection.
                    var items = associations.Select(e => e.Department).OrderBy(e => e.Name).ToList();
                    DepartmentComboBox.ItemsSource = items;
                }

                // Current selection is either the single department with a weighting of 100% or nothing if none
                var single = DailyPayment.DepartmentAssociations.FirstOrDefault(e => e.Weighting == 1M);
                if (single != null)
                {
                    DepartmentComboBox.SelectedItem = single.Department;
                    DepartmentSummary = "in " + single.Department.Name;
                }
                else
                {
                    // An index of -1 clears the selection when the pay is split across
                    // departments.
                    DepartmentComboBox.SelectedIndex = -1;
                    DepartmentSummary = "in multiple departments";
                }

                // Resume selection change
                DepartmentComboBox.SelectionChanged += DepartmentComboBox_SelectionChanged;
                AreDepartmentsRelevant = true;
            }
            else
            {
                // With one or no association there is nothing to choose, so the input is hidden.
                AreDepartmentsRelevant = false;
                DepartmentSummary = null;
            }
        }

        /// <summary>
        /// Selects a new department to be paid.
        /// </summary>
        void DepartmentComboBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // Remove binding to weighting as we are going to update it manually
            BindingOperations.ClearBinding(this, TagProperty);
            // The Tag binding is cleared first so that writing the weighting does not raise
            // TargetUpdated and refresh mid-change; it is rebound afterwards. A weighting of 1
            // pays this department in full.
            var single = DailyPayment.DepartmentAssociations.First(e => e.Department == (Department)DepartmentComboBox.SelectedItem);
            if (single != null)
                single.Weighting = 1M;
            DepartmentSummary = " in " + ((Department)DepartmentComboBox.SelectedItem).Name;

            // Ensure weightings are bound if there are more than one departments associated with the daily payment
            if (DailyPayment.DepartmentAssociations.Count > 1)
                SetBinding(TagProperty, new Binding("Weighting") { Source = DailyPayment.DepartmentAssociations.First(), NotifyOnTargetUpdated = true, Mode = BindingMode.OneWay });
        }

        /// <summary>
        /// Fires a routed event when the popup is opened.
        /// </summary>
        void Popup_Opened(object sender, EventArgs args)
        {
            // The event bubbles so that ancestors can react to the rate popup opening.
            RaiseEvent(new RoutedEventArgs(PopupOpenedEvent));
        }

        /// <summary>
        /// Checks whether the amount is zero or not.
        /// </summary>
        public bool IsExpendable()
        {
            // This is an exact decimal comparison, so only an amount of exactly zero qualifies.
            return DailyPayment.Amount == 0M;
        }

        void Hyperlink_Click(object sender, RoutedEventArgs args)
        {
            IsPopupOpen = true;
        }

        #endregion

    }

}
