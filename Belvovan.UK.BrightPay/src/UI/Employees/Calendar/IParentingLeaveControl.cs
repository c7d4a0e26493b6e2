namespace Belvovan.UK.BrightPay.UI.Employees.Calendar;

/// <summary>
/// A control editing a parenting leave: it checks the leave before it is saved, and hears when
/// the check has passed, so the check alone triggers no follow-up work.
/// </summary>
internal interface IParentingLeaveControl
{
    bool IsValidParentingLeave();

    void OnValidationSuccessful();
}
