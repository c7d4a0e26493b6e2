/*
 * Describes a named paper size in millimetres and offers a built-in catalogue of ISO A and B,
 * North American, ANSI and architectural sizes.
 */
using System.Collections.Generic;

namespace Belvovan.Utilities.Documents
{
    public class PaperType
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used and nothing assigns it.
        /// </summary>
        public string Name { get; set; } = null!;

        /// <summary>
        /// Paper width size in mm.
        /// </summary>
        public double WidthInMm { get; set; }
        /// <summary>
        /// Paper height size in mm.
        /// </summary>
        public double HeightInMm { get; set; }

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
        /// Filled on the first read of DefaultPaperTypes and then returned as the same list on
        /// every later read, so items a caller adds, removes or edits are seen by all later
        /// callers.
        /// </summary>
        static List<PaperType>? _defaultPaperTypes;
        public static List<PaperType> DefaultPaperTypes => _defaultPaperTypes ?? (_defaultPaperTypes =
        [
            new PaperType("A0", 841, 1189), new PaperType("A1", 594, 841), new PaperType("A2", 420, 594), new PaperType("A3", 297, 420), new PaperType("A4", 210, 297), new PaperType("A5", 148.5, 210), new PaperType("A6", 105, 148.5),
            new PaperType("B0", 1000, 1414), new PaperType("B1", 707, 1000), new PaperType("B2", 500, 707), new PaperType("B3", 353.5, 500), new PaperType("B4", 250, 353.5), new PaperType("B5", 176.75, 250), new PaperType("B6", 125, 176.75),

            new PaperType("Letter", 216, 279), new PaperType("Legal", 216, 356), new PaperType("Junior Legal", 203, 127), new PaperType("Tabloid", 279, 432),
            new PaperType("ANSI A", 216, 279.01), new PaperType("ANSI B", 279, 432.01), new PaperType("ANSI C", 432, 559), new PaperType("ANSI D", 559, 864), new PaperType("ANSI E", 864, 1118),
            new PaperType("Arch A", 229, 305), new PaperType("Arch B", 305, 457), new PaperType("Arch C", 457, 610), new PaperType("Arch D", 610, 914), new PaperType("Arch E", 914, 1219), new PaperType("Arch E1", 762, 1067), new PaperType("Arch E2", 660, 965), new PaperType("Arch E3", 686, 991)
        ]);
    }
}
