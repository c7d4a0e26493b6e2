namespace Belvovan.IE.Workings
{
	public enum AscCalculationMethod
	{
		NotApplicable,
		Pre2013SatScheme,
		Pre2013FatScheme,
        SpsScheme,
        // The single scheme for members who joined after 2013, as payslips name it.
        PostJuly2013Scheme = SpsScheme
    }
}
