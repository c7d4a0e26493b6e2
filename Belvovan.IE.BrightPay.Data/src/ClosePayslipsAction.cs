/*
 * Three modes for closing payslips, numbered 0 to 2 implicitly.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public enum ClosePayslipsAction
    {
        Normal,

        ResetSchedule,

        FastForward
    }
}
