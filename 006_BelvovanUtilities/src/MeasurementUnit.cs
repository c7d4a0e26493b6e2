namespace Belvovan.Utilities
{
	/// <summary>
	/// Pixel is the default value, 0.
	/// </summary>
	public enum MeasurementUnit
	{
		Pixel,
		Mm,
		Cm,
		Inch
	}
}
