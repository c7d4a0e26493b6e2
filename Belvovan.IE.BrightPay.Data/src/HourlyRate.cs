namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// A standard rate belongs to the employer (no employee) and can be chosen on any payslip; a custom
    /// rate belongs to one employee.
    /// </summary>
    public partial class HourlyRate
    {
        public bool IsStandard => !EmployeeId.HasValue;

        public bool IsCustom => EmployeeId.HasValue;
    }
}
