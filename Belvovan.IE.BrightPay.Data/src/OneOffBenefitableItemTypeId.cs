/*
 * Long id constants for one-off benefitable item types, numbered 1 to 3.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class OneOffBenefitableItemTypeId
	{
		public const long Other = 1;
		public const long MedicalInsurance = 2;
		public const long ShareBasedRemuneration = 3;
	}
}
