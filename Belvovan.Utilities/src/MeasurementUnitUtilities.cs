namespace Belvovan.Utilities
{
	public static class MeasurementUnitUtilities
	{
		/// <summary>
		/// Converts via inches: 25.4 mm at 96 dpi gives 96 px, and 72 points make one inch.
		/// </summary>
		public static double ConvertToPixels(double value, double dpi, MeasurementUnit unit)
		{
			if (unit == MeasurementUnit.Pixel) return value;
			return value * GetInchesPerUnit(unit) * dpi;
		}

		/// <summary>
		/// Inverse of ConvertToPixels.
		/// </summary>
		public static double ConvertFromPixels(double value, double dpi, MeasurementUnit unit)
		{
			if (unit == MeasurementUnit.Pixel) return value;
			return value / (GetInchesPerUnit(unit) * dpi);
		}

		private static double GetInchesPerUnit(MeasurementUnit unit)
		{
			switch (unit)
			{
				case MeasurementUnit.Mm:
					return 1 / 25.4;
				case MeasurementUnit.Cm:
					return 1 / 2.54;
				case MeasurementUnit.Inch:
					return 1;
				case MeasurementUnit.Points:
					return 1 / 72.0;
			}
			return 1;
		}
	}
}
