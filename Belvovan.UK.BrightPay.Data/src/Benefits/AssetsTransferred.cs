namespace Belvovan.UK.BrightPay.Data.Benefits
{
    /// <summary>
    /// Assets transferred to the employee (P11D section A): market value less the amount made good.
    /// </summary>
    public class AssetsTransferred : CostBenefitWrapper
    {
        public AssetsTransferred(Benefit benefit) : base(benefit)
        {
        }
    }
}
