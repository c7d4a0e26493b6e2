namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Mileage allowance and passenger payments above the approved amounts (P11D section E): the taxable amount.
    /// </summary>
    public class MileageAllowance : EnteredBenefitWrapper
    {
        public MileageAllowance(Benefit benefit) : base(benefit)
        {
        }
    }
}
