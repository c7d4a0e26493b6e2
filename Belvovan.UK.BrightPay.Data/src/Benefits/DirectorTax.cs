namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Income tax paid but not deducted from a director's remuneration (P11D section M): the tax paid.
    /// </summary>
    public class DirectorTax : EnteredBenefitWrapper
    {
        public DirectorTax(Benefit benefit) : base(benefit)
        {
        }
    }
}
