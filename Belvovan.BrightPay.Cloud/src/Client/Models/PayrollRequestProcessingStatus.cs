/*
 * Stages are numbered implicitly from zero, so reordering members changes their values.
 */
namespace Belvovan.BrightPay.Cloud.Client.Models
{
    public enum PayrollRequestProcessingStatus
    {
        AwaitingCompletion = 0,
        CompletedPendingUpload,
        CompletedPendingHandling,
        FullyProcessed
    }
}
