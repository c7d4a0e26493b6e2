/*
 * Shows one subcontractor's payslip for a tax period and keeps its on-screen lists in step with
 * the payslip and the shared entity store. The navigation handler builds the payslip and sets it
 * as the DataContext. Changing the DataContext moves the payslip event subscriptions to the new
 * payslip, rebuilds the item and rate lists, and recalculates the totals. Payslip item events sort
 * each item into the payments list or the additions and deductions list, then recalculate. Entity
 * events add or remove rates and addition or deduction types while the control lives. Dispose
 * undoes the entity subscriptions that Loaded makes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Belvovan.Windows;
using Belvovan.Windows.Navigation;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.Utilities;
using Belvovan.Windows.Validation;
using Belvovan.UK.BrightPay;
using Belvovan.UK.BrightPay.UI.Payroll.Payslips;
using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;

namespace  Belvovan.UK.BrightPay.UI.Cis
{
  /// <summary>
  /// Interaction logic for SubcontractorPayslipControl.xaml
  /// </summary>
  public partial class SubcontractorPayslipControl : Belvovan.UK.BrightPay.Controls.UserControl, IStatementControl, INavigationPathHandler, IDisposable
  {
    /// <summary>
    /// Navigator found on first load; it stays null if none is found, and then the visibility and
    /// navigation hooks are never attached.
    /// </summary>
    private Navigator _navigator;
    /// <summary>
    /// True while a totals update is queued on the dispatcher, so repeated calls before it runs
    /// collapse into one update.
    /// </summary>
    private bool _isUpdatingTotals;

    /// <summary>
    /// Bound open state of the additions and deductions picker; adding any payslip item sets it
    /// back to false.
    /// </summary>
    public static readonly DependencyProperty IsAdditionsAndDeductionsPopupOpenProperty = DependencyProperty.Register("IsAdditionsAndDeductionsPopupOpen", typeof(bool), typeof(SubcontractorPayslipControl));
    public bool IsAdditionsAndDeductionsPopupOpen { get { return (bool)GetValue(IsAdditionsAndDeductionsPopupOpenProperty); } set { SetValue(IsAdditionsAndDeductionsPopupOpenProperty, value); } }

    public CollectionViewSource PaymentsViewSource { get; set; }

    public ObservableCollection<HourlyRate> StandardHourlyRates { get; set; }
    public CollectionViewSource AdditionalHourlyRatesViewSource { get; set; }
    public ObservableCollection<DailyRate> StandardDailyRates { get; set; }
    public CollectionViewSource AdditionalDailyRatesViewSource { get; set; }
    public CollectionViewSource AdditionsAndDeductionsViewSource { get; set; }

    public CollectionViewSource AdditionTypesViewSource { get; set; }
    public CollectionViewSource DeductionTypesViewSource { get; set; }

    public ObservableCollection<object> Totals { get; set; }
    public ObservableCollection<object> CumulativeTotals { get; set; }

    /// <summary>
    /// Null when there is no DataContext; a non-null DataContext of any other type makes this cast
    /// throw.
    /// </summary>
    public SubcontractorPayslip Payslip { get { return (SubcontractorPayslip)DataContext; } }

    public SubcontractorPayslipControl()
    {
      // Payments are shown by their Order value, with Id breaking ties so that equal Orders keep a
      // stable order.
      PaymentsViewSource = new CollectionViewSource { Source = new ObservableCollection<ISubcontractorPayslipItem>() };
      PaymentsViewSource.SortDescriptions.Add(new SortDescription("Order", ListSortDirection.Ascending));
      PaymentsViewSource.SortDescriptions.Add(new SortDescription("Id", ListSortDirection.Ascending));

      StandardHourlyRates = new ObservableCollection<HourlyRate>();
      AdditionalHourlyRatesViewSource = new CollectionViewSource { Source = new ObservableCollection<HourlyRate>()  };
      // Custom rates come first, then rates with higher SubcontractorId values, then rates by
      // description.
      AdditionalHourlyRatesViewSource.SortDescriptions.Add(new SortDescription("IsCustom", ListSortDirection.Descending));
      AdditionalHourlyRatesViewSource.SortDescriptions.Add(new SortDescription("SubcontractorId", ListSortDirection.Descending));
      AdditionalHourlyRatesViewSource.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));

      StandardDailyRates = new ObservableCollection<DailyRate>();
      AdditionalDailyRatesViewSource = new CollectionViewSource { Source = new ObservableCollection<DailyRate>()  };
      AdditionalDailyRatesViewSource.SortDescriptions.Add(new SortDescription("IsCustom", ListSortDirection.Descending));
      AdditionalDailyRatesViewSource.SortDescriptions.Add(new SortDescription("SubcontractorId", ListSortDirection.Descending));
      AdditionalDailyRatesViewSource.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));

      AdditionsAndDeductionsViewSource = new CollectionViewSource { Source = new ObservableCollection<ISubcontractorPayslipItem>()  };
      AdditionsAndDeductionsViewSource.SortDescriptions.Add(new SortDescription("Order", ListSortDirection.Ascending));
      AdditionsAndDeductionsViewSource.SortDescriptions.Add(new SortDescription("Id", ListSortDirection.Ascending));

      AdditionTypesViewSource = new CollectionViewSource { Source = new ObservableCollection<AdditionType>() };
      AdditionTypesViewSource.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
      // Only types with IsAvailableToSubcontractors set are shown; the filter runs again each time
      // the view is refreshed, as it is when the popup opens.
      AdditionTypesViewSource.Filter += (s, a) => {
        a.Accepted = ((AdditionType)a.Item).IsAvailableToSubcontractors;
      };

      DeductionTypesViewSource = new CollectionViewSource { Source = new ObservableCollection<DeductionType>() };
      DeductionTypesViewSource.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
      DeductionTypesViewSource.Filter += (s, a) => {
        a.Accepted = ((DeductionType)a.Item).IsAvailableToSubcontractors;
      };

      Totals = new ObservableCollection<object>();
      CumulativeTotals = new ObservableCollection<object>();

      InitializeComponent();
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs args)
    {
      // Loaded is raised quite often in WPF, de-register to prevent excess calls to UserControl_Loaded
      Loaded -= UserControl_Loaded;

      // The type lists are filled once here; from then on the Added and Deleted entity handlers
      // keep them current.
      foreach (var additionType in Entities.AdditionTypes)
        ((ObservableCollection<AdditionType>)AdditionTypesViewSource.Source).Add(additionType);

      foreach (var deductionType in Entities.DeductionTypes)
        ((ObservableCollection<DeductionType>)DeductionTypesViewSource.Source).Add(deductionType);

      // These subscriptions last until Dispose runs, even if the control is unloaded before then.
      Entities.AddedHourlyRate += Entities_AddedHourlyRate;
      Entities.DeletedHourlyRate += Entities_DeletedHourlyRate;
      Entities.AddedDailyRate += Entities_AddedDailyRate;
      Entities.DeletedDailyRate += Entities_DeletedDailyRate;
      Entities.AddedAdditionType += Entities_AddedAdditionType;
      Entities.DeletedAdditionType += Entities_DeletedAdditionType;
      Entities.AddedDeductionType += Entities_AddedDeductionType;
      Entities.DeletedDeductionType += Entities_DeletedDeductionType;

      _navigator = this.FindNavigator();
      if (_navigator != null)
      {
        IsVisibleChanged += UserControl_IsVisibleChanged;
        // IsVisibleChanged does not fire for a control that is already visible, so the handler is
        // called by hand with a false-to-true change to hook the navigator now.
        if (IsVisible) UserControl_IsVisibleChanged(this, new DependencyPropertyChangedEventArgs(UIElement.IsVisibleProperty, false, true));
      }
    }

    private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
      var isVisible = (bool)args.NewValue;
      if (isVisible)
      {
        // Removing before adding means repeated visible events never attach the handler twice, so
        // one navigation request runs one validation.
        _navigator.Requested -= Navigator_Requested;
        _navigator.Requested += Navigator_Requested;
      }
      else
        _navigator.Requested -= Navigator_Requested;
    }

    private void Navigator_Requested(object sender, NavigationCancelEventArgs args)
    {
      // The settings popup loses its item on every navigation request, including ones that are
      // then skipped or cancelled.
      SettingsPopup.DataContext = null;

      // Validation is skipped when another handler has already cancelled, when no payslip is
      // shown, when the control is hidden, or when the payslip is not open.
      if (args.Cancel || DataContext == null || !IsVisible || !Payslip.IsOpen)
        return;

      // A failed validation cancels the navigation, so the user stays on the payslip until its
      // inputs are valid.
      if (this.Validate(false) == false)
        args.Cancel = true;
    }

    public void Dispose()
    {
      Entities.AddedHourlyRate -= Entities_AddedHourlyRate;
      Entities.DeletedHourlyRate -= Entities_DeletedHourlyRate;
      Entities.AddedDailyRate -= Entities_AddedDailyRate;
      Entities.DeletedDailyRate -= Entities_DeletedDailyRate;
      Entities.AddedAdditionType -= Entities_AddedAdditionType;
      Entities.DeletedAdditionType -= Entities_DeletedAdditionType;
      Entities.AddedDeductionType -= Entities_AddedDeductionType;
      Entities.DeletedDeductionType -= Entities_DeletedDeductionType;
    }

    private void Entities_AddedHourlyRate(object sender, ItemEventArgs<HourlyRate> args)
    {
      // A rate is ignored when no payslip is shown, when it belongs to a different subcontractor,
      // or when it is tied to an employee; rates with no subcontractor are shared, so they are
      // accepted.
      if (Payslip == null || (args.Item.Subcontractor != null && args.Item.Subcontractor != Payslip.Subcontractor) || args.Item.Employee != null)
        return;

      // The bound collection is changed on the control's dispatcher thread; Invoke waits for that
      // change before the handler returns.
      Dispatcher.Invoke(() => {
        ((ObservableCollection<HourlyRate>)AdditionalHourlyRatesViewSource.Source).Add(args.Item);
      });
    }

    private void Entities_DeletedHourlyRate(object sender, ItemEventArgs<HourlyRate> args)
    {
      if (Payslip == null || (args.Item.Subcontractor != null && args.Item.Subcontractor != Payslip.Subcontractor) || args.Item.Employee != null)
        return;

      Dispatcher.Invoke(() => {
        ((ObservableCollection<HourlyRate>)AdditionalHourlyRatesViewSource.Source).Remove(args.Item);
      });
    }


    private void Entities_AddedDailyRate(object sender, ItemEventArgs<DailyRate> args)
    {
      if (Payslip == null || (args.Item.Subcontractor != null && args.Item.Subcontractor != Payslip.Subcontractor) || args.Item.Employee != null)
        return;

      Dispatcher.Invoke(() => {
        ((ObservableCollection<DailyRate>)AdditionalDailyRatesViewSource.Source).Add(args.Item);
      });
    }

    private void Entities_DeletedDailyRate(object sender, ItemEventArgs<DailyRate> args)
    {
      if (Payslip == null || (args.Item.Subcontractor != null && args.Item.Subcontractor != Payslip.Subcontractor) || args.Item.Employee != null)
        return;

      Dispatcher.Invoke(() => {
        ((ObservableCollection<DailyRate>)AdditionalDailyRatesViewSource.Source).Remove(args.Item);
      });
    }

    private void Entities_AddedAdditionType(object sender, ItemEventArgs<AdditionType> args)
    {
      // Type events are not filtered here; the view's IsAvailableToSubcontractors filter decides
      // whether the new type is shown.
      Dispatcher.Invoke(() => {
        ((ObservableCollection<AdditionType>)AdditionTypesViewSource.Source).Add(args.Item);
      });
    }

    private void Entities_DeletedAdditionType(object sender, ItemEventArgs<AdditionType> args)
    {
      Dispatcher.Invoke(() => {
        ((ObservableCollection<AdditionType>)AdditionTypesViewSource.Source).Remove(args.Item);
      });
    }

    private void Entities_AddedDeductionType(object sender, ItemEventArgs<DeductionType> args)
    {
      Dispatcher.Invoke(() => {
        ((ObservableCollection<DeductionType>)DeductionTypesViewSource.Source).Add(args.Item);
      });
    }

    private void Entities_DeletedDeductionType(object sender, ItemEventArgs<DeductionType> args)
    {
      Dispatcher.Invoke(() => {
        ((ObservableCollection<DeductionType>)DeductionTypesViewSource.Source).Remove(args.Item);
      });
    }

    private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
      // The old payslip's handlers are removed first, so a payslip that is no longer shown cannot
      // change this control's lists.
      if (args.OldValue is SubcontractorPayslip)
      {
        var payslip = (SubcontractorPayslip)args.OldValue;
        payslip.Calculated -= Payslip_Calculated;
        payslip.ItemAdded -= Payslip_ItemAdded;
        payslip.ItemRemoved -= Payslip_ItemRemoved;
      }

      // Always scroll to the top of the payslip when it is shown/updated.
      _scrollViewer.ScrollToTop();

      // With no payslip the lists keep their previous contents, but nothing is subscribed to
      // update them.
      if (Payslip == null)
        return;

      Payslip.Calculated += Payslip_Calculated;
      Payslip.ItemAdded += Payslip_ItemAdded;
      Payslip.ItemRemoved += Payslip_ItemRemoved;

      // The lists are rebuilt from scratch for the new payslip, then the totals and the header
      // line are refreshed.
      AddControlsForExistingItems();

      UpdateTotals();
      UpdateLine();
    }

    /// <summary>
    /// Calculated can lead to UpdateTotals, and the queued update calls Payslip.Calculate only
    /// through PayrollUI, so the flag check there stops repeated calls from stacking up.
    /// </summary>
    private void Payslip_Calculated(object sender, EventArgs args)
    {
      Dispatcher.Invoke(() => {
        UpdateTotals();
      });
    }

    private void Payslip_ItemAdded(object sender, ItemEventArgs<ISubcontractorPayslipItem> args)
    {
      Dispatcher.Invoke(() => {
        AddPayslipItem(args.Item);
      });
    }

    private void Payslip_ItemRemoved(object sender, ItemEventArgs<ISubcontractorPayslipItem> args)
    {
      Dispatcher.Invoke(() => {
        RemovePayslipItem(args.Item);
      });
    }

    private void AddControlsForExistingItems()
    {
      // AddPayslipItems ends by calling Payslip.Calculate; the flag stays set during the whole
      // rebuild so that call runs while calculation is disabled.
      Payslip.IsCalculationDisabled = true;

      ((ObservableCollection<ISubcontractorPayslipItem>)PaymentsViewSource.Source).Clear();
      ((ObservableCollection<ISubcontractorPayslipItem>)AdditionsAndDeductionsViewSource.Source).Clear();
      AddPayslipItems(Payslip.ISubcontractorPayslipItems);

      StandardHourlyRates.Clear();
      // The standard rate lists are built from the payslip's base rate; UserControl_TargetUpdated
      // later indexes these lists by position, so their order matters.
      foreach (var rate in PayrollUI.StandardHourlyRates(Payslip.HourlyRate))
        StandardHourlyRates.Add(rate);

      var additionalHourlyRates = (ObservableCollection<HourlyRate>)AdditionalHourlyRatesViewSource.Source;
      additionalHourlyRates.Clear();
      // The additional rates come from the entity store for this subcontractor and replace the
      // previous payslip's rates completely.
      foreach (var rate in PayrollUI.AdditionalHourlyRates(Payslip.Subcontractor, Entities))
        additionalHourlyRates.Add(rate);

      StandardDailyRates.Clear();
      foreach (var rate in PayrollUI.StandardDailyRates(Payslip.DailyRate))
        StandardDailyRates.Add(rate);

      var additionalDailyRates = (ObservableCollection<DailyRate>)AdditionalDailyRatesViewSource.Source;
      additionalDailyRates.Clear();
      foreach (var rate in PayrollUI.AdditionalDailyRates(Payslip.Subcontractor, Entities))
        additionalDailyRates.Add(rate);

      Payslip.IsCalculationDisabled = false;
    }

    private void UpdateTotals()
    {
      // When an update is already queued, this call is dropped; the queued update reads the
      // payslip when it runs, so it still picks up the latest values.
      if (_isUpdatingTotals)
        return;

      _isUpdatingTotals = true;

      // DataBind priority makes the totals update run after pending dispatcher work of higher
      // priority, and the flag is cleared only after the totals are written.
      Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.DataBind, new Action(() => {
        PayrollUI.UpdatePayslipCalculationTotals(Payslip, Totals, CumulativeTotals);
        _isUpdatingTotals = false;
      }));
    }

    private void NavigateToPayee_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      // The subcontractor id goes into the path instruction, for example
      // Cis/Subcontractors/Subcontractor[Id=7], which the subcontractor screen resolves.
      this.FindNavigator().Navigate(Dispatcher, string.Format("Cis/Subcontractors/Subcontractor[Id={0}]", Payslip.SubcontractorId));
    }

    private void EditPayslipSettings_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      // Pending changes are saved before the modal settings dialog opens on the same payslip.
      Entities.SaveChanges();

      // The title joins the trading name, the period type description and the end date, for
      // example "Acme - Payment Settings (Monthly Ending 5 April)".
      var dialog = new SubcontractorPayslipSettingsDialog { DataContext = Payslip, Title = string.Format("{0} - Payment Settings ({1} Ending {2})", Payslip.Subcontractor.TradingName, Payslip.TaxPeriodTypeId.GetDescription(), Payslip.TaxPeriodEndDate.ToString("d MMMM")), OwnerControl = this };
      // A string command parameter sets the dialog's starting path within its settings.
      if (args.Parameter is string)
        dialog.Path = (string)args.Parameter;

      if (!dialog.ShowDialog().GetValueOrDefault())
        return;

      // After the user confirms, each hourly and daily payment control reloads its departments,
      // because the dialog may have changed the settings they depend on.
      foreach (var hourlyPaymentControl in _paymentsItemsControl.FindVisualDescendants<HourlyPaymentControl>())
        hourlyPaymentControl.RefreshDepartments(false);
      foreach (var dailyPaymentControl in _paymentsItemsControl.FindVisualDescendants<DailyPaymentControl>())
        dailyPaymentControl.RefreshDepartments(false);
    }

    private void IPayslipItemSettings_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      ShowItemPopup((ToggleButton)args.OriginalSource, (IPayslipItem)args.Parameter);
    }

    public void ShowItemPopup(UIElement placementTarget, IPayslipItem dataContext)
    {
      // Each of the three actions is enabled again on every opening, so a setting left over from
      // an earlier popup does not carry over.
      SettingsPopup.IsMoveUpEnabled = true;
      SettingsPopup.IsMoveDownEnabled = true;
      SettingsPopup.IsDeleteEnabled = true;
      SettingsPopup.Show(placementTarget, dataContext);
    }

    private void PayslipControl_OnIPayslipItemMoved(object sender, RoutedEventArgs args)
    {
      // Moving an item changes its Order, and a sorted view only re-sorts when it is refreshed, so
      // both lists are refreshed.
      RefreshViewSources();
    }

    internal void RefreshViewSources()
    {
      PaymentsViewSource.View.Refresh();
      AdditionsAndDeductionsViewSource.View.Refresh();
    }

    private void AddPeriodPayment_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      // The new payment is created against the payslip; it is added to the lists when the payslip
      // raises ItemAdded, which calls AddPayslipItem.
      new PeriodPayment(Payslip);
    }

    private void AddDailyPayment_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      // A daily payment needs a rate, so when the payslip has none the user is asked for one
      // first; cancelling adds no payment.
      if (Payslip.DailyRate == 0m)
      {
        var promptDialog = new TextPromptDialog { Title = "Daily Rate" };
        promptDialog.Message = string.Format("Enter {0}'s standard daily rate.", Payslip.Subcontractor.TradingName);
        promptDialog.ValuePrefix = "£";
        promptDialog.ValueSuffix = "per day";
        // The pattern allows only digits with an optional decimal point, so "150.50" passes; ""
        // and "." also pass but fail TryParse, and the method then returns without adding a
        // payment.
        promptDialog.ValidationPattern = "^[0-9]*(\\.[0-9]*)?$";
        promptDialog.Owner = Window.GetWindow(this);

        if (!promptDialog.ShowDialog().GetValueOrDefault())
          return;

        decimal dailyRate;
        if (!Decimal.TryParse(promptDialog.Value, out dailyRate))
          return;

        Payslip.DailyRate = dailyRate;
      }

      new DailyPayment(Payslip);
    }

    private void AddHourlyPayment_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      // Same flow as daily payments: a zero hourly rate is filled in by prompting the user before
      // the payment is created.
      if (Payslip.HourlyRate == 0m)
      {
        var promptDialog = new TextPromptDialog { Title = "Hourly Rate" };
        promptDialog.Message = string.Format("Enter {0}'s standard hourly rate.", Payslip.Subcontractor.TradingName);
        promptDialog.ValuePrefix = "£";
        promptDialog.ValueSuffix = "per hour";
        promptDialog.ValidationPattern = "^[0-9]*(\\.[0-9]*)?$";
        promptDialog.Owner = Window.GetWindow(this);

        if (!promptDialog.ShowDialog().GetValueOrDefault())
          return;

        decimal hourlyRate;
        if (!Decimal.TryParse(promptDialog.Value, out hourlyRate))
          return;

        Payslip.HourlyRate = hourlyRate;
      }

      new HourlyPayment(Payslip);
    }

    private void AddPiecePayment_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      // The piece rate comes from the submenu items built in PieceOfWorkPayMenuItem_SubmenuOpened;
      // a missing or wrong parameter adds nothing.
      var rate = args.Parameter as PieceRate;
      if (rate == null)
        return;

      new PiecePayment(Payslip, rate);
    }

    private void CopyPayments_Executed(object sender, ExecutedRoutedEventArgs args)
    {
    }

    private void AddAddition_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      // Addition and deduction types come from the filtered popup lists; any other parameter is
      // ignored.
      if (args.Parameter is AdditionType)
        new Addition(Payslip, (AdditionType)args.Parameter);
    }

    private void AddDeduction_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      if (args.Parameter is DeductionType)
        new Deduction(Payslip, (DeductionType)args.Parameter);
    }

    private void AddPayslipItem(ISubcontractorPayslipItem item)
    {
      AddPayslipItems(new[] { item });
    }

    private void AddPayslipItems(IEnumerable<ISubcontractorPayslipItem> items)
    {
      // Each item goes to a list by its runtime type; items of any other type are not shown.
      foreach (var item in items)
        if (item is PeriodPayment || item is DailyPayment || item is HourlyPayment || item is PiecePayment)
          ((ObservableCollection<ISubcontractorPayslipItem>)PaymentsViewSource.Source).Add(item);
        else if (item is Addition || item is Deduction)
          ((ObservableCollection<ISubcontractorPayslipItem>)AdditionsAndDeductionsViewSource.Source).Add(item);

      // The additions and deductions picker closes whenever an item is added, so choosing a type
      // both adds the item and dismisses the popup.
      IsAdditionsAndDeductionsPopupOpen = false;

      // The payslip is recalculated once per batch, after all items are in the lists.
      Payslip.Calculate();
    }

    private void RemovePayslipItem(ISubcontractorPayslipItem item)
    {
      RemovePayslipItems(new[] { item });
    }

    private void RemovePayslipItems(IEnumerable<ISubcontractorPayslipItem> items)
    {
      foreach (var item in items)
        if (item is PeriodPayment || item is DailyPayment || item is HourlyPayment || item is PiecePayment)
          ((ObservableCollection<ISubcontractorPayslipItem>)PaymentsViewSource.Source).Remove(item);
        else if (item is Addition || item is Deduction)
          ((ObservableCollection<ISubcontractorPayslipItem>)AdditionsAndDeductionsViewSource.Source).Remove(item);

      // As with adding, one recalculation follows the whole batch of removals.
      Payslip.Calculate();
    }

    private void PaymentContextMenu_Opened(object sender, RoutedEventArgs args)
    {
    }

    private void PopulateCopyPaymentsMenu()
    {
    }

    private void HourlyPaymentControl_PopupOpened(object sender, RoutedEventArgs args)
    {
      // The event is marked handled so that no outer element acts on it as well, and the rate view
      // is refreshed so its sort order matches the latest rate changes.
      args.Handled = true;

      AdditionalHourlyRatesViewSource.View.Refresh();
    }

    private void DailyPaymentControl_PopupOpened(object sender, RoutedEventArgs args)
    {
      args.Handled = true;

      AdditionalDailyRatesViewSource.View.Refresh();
    }

    private void UserControl_TargetUpdated(object sender, DataTransferEventArgs args)
    {
      // When a payment control pushes a new standard rate, the seven standard entries are scaled
      // from it by position; a rate of 12 gives 12, 18, 15.999996, 15, 24, 36 and 48.
      if (args.OriginalSource is HourlyPaymentControl && args.Property == HourlyPaymentControl.StandardRateProperty)
      {
        // This relies on the list built in AddControlsForExistingItems holding at least seven
        // entries in this order; with fewer, the indexer throws.
        StandardHourlyRates[0].Rate = Payslip.HourlyRate;
        StandardHourlyRates[1].Rate = Payslip.HourlyRate * 1.5M;
        StandardHourlyRates[2].Rate = Payslip.HourlyRate * 1.333333M;
        StandardHourlyRates[3].Rate = Payslip.HourlyRate * 1.25M;
        StandardHourlyRates[4].Rate = Payslip.HourlyRate * 2M;
        StandardHourlyRates[5].Rate = Payslip.HourlyRate * 3M;
        StandardHourlyRates[6].Rate = Payslip.HourlyRate * 4M;
      }
      else if (args.OriginalSource is DailyPaymentControl && args.Property == DailyPaymentControl.StandardRateProperty)
      {
        // The daily list follows the same seven-position pattern; a daily rate of 100 gives 100,
        // 150, 133.3333, 125, 200, 300 and 400.
        StandardDailyRates[0].Rate = Payslip.DailyRate;
        StandardDailyRates[1].Rate = Payslip.DailyRate * 1.5M;
        StandardDailyRates[2].Rate = Payslip.DailyRate * 1.333333M;
        StandardDailyRates[3].Rate = Payslip.DailyRate * 1.25M;
        StandardDailyRates[4].Rate = Payslip.DailyRate * 2M;
        StandardDailyRates[5].Rate = Payslip.DailyRate * 3M;
        StandardDailyRates[6].Rate = Payslip.DailyRate * 4M;
      }
    }

    private void PieceOfWorkPayMenuItem_SubmenuOpened(object sender, RoutedEventArgs args)
    {
      var menuItem = sender as MenuItem;
      if (menuItem == null)
        return;

      // Remove piece rates added previously, keeping the last item
      if (menuItem.Items.Count > 1)
      {
        // Every Control before the last item is removed, including the separator added last time,
        // so each opening rebuilds the list instead of adding to it.
        var controls = menuItem.Items.OfType<Control>().ToList();
        foreach (var control in controls.Take(controls.Count - 1))
          menuItem.Items.Remove(control);
      }

      // Rates are sorted by descending name because each one is inserted at index 0, which
      // reverses them; names B then A end up as A, B, separator, then the original last item.
      var pieceRates = Entities.PieceRates.Where(e => e.IsAvailableToSubcontractors).OrderByDescending(e => e.Name).ToList();
      if (pieceRates.Count > 0)
      {
        // The separator is added only when there are rates, so that it sits between them and the
        // fixed last item.
        menuItem.Items.Insert(0, new Separator());

        foreach (var rate in pieceRates)
          menuItem.Items.Insert(0, new MenuItem { Header = rate.TitleForm, Command = Commands.AddPiecePayment, CommandParameter = rate });
      }
    }

    private void NavigateToPieceOfWorkRatesMenuItem_Click(object sender, RoutedEventArgs args)
    {
      var navigator = this.FindNavigator();
      navigator.Navigate(Dispatcher, "Employer/PieceRates");
    }

    private void AdditionsAndDeductionsPopup_Opened(object sender, EventArgs args)
    {
      // Refreshing runs the IsAvailableToSubcontractors filters again, so changes to that flag
      // show when the popup opens.
      AdditionTypesViewSource.View.Refresh();
      DeductionTypesViewSource.View.Refresh();
    }

    private void AdditionsAndDeductionsHyperlink_Click(object sender, RoutedEventArgs args)
    {
      IsAdditionsAndDeductionsPopupOpen = true;
    }

    #region INavigationPathHandler Members

    void INavigationPathHandler.Navigate(NavigationPath navigationPath)
    {
      // Each path that cannot be resolved clears the DataContext, which unhooks the previous
      // payslip and leaves the control empty.
      if (!navigationPath.HasInstructions())
      {
        DataContext = null;
        return;
      }

      var instruction = navigationPath.Instructions[0];

      // Only a first instruction named Subcontractor that carries an Id is accepted.
      if (instruction.Name != "Subcontractor" || !instruction.HasParameter("Id"))
      {
        DataContext = null;
        return;
      }

      // The Id must be an integer, since Int32.Parse throws on any other text.
      int subcontractorId = Int32.Parse(instruction["Id"]);
      var subcontractor = Entities.Subcontractors.FirstOrDefault(e => e.Id == subcontractorId);
      if (subcontractor == null)
      {
        DataContext = null;
        return;
      }

      // The tax period comes from the PaymentsControl that contains this control; if it has no
      // period, nothing is shown.
      var taxPeriod = this.FindAncestor<PaymentsControl>().Period;
      if (taxPeriod == null)
      {
        DataContext = null;
        return;
      }

      // Setting DataContext to the new payslip starts UserControl_DataContextChanged, which
      // subscribes to the payslip and builds the lists.
      DataContext = subcontractor.CreatePayslip(taxPeriod);
    }

    #endregion

    private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs args)
    {
      // The line's position depends on the scroll offset, so it is recalculated on every scroll
      // change.
      UpdateLine();
    }

    private void UpdateLine()
    {
      // The top margin is the title's bottom edge, measured in the notifications panel, less the
      // scroll offset, with a minimum of 1: a title at 40 with height 30 gives 20 at offset 50 and
      // 1 at offset 100.
      _line.Margin = new Thickness(0, Math.Max(1, _titleTextBlock.TransformToAncestor(_notificationsPanel).Transform(new Point(0, 0)).Y + _titleTextBlock.ActualHeight - _scrollViewer.VerticalOffset), 120, 0);
    }
  }
}
