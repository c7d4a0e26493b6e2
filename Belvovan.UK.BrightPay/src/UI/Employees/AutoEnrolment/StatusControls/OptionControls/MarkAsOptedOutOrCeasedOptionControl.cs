/*
 * Option tile preset for recording an opt-out or ceased membership that has already happened. It
 * fixes the title, description and Go label, and wires the button to
 * AeBeginMarkAsOptedOutOrCeased.
 */
namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.OptionControls
{
  public class MarkAsOptedOutOrCeasedOptionControl : OptionControl
  {
    // ==============================================================================================================
    // Constructors
    // ==============================================================================================================

    public MarkAsOptedOutOrCeasedOptionControl() { Title = "Mark as opted-out or ceased";
      Description = "Select this option if employee has already opted out of or ceased scheme membership.";
      ButtonLabel = "Go";
      Command = Commands.AeBeginMarkAsOptedOutOrCeased;
    }
  }
}
