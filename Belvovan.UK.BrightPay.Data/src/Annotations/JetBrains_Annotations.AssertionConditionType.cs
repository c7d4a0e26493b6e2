/*
 * Names four assertion condition kinds with explicit values zero through three.
 */
namespace Belvovan.UK.BrightPay.Data.Annotations
{
    public enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3,
    }
}
