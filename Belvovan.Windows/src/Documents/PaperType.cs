/*
 * Describes a named paper size in millimetres and turns it into a WPF Size in device-independent
 * pixels, swapping width and height for landscape. GetSize converts each side with
 * MeasurementUnitUtilities.ConvertToPixels at a fixed 96 dpi, so the result does not depend on the
 * screen's actual resolution. GetDefaultPaperTypes supplies ISO A and B, North American, ANSI and
 * Arch sizes.
 */
using System.Collections.Generic;
using System.Windows;

namespace Belvovan.Windows.Documents
{
    public class PaperType
    {
        public string Name { get; set; }

        public double WidthInMm { get; set; }

        public double HeightInMm { get; set; }

        /// <summary>
        /// Leaves Name null and both dimensions zero, so GetSize returns a 0 by 0 size until the
        /// properties are set.
        /// </summary>
        public PaperType()
        {
        }

        public PaperType(string name, double widthInMm, double heightInMm)
        {
            Name = name;
            WidthInMm = widthInMm;
            HeightInMm = heightInMm;
        }

        /// <summary>
        /// Landscape only swaps which stored dimension becomes width; for A4 portrait, 210 mm *
        /// 0.0393700787 * 96 is about 793.7 and 297 mm is about 1122.5, and landscape returns
        /// 1122.5 by 793.7.
        /// </summary>
        public Size GetSize(bool isLandscape)
        {
            return new Size(
                MeasurementUnitUtilities.ConvertToPixels(isLandscape ? HeightInMm : WidthInMm, 96, MeasurementUnit.Mm),
                MeasurementUnitUtilities.ConvertToPixels(isLandscape ? WidthInMm : HeightInMm, 96, MeasurementUnit.Mm)
            );
        }

        //http://www.papersizes.org/
        public static IEnumerable<PaperType> GetDefaultPaperTypes()
        {
            // A new list is built on every call, so a caller can change or reorder it without
            // affecting later calls.
            return new List<PaperType>
            {
                new PaperType("A0", 841, 1189),
                new PaperType("A1", 594, 841),
                new PaperType("A2", 420, 594),
                new PaperType("A3", 297, 420),
                new PaperType("A4", 210, 297),
                new PaperType("A5", 148.5, 210),
                new PaperType("A6", 105, 148.5),
                new PaperType("B0", 1000, 1414),
                new PaperType("B1", 707, 1000),
                new PaperType("B2", 500, 707),
                new PaperType("B3", 353.5, 500),
                new PaperType("B4", 250, 353.5),
                new PaperType("B5", 176.75, 250),
                new PaperType("B6", 125, 176.75),

                new PaperType("Letter", 216, 279),
                new PaperType("Legal", 216, 356),
                new PaperType("Junior Legal", 203, 127),
                new PaperType("Tabloid", 279, 432),

                new PaperType("ANSI A", 216, 279.01),
                new PaperType("ANSI B", 279, 432.01),
                new PaperType("ANSI C", 432, 559),
                new PaperType("ANSI D", 559, 864),
                new PaperType("ANSI E", 864, 1118),

                new PaperType("Arch A", 229, 305),
                new PaperType("Arch B", 305, 457),
                new PaperType("Arch C", 457, 610),
                new PaperType("Arch D", 610, 914),
                new PaperType("Arch E", 914, 1219),
                new PaperType("Arch E1", 762, 1067),
                new PaperType("Arch E2", 660, 965),
                new PaperType("Arch E3", 686, 991)
            };
        }
    }
}
