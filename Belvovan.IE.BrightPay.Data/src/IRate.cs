/*
 * A read-only rate with its employee, description and standard, custom and overtime flags.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public interface IRate
    {
        bool IsStandard { get; }
        bool IsCustom { get; }
        Employee Employee { get; }
        bool IsOvertime { get; }
        decimal Rate { get; }
        string Description { get; }
    }
}
