/*
 * Submission states, with an error state after each of sending, receiving and confirming, and an
 * internal per-step state.
 */
namespace Belvovan.UK.GovTalk.UI
{
    public enum SubmissionState
    {
        Uninitialised,
        Idle,
        Sending,
        ErrorSending,
        Receiving,
        ErrorReceiving,
        Confirming,
        ErrorConfirming,
        Completed
    }

    enum StepState
    {
        Idle,
        Active,
        Success,
        Error
    }
}
