/*
 * Option tile preset for marking the employee exempt from automatic enrolment. It fixes the title,
 * description and Exempt label, and wires the button to AeBeginExempt.
 */
namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.OptionControls
{
  public class ExemptOptionControl : OptionControl
  {
    // ==============================================================================================================
    // Constructors
    // ==============================================================================================================

    public ExemptOptionControl()
    {
      Title = "Mark as exempt from enrolment";
      Description = "Select this option if the employee is exempt or otherwise excluded from automatic enrolment.";
      ButtonLabel = "Exempt";
      Command = Commands.AeBeginExempt;
    }
  }
}
