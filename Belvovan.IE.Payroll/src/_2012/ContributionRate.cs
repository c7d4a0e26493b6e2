/*
 * Pairs a Band with a decimal rate. Both properties are settable, and the Band is held by
 * reference.
 */
namespace Belvovan.IE.Payroll._2012
{
    public class ContributionRate
    {
        public Band Band { get; set; }

        public decimal Rate { get; set; }

        public ContributionRate(Band band, decimal rate)
        {
            this.Band = band;
            this.Rate = rate;
        }
    }
}
