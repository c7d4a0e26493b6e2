/*
 * Pairs an employee with a subsidy amount and a PRSI credit.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public class EwssSweepbackRecord
	{
		public Employee								Employee { get; set; }
		public decimal								SubsidyAmount { get; set; }
		public decimal								PrsiCredit { get; set; }
	}
}
