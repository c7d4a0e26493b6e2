/*
 * An employee item that can also be marked as the employee's primary item.
 */
namespace Belvovan.UK.BrightContracts.Data
{
    public interface IPrimaryableEmployeeItem : IEmployeeItem, IEntity
    {
        bool IsPrimary { get; set; }
    }
}
