using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI.Employees;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
  /// <summary>
  /// The collapsible settings view linked to an <see cref="IPayslipOrEmployee"/> such as an <see cref="Employee"/> or <see cref="Payslip"/>.
  /// </summary>
  public partial class IPayslipOrEmployeeSettingsControl : UserControl
  {
    #region Dependency Properties
    /// <summary>
    /// Identifies the Title dependency property.
    /// </summary>
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(IPayslipOrEmployeeSettingsControl));

    /// <summary>
    /// Gets or sets the label which describes what all the settings are about, e.g. "employee settings" or "payslip settings".
    /// </summary>
    /// <value>The title.</value>
    public string Title
    {
      get { return (string)GetValue(TitleProperty); }
      set { SetValue(TitleProperty, value); }
    }

    /// <summary>
    /// Identifies the IsOffPayroll dependency property.
    /// </summary>
    public static readonly DependencyProperty IsOffPayrollProperty = DependencyProperty.Register("IsOffPayroll", typeof(bool), typeof(IPayslipOrEmployeeSettingsControl));

    /// <summary>
    /// Gets or sets whether the payee is an "off-payroll" worker.
    /// </summary>
    public bool IsOffPayroll
    {
      get { return (bool)GetValue(IsOffPayrollProperty); }
      set { SetValue(IsOffPayrollProperty, value); }
    }
    #endregion Dependency Properties

    #region Properties
    private IPayslipOrEmployee PayslipOrEmployee
    {
      get
      {
        return (IPayslipOrEmployee)DataContext;
      }
    }
    #endregion Properties

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="IPayslipOrEmployeeSettingsControl"/> class.
    /// </summary>
    public IPayslipOrEmployeeSettingsControl()
    {
      InitializeComponent();
    }
    #endregion Constructor

    #region Event handlers
    private void NationalInsuranceTableButton_Click(object sender, System.EventArgs args)
    {
      OpenNationalInsuranceTableDialog();
    }

    private void NationalInsuranceTableTextBox_PreviewMouseDown(object sender, MouseButtonEventArgs args)
    {
      // The mouse down is always handled so the text box never takes the click itself. The dialog
      // opens only while the payslip or employee is open.
      args.Handled = true;
      if (PayslipOrEmployee.IsOpen == false) return;
      OpenNationalInsuranceTableDialog();
    }

    private void OpenNationalInsuranceTableDialog()
    {
      var dialog = new NationalInsuranceTableDialog { DataContext = DataContext, OwnerControl = this };

      // A cancelled dialog leaves everything as it was.
      if (dialog.ShowDialog() != true) return;
      // The refresh is skipped when the owning window is no longer active.
      if (!Window.GetWindow(this).IsActive) return;
      // The nearest tracking ancestor re-reads its data context so changes made in the dialog are
      // shown. Without such an ancestor, nothing is refreshed.
      var bindingStateTrackingAncestor = this.FindAncestor<BindingStateTrackingUserControl>();
      if (bindingStateTrackingAncestor != null)
      {
        bindingStateTrackingAncestor.OnDataContextChanged();
      }
    }

    private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
    {
      // A payslip takes the off-payroll flag from its employee. With no employee, the binding is
      // cleared and IsOffPayroll returns to its default of false.
      if (args.NewValue is Employee employee || args.NewValue is Payslip payslip && (employee = payslip.Employee) != null)
      {
        SetBinding(IsOffPayrollProperty, new Binding("IsOffPayrollWorker") { Source = employee, Mode = BindingMode.OneWay });
      }
      else
      {
        BindingOperations.ClearBinding(this, IsOffPayrollProperty);
      }
    }
    #endregion Event handlers
  }
}
