using System.Windows.Controls;

namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips
{
  /// <summary>
  /// Interaction logic for PayslipRpnStatusControl.xaml
  /// </summary>
  public partial class PayslipRpnStatusControl : UserControl
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public PayslipRpnStatusControl()
    {
      InitializeComponent();
    }

    #endregion
  }
}
