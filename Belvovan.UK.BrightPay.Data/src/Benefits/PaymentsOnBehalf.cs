namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Payments made on behalf of the employee (P11D section B): the amount paid.
    /// </summary>
    public class PaymentsOnBehalf : EnteredBenefitWrapper
    {
        public PaymentsOnBehalf(Benefit benefit) : base(benefit)
        {
        }
    }
}
