/*
 * Option tile preset with a Letter button wired to AeBeginCanEnrolLetter, which
 * StatusWithOptInOrJoinActionsControl binds to its letter action. It is the only preset here that
 * sets no Title or Description.
 */
namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.OptionControls
{
  public class CanEnrolLetterOptionControl : OptionControl
  {
    // ==============================================================================================================
    // Constructors
    // ==============================================================================================================

    public CanEnrolLetterOptionControl()
    {
      ButtonLabel = "Letter";
      Command = Commands.AeBeginCanEnrolLetter;
    }
  }
}
