using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace Belvovan.IE.BrightContracts.UI
{
    /// <summary>
    /// The styles and fonts dialogs' typeface lists: a font family gives its typefaces, and a
    /// style's stored stretch, weight and style give the identifier of the typeface selected
    /// ("stretch-weight-style", as <see cref="TypefaceListBoxItem.Identifier"/>), and back.
    /// </summary>
    public static class TypefaceConverters
    {
        public static readonly IValueConverter FontFamilyToTypefaces = new FontFamilyToTypefacesConverter();
        public static readonly IMultiValueConverter Identifier = new IdentifierConverter();

        private class FontFamilyToTypefacesConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                var fontFamily = value as FontFamily;
                if (fontFamily == null) return null;

                return fontFamily.GetTypefaces().Select(e => new TypefaceListBoxItem(e)).GroupBy(e => e.Identifier).Select(e => e.First())
                                 .OrderBy(e => e.Stretch.ToOpenTypeStretch()).ThenBy(e => e.Weight.ToOpenTypeWeight()).ThenBy(e => e.Style.ToString()).ToList();
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }

        private class IdentifierConverter : IMultiValueConverter
        {
            public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
            {
                return string.Join("-", values.Select(e => e == null ? string.Empty : e.ToString()));
            }

            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
            {
                var parts = (value as string ?? string.Empty).Split('-');
                return parts.Length == 3 ? parts.Cast<object>().ToArray() : new[] { Binding.DoNothing, Binding.DoNothing, Binding.DoNothing };
            }
        }
    }
}
