namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Payments for use of a home telephone (P11D section N); mobile phones are held the same way.
    /// </summary>
    public class HomeTelephone : CostBenefitWrapper
    {
        public HomeTelephone(Benefit benefit) : base(benefit)
        {
        }
    }
}
