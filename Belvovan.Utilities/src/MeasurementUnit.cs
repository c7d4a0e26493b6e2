namespace Belvovan.Utilities
{
	/// <summary>
	/// Pixel is the default value, 0. Callers spell the units several ways; the other spellings
	/// share the values of Mm, Cm and Inch.
	/// </summary>
	public enum MeasurementUnit
	{
		Pixel,
		Mm,
		Cm,
		Inch,
		/// <summary>Typographic points, 72 to the inch.</summary>
		Points,
		Millimeters = Mm,
		Millimeter = Mm,
		Millimetre = Mm,
		Milimeter = Mm,
		Centimetres = Cm,
		Inches = Inch,
		In = Inch
	}
}
