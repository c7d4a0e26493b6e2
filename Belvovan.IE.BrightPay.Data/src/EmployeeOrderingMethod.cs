/*
 * Sort keys for employee lists, numbered from 1, so 0 is not a member.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public enum EmployeeOrderingMethod
    {
        Name = 1,
        Surname = 2,
        WorksNumber = 3,
        PpsNumber = 4
    }
}
