/*
 * An employee item that gives benefits, with delete, change notification and a check against
 * closed payslips.
 */
using Belvovan.IE.Workings;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IBenefitableItem : IEmployeeItem, IEntity
    {
        string TypeName { get; }
        string Description { get; }
        bool HasBenefitsInClosedPayslips();
        void OnChanged();
        void Delete();
    }
}
