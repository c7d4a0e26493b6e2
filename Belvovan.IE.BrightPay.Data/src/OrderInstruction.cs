/*
 * Holds two settable flags whose starting values come from the constructor.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public class OrderInstruction
    {
        public bool IsReverse { get; set; }

        public bool IsNumberString { get; set; }

        /// <summary>
        /// Callers may pass only the reverse flag, in which case the number-string flag starts as
        /// false.
        /// </summary>
        public OrderInstruction(bool isReverse, bool isNumberString = false)
        {
            this.IsReverse = isReverse;
            this.IsNumberString = isNumberString;
        }
    }
}
