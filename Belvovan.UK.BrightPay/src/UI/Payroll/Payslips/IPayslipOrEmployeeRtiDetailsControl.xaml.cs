using System.Linq;
using System.Windows;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
  /// <summary>
  /// The view for an <see cref="IPayslipOrEmployee"/>'s RTI details.
  /// </summary>
  public partial class IPayslipOrEmployeeRtiDetailsControl : System.Windows.Controls.UserControl
  {
    #region Dependency Properties
    /// <summary>
    /// Identifies the Employee dependency property.
    /// </summary>
    public static readonly DependencyProperty EmployeeProperty = DependencyProperty.Register("Employee", typeof(Employee), typeof(IPayslipOrEmployeeRtiDetailsControl));

    /// <summary>
    /// Gets or sets the employee whose details are shown.
    /// </summary>
    public Employee Employee
    {
      get { return (Employee)GetValue(EmployeeProperty); }
      set { SetValue(EmployeeProperty, value); }
    }

    /// <summary>
    /// Identifies the IsHoursWorkedStatusVisible dependency property.
    /// </summary>
    public static readonly DependencyProperty IsHoursWorkedStatusVisibleProperty = DependencyProperty.Register("IsHoursWorkedStatusVisible", typeof(bool), typeof(IPayslipOrEmployeeRtiDetailsControl), new PropertyMetadata(true));

    /// <summary>
    /// Gets or sets whether the hours worked status part of this instance is visible.
    /// </summary>
    public bool IsHoursWorkedStatusVisible
    {
      // This property and the other visibility properties default to true.
      get { return (bool)GetValue(IsHoursWorkedStatusVisibleProperty); }
      set { SetValue(IsHoursWorkedStatusVisibleProperty, value); }
    }

    /// <summary>
    /// Identifies the IsFpsPaymentFrequencyVisible dependency property.
    /// </summary>
    public static readonly DependencyProperty IsFpsPaymentFrequencyVisibleProperty = DependencyProperty.Register("IsFpsPaymentFrequencyVisible", typeof(bool), typeof(IPayslipOrEmployeeRtiDetailsControl), new PropertyMetadata(true));

    /// <summary>
    /// Gets or sets whether the FPS payment frequency part of this instance is visible.
    /// </summary>
    public bool IsFpsPaymentFrequencyVisible
    {
      get { return (bool)GetValue(IsFpsPaymentFrequencyVisibleProperty); }
      set { SetValue(IsFpsPaymentFrequencyVisibleProperty, value); }
    }

    /// <summary>
    /// Identifies the IsPresenceVisible dependency property.
    /// </summary>
    public static readonly DependencyProperty IsPresenceVisibleProperty = DependencyProperty.Register("IsPresenceVisible", typeof(bool), typeof(IPayslipOrEmployeeRtiDetailsControl), new PropertyMetadata(true));

    /// <summary>
    /// Gets or sets whether the presence "on strike?" and "away from work?" part of this instance is visible.
    /// </summary>
    public bool IsPresenceVisible
    {
      get { return (bool)GetValue(IsPresenceVisibleProperty); }
      set { SetValue(IsPresenceVisibleProperty, value); }
    }

    /// <summary>
    /// Identifies the OnStrikeDescription dependency property.
    /// </summary>
    public static readonly DependencyProperty OnStrikeDescriptionProperty = DependencyProperty.Register("OnStrikeDescription", typeof(string), typeof(IPayslipOrEmployeeRtiDetailsControl));

    /// <summary>
    /// Gets the description for whether this instance is on strike.
    /// </summary>
    public string OnStrikeDescription
    {
      get { return (string)GetValue(OnStrikeDescriptionProperty); }
      set { SetValue(OnStrikeDescriptionProperty, value); }
    }

    /// <summary>
    /// Identifies the AbsentDescription dependency property.
    /// </summary>
    public static readonly DependencyProperty AbsentDescriptionProperty = DependencyProperty.Register("AbsentDescription", typeof(string), typeof(IPayslipOrEmployeeRtiDetailsControl));

    /// <summary>
    /// Gets the description for whether this instance is away from work, either due to absence or unpaid leave.
    /// </summary>
    public string AbsentDescription
    {
      get { return (string)GetValue(AbsentDescriptionProperty); }
      set { SetValue(AbsentDescriptionProperty, value); }
    }
    #endregion Dependency Properties

    #region Properties
    private IPayslipOrEmployee PayslipOrEmployee
    {
      get
      {
        // This is a direct cast, so a data context that is not an IPayslipOrEmployee throws here
        // instead of giving null.
        return (IPayslipOrEmployee)DataContext;
      }
    }
    #endregion Properties

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="IPayslipOrEmployeeRtiDetailsControl"/> class.
    /// </summary>
    public IPayslipOrEmployeeRtiDetailsControl()
    {
      InitializeComponent();
    }
    #endregion Constructor

    #region Event handlers
    /// <summary>
    /// Called when this instance's <see cref="FrameworkElement.DataContext"/> changes.
    /// </summary>
    /// <param name="sender">The instance containing the event data.</param>
    /// <param name="args">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
      // A null data context leaves Employee and both descriptions holding their previous values.
      if (args.NewValue == null) return;
      // A payslip shows its own employee. Any other data context is cast to Employee and must be
      // one.
      Employee = PayslipOrEmployee is Payslip ? ((Payslip)PayslipOrEmployee).Employee : (Employee)PayslipOrEmployee;

      // The strike and absence descriptions are set only when the presence part is visible and the
      // data context is a payslip. Otherwise they keep their earlier values.
      if (IsPresenceVisible == false) return;
      if (!(DataContext is Payslip payslip)) return;

      // Only the days in the payslip's period count. Any strike day gives "Yes" for on strike, and
      // any unpaid leave or absent day gives "Yes" for away from work.
      OnStrikeDescription = payslip.Employee.GetDays(payslip.Period).Any(e => e.IsStrike) ? "Yes" : "No";
      AbsentDescription = payslip.Employee.GetDays(payslip.Period).Any(e => e.IsUnpaidLeave || e.IsAbsent) ? "Yes" : "No";
    }
    #endregion Event handlers
  }
}
