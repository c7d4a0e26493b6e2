namespace Belvovan.UK.BrightPay.Data
{
	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	public static class PensionSchemeContributionTypeId
	{
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		public const int Amount = 1;
    
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		public const int Percentage = 2;
	}
}
