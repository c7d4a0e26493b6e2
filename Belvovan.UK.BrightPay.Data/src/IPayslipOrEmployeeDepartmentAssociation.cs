namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A department association of a payslip or of an employee: the department's share of the pay,
    /// and whether it is the primary department.
    /// </summary>
    public interface IPayslipOrEmployeeDepartmentAssociation : IDepartmentAssociation
    {
        bool IsPrimary { get; set; }
    }

    public partial class PayslipDepartmentAssociation : IPayslipOrEmployeeDepartmentAssociation
    {
    }

    public partial class EmployeeDepartmentAssociation : IPayslipOrEmployeeDepartmentAssociation
    {
    }
}
