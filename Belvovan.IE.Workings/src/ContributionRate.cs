/*
 * Pairs one band with the rate that applies within it; both stay settable.
 */
namespace Belvovan.IE.Workings
{
	public class ContributionRate
	{
		public Band Band { get; set; }
		public decimal Rate { get; set; }

		public ContributionRate(Band band, decimal rate)
		{
			Band = band;
			Rate = rate;
		}
	}
}
