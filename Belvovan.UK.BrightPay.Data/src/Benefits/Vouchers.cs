namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Vouchers and credit cards (P11D section C): gross amount less the amount made good.
    /// </summary>
    public class Vouchers : CostBenefitWrapper
    {
        public Vouchers(Benefit benefit) : base(benefit)
        {
        }
    }
}
