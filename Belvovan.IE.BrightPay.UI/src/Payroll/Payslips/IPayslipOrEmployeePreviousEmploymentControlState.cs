namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips;

/// <summary>
/// Five named states; NoPayslips, being first, is the default value.
/// </summary>
public enum IPayslipOrEmployeePreviousEmploymentControlState
{
    NoPayslips,
    NoRpns,
    RpnMatched,
    RpnNotMatched,
    RpnOther,
}
