namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips;

/// <summary>
/// Three values with None first, which makes None the zero default.
/// </summary>
public enum RateUsage
{
    None,
    Employee,
    Employer
}
