/*
 * Long id constants for annual benefitable item types, numbered from 1.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class AnnualBenefitableItemTypeId
	{
		public const long Other = 1;
		public const long MedicalInsurance = 2;
	}
}
