namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips;

/// <summary>
/// Internal two-value enum; CwpsDeduction, listed first, is the default.
/// </summary>
internal enum ProxyDeductionTypeType
{
    CwpsDeduction,
    NeciDeduction,
}
