namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Travelling and subsistence payments (P11D section N).
    /// </summary>
    public class TravellingAndSubsistence : CostBenefitWrapper
    {
        public TravellingAndSubsistence(Benefit benefit) : base(benefit)
        {
        }
    }
}
