namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Private medical treatment or insurance (P11D section I): cost to the employer less the amount made good.
    /// </summary>
    public class Medical : CostBenefitWrapper
    {
        public Medical(Benefit benefit) : base(benefit)
        {
        }
    }
}
