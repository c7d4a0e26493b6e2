/*
 * Eight task statuses valued 0 to 7, with Skip as default.
 */
namespace Belvovan.UK.BrightPay.Data.Batch
{
    public enum BatchTaskStatus
    {
        Skip,
        Ready,
        Waiting,
        DeterminateProcessing,
        IndeterminateProcessing,
        Cancelled,
        Complete,
        Error
    }
}
