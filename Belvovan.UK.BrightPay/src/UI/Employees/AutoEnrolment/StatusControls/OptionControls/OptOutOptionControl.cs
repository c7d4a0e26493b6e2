/*
 * Option tile preset for opting the employee out of auto enrolment. It fixes the title,
 * description and Opt out label, and wires the button to AeBeginOptOut.
 */
namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.OptionControls
{
  public class OptOutOptionControl : OptionControl
  {
    // ==============================================================================================================
    // Constructors
    // ==============================================================================================================

    public OptOutOptionControl()
    {
      Title = "Opt out of auto enrolment";
      Description = "Select this option if you or your pension provider receive an opt-out notice.";
      ButtonLabel = "Opt out";
      Command = Commands.AeBeginOptOut;
    }
  }
}
