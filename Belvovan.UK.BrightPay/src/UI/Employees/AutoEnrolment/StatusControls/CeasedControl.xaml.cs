/*
 * Status view that only loads its markup; all behaviour comes from
 * StatusWithReassessActionsControl.
 */
namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
  public partial class CeasedControl : StatusWithReassessActionsControl
  {
    public CeasedControl()
    {
      InitializeComponent();
    }
  }
}
