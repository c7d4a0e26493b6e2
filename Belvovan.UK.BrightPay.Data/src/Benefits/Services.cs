namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Services supplied (P11D section K): cost to the employer less the amount made good.
    /// </summary>
    public class Services : CostBenefitWrapper
    {
        public Services(Benefit benefit) : base(benefit)
        {
        }
    }
}
