namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings;

/// <summary>
/// A payslip item control that can tell whether its item may be removed (e.g. a rate line that
/// holds no hours).
/// </summary>
internal interface IExpendablePayslipItemControl
{
    bool IsExpendable();
}
