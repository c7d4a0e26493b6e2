using System.Collections.Generic;

namespace Belvovan.IE.Payroll._2013
{
	/// <summary>
	/// DTO to hold the band amount and rate for Prsi calculations
	/// </summary>
	public class PrsiContributionRate
	{
		// Because the bands are fixed per week or month, use a dictionary where week and month are the only keys
		public Dictionary<PeriodTypeBasis, Band> Bands { get; set; }
		public decimal EmployeeRate { get; set; }
		public decimal EmployerRate { get; set; }
		public PrsiContributionRate(Band weeklyBand, Band monthlyBand, decimal employeeRate, decimal employerRate)
		{
			// Only Week and Month keys exist, so indexing with any other period type throws
			// KeyNotFoundException.
			Bands = new Dictionary<PeriodTypeBasis, Band> { { PeriodTypeBasis.Week, weeklyBand }, { PeriodTypeBasis.Month, monthlyBand } };
			EmployeeRate = employeeRate;
			EmployerRate = employerRate;
		}
	}
}
