/*
 * File-backed batch item adding two read-only unsent counts, a settable sent count and OnComplete.
 */
namespace Belvovan.UK.BrightPay.Data.Batch
{
    public interface ISendGatewaySubmissionsTaskTarget : IFileTaskTarget, IBatchTaskTarget
    {
        long NumberOfUnsentRtiSubmissions { get; }
        long NumberOfUnsentCisSubmissions { get; }
        int NumberOfSubmissionsSent { get; set; }

        void OnComplete();
    }
}
