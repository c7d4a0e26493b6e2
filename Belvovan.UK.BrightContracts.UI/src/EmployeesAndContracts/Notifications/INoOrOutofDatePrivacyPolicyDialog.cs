namespace Belvovan.UK.BrightContracts.UI.EmployeesAndContracts.Notifications
{
    /// <summary>
    /// The dialog shown for an employee with no privacy policy or an out-of-date one: shown
    /// modally, it answers yes, no, or "all such employees" (IsMultipleRequest).
    /// </summary>
    internal interface INoOrOutofDatePrivacyPolicyDialog
    {
        bool IsMultipleRequest { get; }

        bool? ShowDialog();
    }
}
