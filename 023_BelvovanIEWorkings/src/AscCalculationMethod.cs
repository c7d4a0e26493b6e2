namespace Belvovan.IE.Workings
{
	public enum AscCalculationMethod
	{
		NotApplicable,
		Pre2013SatScheme,
		Pre2013FatScheme,
        SpsScheme
    }
}
