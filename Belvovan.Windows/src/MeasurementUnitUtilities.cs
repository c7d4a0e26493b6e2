/*
 * Converts lengths between pixels at a given dpi and millimetres, centimetres or inches, and
 * between physical pixels and 96-dpi device-independent units. The overloads without a dpi
 * argument read the current display dpi through a Windows Forms Label's Graphics, so each such
 * call creates a control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Belvovan.Windows
{
    public class MeasurementUnitUtilities
    {
        public static double ConvertToPixels(double value, double dpi, MeasurementUnit unit)
        {
            if (unit == MeasurementUnit.Pixel)
                return value;
            if (unit == MeasurementUnit.Mm)
                return value * 0.0393700787 * dpi; //mm to inch and inch to dpi
            if (unit == MeasurementUnit.Cm)
                return value * 0.393700787 * dpi; //cm to inch and inch to dpi
            if (unit == MeasurementUnit.Inch)
                return value * dpi;
            // A value outside the four enum members gives 0 instead of an exception;
            // ConvertFromPixels does the same.
            return 0;
        }

        public static double ConvertFromPixels(double value, double dpi, MeasurementUnit unit)
        {
            if (unit == MeasurementUnit.Pixel)
                return value;
            if (unit == MeasurementUnit.Mm)
                return value / (0.0393700787 * dpi); //mm to inch and inch to dpi
            if (unit == MeasurementUnit.Cm)
                return value / (0.393700787 * dpi); //cm to inch and inch to dpi
            if (unit == MeasurementUnit.Inch)
                return value / dpi;
            return 0;
        }

        /// <summary>
        /// The Label exists only to obtain a Graphics object from which DpiX and DpiY are read.
        /// </summary>
        public static Dpi GetDpi()
        {
            var label = new Label();
            Graphics g = label.CreateGraphics();
            var dpi = new Dpi(g.DpiX, g.DpiY);
            g.Dispose();
            return dpi;
        }

        public static double ConvertToDips(double pixels)
        {
            // Only the horizontal dpi is used, so a display with different X and Y dpi is
            // converted by its X value.
            return ConvertToDips(pixels, GetDpi().X);
        }

        public static double ConvertToDips(double pixels, double dpi)
        {
            // For example, 144 pixels at 144 dpi give 96 device-independent units, and at 96 dpi
            // the value is unchanged.
            return (pixels * 96) / dpi;
        }

        public static double ConvertFromDips(double dips)
        {
            return ConvertFromDips(dips, GetDpi().X);
        }

        public static double ConvertFromDips(double dips, double dpi)
        {
            return (dips * dpi) / 96;
        }
    }
}
