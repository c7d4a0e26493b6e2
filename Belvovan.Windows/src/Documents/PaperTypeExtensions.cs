using System.Windows;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;

namespace Belvovan.Windows.Documents;

/// <summary>
/// Every size returned here assumes 96 pixels per inch, the WPF device-independent unit, so results
/// match WPF layout but not a printer's own resolution.
/// </summary>
public static class PaperTypeExtensions
{
    /// <summary>
    /// Gets a <see cref="Size"/> representing the pixel dimensions of the paper (assuming  96 PPI)
    /// </summary>
    /// <param name="paperType">The paper type</param>
    /// <param name="isLandscape">True to return the Landscape size; false for the Portrait size</param>
    public static Size GetSize(this PaperType paperType, bool isLandscape)
    {
        // Landscape swaps the paper's millimetre width and height before conversion, so the
        // returned Width is always the horizontal extent in the chosen orientation.
        return new Size(
            MeasurementUnitUtilities.ConvertToPixels(
                isLandscape == true
                    ? paperType.HeightInMm
                    : paperType.WidthInMm, 96, MeasurementUnit.Millimeters),
            MeasurementUnitUtilities.ConvertToPixels(
                isLandscape == true
                    ? paperType.WidthInMm
                    : paperType.HeightInMm, 96, MeasurementUnit.Millimeters)
        );
    }
}
