/*
 * Presents one hourly payment on a payslip and lets the user pick its rate and department. When
 * the data context changes, a closed statement only gets a department summary. An open statement
 * gets one-way bindings to the statement's HourlyRate and, when there are several department
 * associations, to the first association's Weighting. Updates from those bindings arrive through
 * UserControl_TargetUpdated, which recalculates the payment or rereads the department weightings.
 * Choosing a department in the combo box sets that association's weighting to 1, and
 * RefreshDepartments detaches that handler while it changes the selection itself.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Support;
using Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
  /// <summary>
  /// The view for an <see cref="HourlyPayment"/>.
  /// </summary>
  public partial class HourlyPaymentControl : Belvovan.UK.BrightPay.Controls.UserControl, IExpendablePayslipItemControl
  {
    #region Routed Events
    /// <summary>
    /// Identifies the PopupOpened routed event.
    /// </summary>
    public static readonly RoutedEvent PopupOpenedEvent = EventManager.RegisterRoutedEvent("PopupOpened", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HourlyPaymentControl));

    /// <summary>
    /// Identifies the PopupOpened routed event raised when the payslip item control's popup has opened.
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
    #endregion Routed Event

    #region Dependency Properties
    /// <summary>
    /// Identifies the Is Popup Open dependency property.
    /// </summary>
    public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(HourlyPaymentControl));

    /// <summary>
    /// Gets or sets whether this instance's popup is open, which displays the dialog that allows selecting an hourly rate.
    /// </summary>
    /// <value><c>true</c> to let this instance's popup to open; otherwise, <c>false</c>.</value>
    public bool IsPopupOpen
    {
      get { return (bool)GetValue(IsPopupOpenProperty); }
      set { SetValue(IsPopupOpenProperty, value); }
    }

    /// <summary>
    /// Identifies the AreDepartmentsRelevant dependency property.
    /// </summary>
    public static readonly DependencyProperty AreDepartmentsRelevantProperty = DependencyProperty.Register("AreDepartmentsRelevant", typeof(bool), typeof(HourlyPaymentControl));

    /// <summary>
    /// Gets or sets whether this instance's <see cref="Department"/>s are to be highlighted, because they are relevant, i.e.
    /// there is more than one department so specific work rates are needed.
    /// </summary>
    /// <value><c>true</c> to highlight this instance's <see cref="Department"/>s; otherwise, <c>false</c>.</value>
    public bool AreDepartmentsRelevant
    {
      get { return (bool)GetValue(AreDepartmentsRelevantProperty); }
      set { SetValue(AreDepartmentsRelevantProperty, value); }
    }

    /// <summary>
    /// Identifies the DepartmentSummary dependency property.
    /// </summary>
    public static readonly DependencyProperty DepartmentSummaryProperty = DependencyProperty.Register("DepartmentSummary", typeof(string), typeof(HourlyPaymentControl));

    /// <summary>
    /// Gets or sets a string describing which <see cref="Department"/>s this instance is associated with.
    /// </summary>
    public string DepartmentSummary
    {
      get { return (string)GetValue(DepartmentSummaryProperty); }
      set { SetValue(DepartmentSummaryProperty, value); }
    }

    /// <summary>
    /// Identifies the StandardRate dependency property.
    /// </summary>
    public static readonly DependencyProperty StandardRateProperty = DependencyProperty.Register("StandardRate", typeof(decimal), typeof(HourlyPaymentControl));

    /// <summary>
    /// Gets the standard, i.e. non-multiplied, rate of this instance.
    /// </summary>
    public decimal StandardRate
    {
      get { return (decimal)GetValue(StandardRateProperty); }
      set { SetValue(StandardRateProperty, value); }
    }
    #endregion Dependency Properties

    #region Properties
    /// <summary>
    /// Gets the hourly payment in the data context.
    /// </summary>
    /// <value>The hourly payment.</value>
    public HourlyPayment HourlyPayment
    {
      get
      {
        return DataContext as HourlyPayment;
      }
    }
    #endregion Properties

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="HourlyPaymentControl"/> class.
    /// </summary>
    public HourlyPaymentControl()
    {
      InitializeComponent();
    }
    #endregion Constructor

    #region Event handlers
    private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
      // Only an HourlyPayment attached to a statement is handled; anything else leaves the
      // control's bound and summary state as it was.
      if (DataContext == null || !(DataContext is HourlyPayment) || HourlyPayment.Statement == null) return;
      // For a closed statement no bindings are made, so rate and weighting changes are not
      // tracked; only the summary text is produced.
      if (!HourlyPayment.Statement.IsOpen)
      {
        if (HourlyPayment.DepartmentAssociations.Count > 1)
        {
          var firstExactDepartmentAssociation = HourlyPayment.DepartmentAssociations.FirstOrDefault(e => e.Weighting == 1.0M);
          DepartmentSummary = firstExactDepartmentAssociation != null ? "in " + firstExactDepartmentAssociation.Department.Name : " in multiple departments";
        }
        else
        {
          DepartmentSummary = null;
        }

        return;
      }

      // NotifyOnTargetUpdated raises TargetUpdated each time the statement's HourlyRate changes;
      // UserControl_TargetUpdated then recalculates payments that use the standard rate.
      SetBinding(StandardRateProperty, new Binding { Source = HourlyPayment.Statement, Path = new PropertyPath("HourlyRate"), Mode = BindingMode.OneWay, NotifyOnTargetUpdated = true });
      if (HourlyPayment.DepartmentAssociations.Count > 1)
      {
        // Tag is only a change signal: its value is never read, and a change in the first
        // association's Weighting makes UserControl_TargetUpdated schedule a weightings-only
        // refresh.
        SetBinding(TagProperty, new Binding("Weighting")
        {
          Source = HourlyPayment.DepartmentAssociations.First(),
          NotifyOnTargetUpdated = true,
          Mode = BindingMode.OneWay
        });
      }

      RefreshDepartments();

      // For a newly added payment, focusing and selecting the text is queued at Background
      // priority so it runs after the current data-context change has finished.
      if (HourlyPayment.EntityState == EntityState.Added)
      {
        Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
        {
          _textBox.Focus();
          _textBox.SelectAll();
        }));
      }
    }

    /// <summary>
    /// A null parameter means "multiple of the standard rate": the dialog supplies the multiplier,
    /// and the rate id and custom fields are cleared so only the standard rate and multiplier
    /// define the payment. The popup closes even if the dialog is cancelled.
    /// </summary>
    private void SelectIRate_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      args.Handled = true;
      var irate = args.Parameter as IRate;

      if (irate == null)
      {
        var dialog = new RateMultiplierDialog(HourlyPayment) { Owner = Window.GetWindow(this) };
        if (dialog.ShowDialog() == true)
        {
          HourlyPayment.IsUsingStandardRate = true;
          HourlyPayment.Multiplier = dialog.Multiplier;
          HourlyPayment.HourlyRateId = null;
          HourlyPayment.CustomRate = null;
          HourlyPayment.CustomDescription = null;
          HourlyPayment.CustomIsOvertime = null;
        }
      }
      else
      {
        PayslipPaymentUI.UpdateHourlyPayment(HourlyPayment, irate);
      }

      IsPopupOpen = false;
    }

    private void AddHourlyRate_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      // The payee is the payslip's employee, else the subcontractor payslip's subcontractor; with
      // neither, nothing happens.
      var payee = HourlyPayment.Payslip != null ? (IPayee)HourlyPayment.Payslip.Employee : HourlyPayment.SubcontractorPayslip != null ? (IPayee)HourlyPayment.SubcontractorPayslip.Subcontractor : null;
      if (payee == null) return;
      var hourlyRate = new HourlyRate();
      // A payment with a custom rate pre-fills the new rate's description, rate and overtime flag,
      // so the dialog can turn the one-off rate into a saved one.
      if (HourlyPayment.CustomRate != null)
      {
        hourlyRate.Description = HourlyPayment.CustomDescription;
        hourlyRate.Rate = (decimal)HourlyPayment.CustomRate;
        hourlyRate.IsOvertime = HourlyPayment.CustomIsOvertime.GetValueOrDefault();
      }

      var dialog = new HourlyRateDialog(payee) { DataContext = hourlyRate, Owner = Window.GetWindow(this) };
      if (dialog.ShowDialog() == true)
      {
        // Calculation is suspended while several properties change, then run once after all of
        // them are set.
        HourlyPayment.DisableCalculation = true;
        // A custom rate stays on the payment only, in the Custom fields. Otherwise the rate is
        // added to the entity set and linked, and the Custom fields are cleared. Changes are saved
        // in both cases.
        if (hourlyRate.IsCustom)
        {
          HourlyPayment.IsUsingStandardRate = false;
          HourlyPayment.Multiplier = 1M;
          HourlyPayment.HourlyRateId = null;
          HourlyPayment.UseRateSettings(hourlyRate);
          HourlyPayment.CustomRate = hourlyRate.Rate;
          HourlyPayment.CustomDescription = hourlyRate.Description;
          HourlyPayment.CustomIsOvertime = hourlyRate.IsOvertime;
        }
        else
        {
          Entities.HourlyRates.AddObject(hourlyRate);
          HourlyPayment.IsUsingStandardRate = false;
          HourlyPayment.Multiplier = 1M;
          HourlyPayment.HourlyRate = hourlyRate;
          HourlyPayment.UseRateSettings(hourlyRate);
          HourlyPayment.CustomRate = null;
          HourlyPayment.CustomDescription = null;
          HourlyPayment.CustomIsOvertime = null;
        }

        HourlyPayment.DisableCalculation = false;
        HourlyPayment.Calculate();

        Entities.SaveChanges();
      }
    }

    private void UserControl_TargetUpdated(object sender, DataTransferEventArgs args)
    {
      if (HourlyPayment == null) return;
      if (args.Property == StandardRateProperty)
      {
        // A payment using its own rate is unaffected by the statement's standard rate, so it is
        // not recalculated.
        if (!HourlyPayment.IsUsingStandardRate) return;
        HourlyPayment.Calculate();
      }
      else if (args.Property == TagProperty)
      {
        // Deferred so the weighting change finishes before the combo box and summary are reread;
        // the item list is kept, since only weightings changed.
        Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => RefreshDepartments(true)));
      }
    }

    /// <summary>
    /// Rebuilds the department list (unless isWeightingsOnly) and picks the selection from the
    /// weightings. With weightings A = 1.0 and B = 0, A is selected and the summary is "in A". With
    /// 0.5 and 0.5, nothing is selected and the summary is "in multiple departments". With one
    /// association or none, the departments are marked not relevant and the summary is cleared.
    /// </summary>
    internal void RefreshDepartments(bool isWeightingsOnly = false)
    {
      if (!(DataContext is HourlyPayment)) return;
      // Detached so the selection changes below do not run DepartmentComboBox_SelectionChanged and
      // overwrite a weighting. It is reattached only when there are several associations.
      DepartmentComboBox.SelectionChanged -= DepartmentComboBox_SelectionChanged;
      var associations = HourlyPayment.DepartmentAssociations;
      if (associations.Count > 1)
      {
        if (!isWeightingsOnly)
        {
          var departments = associations.Select(e => e.Department).OrderBy(e => e.Name).ToList();
          DepartmentComboBox.ItemsSource = departments;
        }

        var exactDepartmentAssociation = HourlyPayment.DepartmentAssociations.FirstOrDefault(e => e.Weighting == 1.0M);
        if (exactDepartmentAssociation != null)
        {
          DepartmentComboBox.SelectedItem = exactDepartmentAssociation.Department;
          DepartmentSummary = "in " + exactDepartmentAssociation.Department.Name;
        }
        else
        {
          DepartmentComboBox.SelectedIndex = -1;
          DepartmentSummary = "in multiple departments";
        }

        DepartmentComboBox.SelectionChanged += DepartmentComboBox_SelectionChanged;
        AreDepartmentsRelevant = true;
      }
      else
      {
        AreDepartmentsRelevant = false;
        DepartmentSummary = null;
      }
    }

    private void DepartmentComboBox_SelectionChanged(object sender, SelectionChangedEventArgs args)
    {
      // The Tag binding is cleared first so that writing the weighting does not queue a refresh
      // from UserControl_TargetUpdated; it is rebound at the end.
      BindingOperations.ClearBinding(this, TagProperty);
      var exactDepartmentAssociation = HourlyPayment.DepartmentAssociations.First(e => e.Department == (Department)DepartmentComboBox.SelectedItem);
      if (exactDepartmentAssociation != null)
      {
        // Only the chosen association's weighting is set here; the other associations' weightings
        // are not touched by this method.
        exactDepartmentAssociation.Weighting = 1.0M;
      }
      DepartmentSummary = " in " + ((Department)DepartmentComboBox.SelectedItem).Name;
      if (HourlyPayment.DepartmentAssociations.Count > 1)
      {
        SetBinding(TagProperty, new Binding("Weighting")
        {
          Source = HourlyPayment.DepartmentAssociations.First(),
          NotifyOnTargetUpdated = true,
          Mode = BindingMode.OneWay
        });
      }
    }

    private void Popup_Opened(object sender, EventArgs args)
    {
      RaiseEvent(new RoutedEventArgs(PopupOpenedEvent));
    }

    /// <summary>
    /// A payment whose amount is zero counts as expendable.
    /// </summary>
    public bool IsExpendable()
    {
      return HourlyPayment.Amount == 0;
    }

    private void Hyperlink_Click(object sender, RoutedEventArgs args)
    {
      // Opening the popup shows the rate choices; Popup_Opened then raises PopupOpened, which
      // bubbles to ancestors.
      IsPopupOpen = true;
    }
    #endregion Event handlers
  }
}
