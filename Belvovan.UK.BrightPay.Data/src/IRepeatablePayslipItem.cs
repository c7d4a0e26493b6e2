using System;

namespace Belvovan.UK.BrightPay.Data
{
    public interface IRepeatablePayslipItem : ISchedulablePayslipItem, IPayslipItem, IEntity
    {
        /// <summary>
        /// RepeatToDate is nullable: an item without it repeats until removed.
        /// </summary>
        DateTime? RepeatToDate { get; set; }
        RepetitionMethod RepetitionMethod { get; set; }
        IRepeatablePayslipItem Clone();
    }
}
