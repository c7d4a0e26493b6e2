/*
 * Lists the units that MeasurementUnitUtilities converts to and from pixels.
 */
namespace Belvovan.Windows
{
    public enum MeasurementUnit
    {
        Pixel,
        Mm,
        Cm,
        Inch
    }
}
