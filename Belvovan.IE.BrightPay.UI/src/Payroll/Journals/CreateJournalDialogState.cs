namespace Belvovan.IE.BrightPay.UI.Payroll.Journals;

/// <summary>
/// Five named states in declared order; Settings is the zero default.
/// </summary>
public enum CreateJournalDialogState
{
    Settings,
    BasicItems,
    VariationItems,
    CustomItems,
    Preview,
}
