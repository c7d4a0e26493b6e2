/*
 * States of the P35 dialog, including choosing employees to send or print.
 */
namespace Belvovan.UK.BrightPay.UI.Hmrc
{
    public enum P35DialogState
    {
        Normal,
        SelectingEmployeesToSend,
        Sending,
        SelectingEmployeesToPrint
    }
}
