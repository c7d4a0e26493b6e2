namespace Belvovan.IE.BrightPay.UI.Payroll;

/// <summary>
/// Four named states; Idle, listed first, is the zero default.
/// </summary>
public enum ExportPayslipsDialogState
{
    Idle,
    Exporting,
    Error,
    Exported,
}
