namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Entertainment (P11D section N).
    /// </summary>
    public class Entertainment : CostBenefitWrapper
    {
        public Entertainment(Benefit benefit) : base(benefit)
        {
        }
    }
}
