/*
 * Option tile preset for ceasing active membership. It supplies fixed title, description and
 * button text, and wires the button to the AeBeginCease command.
 */
namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.OptionControls
{
  public class CeaseOptionControl : OptionControl
  {
    // ==============================================================================================================
    // Constructors
    // ==============================================================================================================

    public CeaseOptionControl()
    {
      Title = "Cease active membership";
      Description = "Select this option if the employee wishes to stop pension deductions.";
      ButtonLabel = "Cease";
      Command = Commands.AeBeginCease;
    }
  }
}
