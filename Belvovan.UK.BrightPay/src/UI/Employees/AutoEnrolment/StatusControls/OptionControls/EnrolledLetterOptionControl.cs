/*
 * Option tile preset for creating or sending the enrolment letter. It fixes the title, description
 * and Letter label, and wires the button to AeBeginEnrolledLetter.
 */
namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.OptionControls
{
  public class EnrolledLetterOptionControl : OptionControl
  {
    // ==============================================================================================================
    // Constructors
    // ==============================================================================================================

    public EnrolledLetterOptionControl()
    {
      Title = "Create/send enrolment letter";
      Description = "Select this option to tell the employee that he/she has been enrolled.";
      ButtonLabel = "Letter";
      Command = Commands.AeBeginEnrolledLetter;
    }
  }
}
