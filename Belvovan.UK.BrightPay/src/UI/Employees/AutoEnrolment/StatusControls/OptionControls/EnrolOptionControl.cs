/*
 * Option tile preset for enrolling the employee in a qualifying scheme. It fixes the title,
 * description and Enrol label, and wires the button to AeBeginEnrol.
 */
namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.OptionControls
{
  public class EnrolOptionControl : OptionControl
  {
    // ==============================================================================================================
    // Constructors
    // ==============================================================================================================

    public EnrolOptionControl()
    {
      Title = "Enrol in a qualifying scheme";
      Description = "Select this option to choose a pension scheme in which to enrol this employee.";
      ButtonLabel = "Enrol";
      Command = Commands.AeBeginEnrol;
    }
  }
}
