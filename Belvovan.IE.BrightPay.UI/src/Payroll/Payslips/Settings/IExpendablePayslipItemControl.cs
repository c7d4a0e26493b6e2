namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips.Settings;

/// <summary>
/// Internal contract with a single boolean-returning method and no other members.
/// </summary>
internal interface IExpendablePayslipItemControl
{
    bool IsExpendable();
}
