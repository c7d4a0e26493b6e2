namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Other items not liable to Class 1A (P11D section M).
    /// </summary>
    public class OtherNonClass1AItems : CostBenefitWrapper
    {
        public OtherNonClass1AItems(Benefit benefit) : base(benefit)
        {
        }
    }
}
