namespace Belvovan.IE.BrightPay.UI.Expenses;

/// <summary>
/// Nine named states in declared order; Preparing, being first, is the zero default, and reordering
/// members shifts their integers.
/// </summary>
public enum BexSubmissionDialogState
{
    Preparing,
    PreparationSucceeded,
    PreparationFailed,

    Authenticating,
    AuthenticationFailed,

    Submitting,
    SubmissionSucceeded,
    SubmissionPartlyFailed,
    SubmissionAllFailed,
}
