namespace Belvovan.IE.Payroll._2013
{
	/// <summary>
	/// DTO to hold the band amount and rate for either USC or Health Contributions.
	/// </summary>
	public class ContributionRate
	{
		public Band Band { get; set; }
		public decimal Rate { get; set; }
		/// <summary>
		/// Band and rate are stored as given, with no validation.
		/// </summary>
		public ContributionRate(Band band, decimal rate)
		{
			Band = band;
			Rate = rate;
		}
	}
}
