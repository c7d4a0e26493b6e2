/*
 * Converts between device pixels and 96-per-inch device-independent units, reading the screen DPI
 * from the Graphics of a temporary WinForms Label.
 */
using System.Windows.Forms;

namespace Belvovan.Windows
{
	public class Dpi
	{
		public float X { get; set; }
		public float Y { get; set; }

		public Dpi(float x, float y)
		{
			X = x;
			Y = y;
		}

		public static Dpi GetDpi()
		{
			var label = new Label();
			var graphics = label.CreateGraphics();

			var dpi = new Dpi(graphics.DpiX, graphics.DpiY);

			graphics.Dispose();

			return dpi;
		}

		public static double ConvertToDips(double pixels)
		{
			// The overloads without a dpi argument use the horizontal DPI only.
			return ConvertToDips(pixels, GetDpi().X);
		}

		public static double ConvertToDips(double pixels, double dpi)
		{
			// At 144 DPI, 150 pixels become 150 * 96 / 144 = 100 dips.
			return pixels * 96.0 / dpi;
		}

		public static double ConvertFromDips(double dips)
		{
			return ConvertFromDips(dips, GetDpi().X);
		}

		public static double ConvertFromDips(double dips, double dpi)
		{
			return dips * dpi / 96.0;
		}
	}
}
