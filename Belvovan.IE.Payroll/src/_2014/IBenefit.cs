/*
 * Common base for the benefit interfaces, with NotionalPay both readable and writable.
 */
namespace Belvovan.IE.Payroll._2014 {
    public interface IBenefit {
        decimal NotionalPay { get; set; }
    }
}
