/*
 * Holds one PRSI tier: a weekly and a monthly band keyed by basis, with separate employee and
 * employer rates that PrsiSubclass merges into per-basis lists.
 */
using System.Collections.Generic;

namespace Belvovan.IE.Workings
{
	public class PrsiContributionRate
	{
		public Dictionary<PeriodTypeBasis, Band> Bands { get; set; }
		
		public decimal EmployeeRate { get; set; }
		public decimal EmployerRate { get; set; }
		
		public PrsiContributionRate(Band weeklyBand, Band monthlyBand, decimal employeeRate, decimal employerRate)
		{
			Bands = new Dictionary<PeriodTypeBasis, Band>
			{
				{ PeriodTypeBasis.Week, weeklyBand },
				{ PeriodTypeBasis.Month, monthlyBand }
			};
			EmployeeRate = employeeRate;
			EmployerRate = employerRate;
		}
	}
}
