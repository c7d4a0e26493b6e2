/*
 * Option tile preset for the postponement letter. It fixes the title, description and Letter
 * label, and wires the button to AeBeginPostponedLetter.
 */
namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.OptionControls
{
  public class PostponedLetterOptionControl : OptionControl
  {
    // ==============================================================================================================
    // Constructors
    // ==============================================================================================================

    public PostponedLetterOptionControl()
    {
      Title = "Create/send post-ponement letter";
      Description = "If you use postponement, you must provide the employee with a postponement letter.";
      ButtonLabel = "Letter";
      Command = Commands.AeBeginPostponedLetter;
    }
  }
}
