namespace Belvovan.UK.BrightPay.Data;

/// <summary>
/// Idle is the first member, so a new or unassigned value starts in Idle.
/// </summary>
public enum EmailDialogState
{
    Idle,
    Sending,
    Error,
    Sent,
}
