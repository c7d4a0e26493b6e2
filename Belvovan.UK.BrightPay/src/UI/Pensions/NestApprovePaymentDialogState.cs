/*
 * States of a NEST payment approval dialog, from idle through polling to accepted, rejected or
 * error.
 */
namespace Belvovan.UK.BrightPay.UI.Pensions
{
    public enum NestApprovePaymentDialogState
    {
        Idle,
        Sending,
        Polling,
        Checking,
        Accepted,
        Rejected,
        AuthenticationError,
        Error
    }
}
