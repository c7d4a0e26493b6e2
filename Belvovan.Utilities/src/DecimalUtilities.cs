namespace Belvovan.Utilities
{
	public static class DecimalUtilities
	{
		/// <summary>
		/// The range a monetary amount entered by a user may take.
		/// </summary>
		public const decimal MinMonetaryDecimalTerm = -999999999.99m;

		public const decimal MaxMonetaryDecimalTerm = 999999999.99m;
	}
}
