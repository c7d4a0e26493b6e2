/*
 * A schedulable payslip item with an optional repeat end date, a repetition method and cloning.
 */
using System;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IRepeatablePayslipItem : ISchedulablePayslipItem, IPayslipItem, IEntity
    {
        DateTime? RepeatToDate { get; set; }
        RepetitionMethod? RepetitionMethod { get; set; }
        IRepeatablePayslipItem Clone();
    }
}
