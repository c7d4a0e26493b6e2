using System.Windows;
using Belvovan.UK.BrightPay.Controls;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
  /// <summary>
  /// The view for an <see cref="Belvovan.UK.BrightPay.Data.IPayslipOrEmployee"/>'s prevoius employment.
  /// </summary>
  public partial class IPayslipOrEmployeePreviousEmploymentControl : UserControl
  {
    #region Dependency Properties
    /// <summary>
    /// Identifies the Label dependency property.
    /// </summary>
    public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(IPayslipOrEmployeePreviousEmploymentControl), new PropertyMetadata("Previous employment"));

    /// <summary>
    /// Gets or sets the description text beside the details.
    /// </summary>
    public string Label
    {
      // The label defaults to "Previous employment" when it is not set.
      get { return (string)GetValue(LabelProperty); }
      set { SetValue(LabelProperty, value); }
    }
    #endregion Dependency Properties

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the <see cref="IPayslipOrEmployeePreviousEmploymentControl"/> class.
    /// </summary>
    public IPayslipOrEmployeePreviousEmploymentControl()
    {
      InitializeComponent();
    }
    #endregion Constructor
  }
}
