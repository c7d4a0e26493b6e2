namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// A payslip item that can be scheduled: payments, additions, deductions and pension scheme deductions.
    /// </summary>
    public interface ISchedulablePayslipItem : IPayslipItem, IEntity
    {
    }
}
