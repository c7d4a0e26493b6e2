namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Other items liable to Class 1A (P11D section M).
    /// </summary>
    public class OtherClass1AItems : CostBenefitWrapper
    {
        public OtherClass1AItems(Benefit benefit) : base(benefit)
        {
        }
    }
}
