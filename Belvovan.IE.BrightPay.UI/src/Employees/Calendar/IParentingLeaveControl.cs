/*
 * Two-method contract: a yes/no check and a separate void callback.
 */
namespace Belvovan.IE.BrightPay.UI.Employees.Calendar;

internal interface IParentingLeaveControl
{
    bool IsValidParentingLeave();

    void OnValidationSuccessful();
}
