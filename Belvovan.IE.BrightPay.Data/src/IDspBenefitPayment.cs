/*
 * A payslip item with a settable benefit amount, a read-only description and department
 * associations.
 */
using Belvovan.IE.Workings;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IDspBenefitPayment : IPayslipItem, IEntity, IPayslipItemWithDepartmentAssociations, IEntityWithDepartmentAssociations
    {
        decimal BenefitAmount { get; set; }
        string BenefitDescription { get; }
    }
}
