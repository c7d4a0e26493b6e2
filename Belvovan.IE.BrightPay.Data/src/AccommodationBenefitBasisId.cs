/*
 * Long id constants for accommodation benefit bases: property value or monthly rent.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class AccommodationBenefitBasisId
	{
		public const long ValueOfProperty = 1;
		public const long MonthlyRent = 2;
	}
}
