/*
 * Tracks the export payslips dialog from idle through exporting to exported or error.
 */
namespace Belvovan.UK.BrightPay.UI.Payroll
{
    public enum ExportPayslipsDialogState
    {
        Idle,
        Exporting,
        Error,
        Exported
    }
}
