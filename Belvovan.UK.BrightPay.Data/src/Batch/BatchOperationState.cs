/*
 * Four states for a batch operation; Ready, value zero, is the default.
 */
namespace Belvovan.UK.BrightPay.Data.Batch
{
    public enum BatchOperationState
    {
        Ready,
        Executing,
        Complete,
        Cancelled
    }
}
