/*
 * Describes a single benefit payment, splitting notional and actual values into taxable and
 * non-taxable parts, with contribution and type flags.
 */
namespace Belvovan.IE.Workings
{
    public interface IOneOffBenefit : IBenefit
    {
        decimal NotionalValue { get; }
        decimal NonTaxableNotionalValue { get; }
        decimal TaxableValue{ get; }
        decimal NonTaxableValue { get; }
        decimal EmployeeContribution { get; }
        bool IsMedicalInsurance { get; }
        bool IsShareBasedRemuneration { get; }
    }
}
