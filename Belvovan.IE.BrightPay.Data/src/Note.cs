using System.Data.Entity;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// A note on a payslip, which repeats onto later payslips by its repetition method.
    /// </summary>
    public partial class Note
    {
        /// <summary>
        /// A note has no amount, so a change does not need the payslip recalculated.
        /// </summary>
        public void OnChanged()
        {
        }

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        IRepeatablePayslipItem IRepeatablePayslipItem.Clone()
        {
            return new Note
            {
                Content = Content,
                IsHidden = IsHidden,
                Order = Order,
                RepetitionMethod = RepetitionMethod,
                RepeatToDate = RepeatToDate
            };
        }
    }
}
