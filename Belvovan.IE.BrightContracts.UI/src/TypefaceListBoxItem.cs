/*
 * Copies a WPF Typeface's stretch, weight and style into settable properties, takes its en-us face
 * name and builds a text identifier from the three values.
 */
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace Belvovan.IE.BrightContracts.UI
{
    public class TypefaceListBoxItem
    {
        private static XmlLanguage _xmlLanguage;

        private static XmlLanguage XmlLanguage
        {
            get
            {
                // Created lazily on first access and shared by every instance.
                return _xmlLanguage ?? (_xmlLanguage = XmlLanguage.GetLanguage("en-us"));
            }
        }

        public string Name { get; set; }
        public string Identifier { get; set; }
        public FontStretch Stretch { get; set; }
        public FontWeight Weight { get; set; }
        public FontStyle Style { get; set; }

        public TypefaceListBoxItem(Typeface typeface)
        {
            Name = typeface.FaceNames[XmlLanguage];
            // Joins the three values' text forms with hyphens, e.g. Normal-Bold-Italic.
            Identifier = typeface.Stretch+"-"+typeface.Weight+"-"+typeface.Style;
            Stretch = typeface.Stretch;
            Weight = typeface.Weight;
            Style = typeface.Style;
        }

        /// <summary>
        /// Leaves Name and Identifier null and sets only the three style values.
        /// </summary>
        public TypefaceListBoxItem(FontStretch stretch, FontWeight weight, FontStyle style)
        {
            Stretch = stretch;
            Weight = weight;
            Style = style;
        }
    }
}
