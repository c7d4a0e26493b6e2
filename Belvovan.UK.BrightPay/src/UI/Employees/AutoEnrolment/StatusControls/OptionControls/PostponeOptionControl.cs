/*
 * Option tile preset for postponing assessment. Its button raises AeBeginPostpone, which
 * StatusWithPostponeActionsControl binds to open its postpone action.
 */
namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.OptionControls
{
  public class PostponeOptionControl : OptionControl
  {
    // ==============================================================================================================
    // Constructors
    // ==============================================================================================================

    public PostponeOptionControl()
    {
      Title = "Postpone assessment";
      Description = "Select this option to defer assessment of this employee for up to three months.";
      ButtonLabel = "Postpone";
      Command = Commands.AeBeginPostpone;
    }
  }
}
