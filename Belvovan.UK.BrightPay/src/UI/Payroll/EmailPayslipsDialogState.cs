/*
 * Tracks the email payslips dialog from idle through sending to sent or error.
 */
namespace Belvovan.UK.BrightPay.UI.Payroll
{
    public enum EmailPayslipsDialogState
    {
        Idle,
        Sending,
        Error,
        Sent
    }
}
