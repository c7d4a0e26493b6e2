namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Other expenses payments (P11D section N).
    /// </summary>
    public class OtherExpenses : CostBenefitWrapper
    {
        public OtherExpenses(Benefit benefit) : base(benefit)
        {
        }
    }
}
