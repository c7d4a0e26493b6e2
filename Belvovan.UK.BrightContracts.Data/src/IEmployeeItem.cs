/*
 * Contract for an entity that belongs to one employee, linked both by the employee's id and by the
 * Employee object.
 */
namespace Belvovan.UK.BrightContracts.Data
{
    public interface IEmployeeItem : IEntity
    {
        long EmployeeId { get; set; }
        Employee Employee { get; set; }
    }
}
