namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips;

/// <summary>
/// Internal two-value enum; LumpSumAddition is first and so the default.
/// </summary>
internal enum ProxyAdditionTypeType
{
    LumpSumAddition,
    DirectorsFeesAddition,
}
