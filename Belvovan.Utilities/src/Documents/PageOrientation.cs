namespace Belvovan.Utilities.Documents
{
	public enum PageOrientation
	{
		Portrait,
		Landscape
	}
}
