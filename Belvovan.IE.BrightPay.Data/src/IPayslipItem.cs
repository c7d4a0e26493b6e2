/*
 * An entity on a payslip, linked by a nullable PayslipId, with an order and change tracking.
 */
using Belvovan.IE.Workings;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IPayslipItem : IEntity
    {
        long? PayslipId { get; set; }
        Payslip Payslip { get; set; }
        int Order { get; set; }
        bool IsChanged();
        void OnChanged();
    }
}
