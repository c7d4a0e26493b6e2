namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Actions for an employee who has ceased, opted out or been marked exempt: they can be
    /// enrolled again.
    /// </summary>
    public class StatusWithReassessActionsControl : StatusWithEnrolActionsControl
    {
    }
}
