namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>Where the coding notices dialog is in retrieving notices from HMRC.</summary>
    public enum EmployeeCodingNoticesDialogState
    {
        Idle,
        Connecting,
        Retrieved,
        Error
    }

    /// <summary>The notices the coding notices dialog prints: the current list or those received in a period.</summary>
    public enum EmployeeCodingNoticesDialogPrintOption
    {
        CurrentList,
        History1Week,
        History2Weeks,
        History4Weeks,
        History1Month,
        History3Months,
        History6Months
    }
}
