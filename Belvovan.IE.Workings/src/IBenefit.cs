/*
 * The shape every benefit kind shares: naming, settable notional pay figures and an ordering
 * value.
 */
namespace Belvovan.IE.Workings
{
    public interface IBenefit
    {
        string TypeName { get; }
        string Description { get; }
        decimal NotionalPay { get; set; }
        decimal NonTaxableNotionalPay { get; set; }
        int Order { get; }
    }
}
