/*
 * An employee item that can be flagged as the primary one.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public interface IPrimaryableEmployeeItem : IEmployeeItem, IEntity
    {
        bool IsPrimary { get; set; }
    }
}
