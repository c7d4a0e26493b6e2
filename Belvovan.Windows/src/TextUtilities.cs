/*
 * Converts a string to a WPF FontWeight. It first tries the name of a FontWeights property, then a
 * number mapped to the nearest hundred-weight band, and falls back to Normal.
 */
using System.Windows;

namespace Belvovan.Windows
{
    public static class TextUtilities
    {
        public static FontWeight FontWeightFromString(string s)
        {
            try
            { 
                // The name lookup is case-sensitive. An unknown name or null ends in an exception
                // that is caught, so "Bold" matches but "bold" falls through to parsing and then
                // to Normal.
                return (FontWeight)typeof(FontWeights).GetProperty(s).GetValue(null, null);
            }
            catch
            {
                if (decimal.TryParse(s, out decimal n))
                {
                    // Each band spans ±50 around a hundred: 420 gives Normal, 680 gives Bold,
                    // anything below 150 (including negatives) gives Thin, and 1050 or more gives
                    // Normal.
                    if (n < 150)
                        return FontWeights.Thin;
                    else if (n < 250)
                        return FontWeights.ExtraLight;
                    else if (n < 350)
                        return FontWeights.Light;
                    else if (n < 450)
                        return FontWeights.Normal;
                    else if (n < 550)
                        return FontWeights.Medium;
                    else if (n < 650)
                        return FontWeights.SemiBold;
                    else if (n < 750)
                        return FontWeights.Bold;
                    else if (n < 850)
                        return FontWeights.ExtraBold;
                    else if (n < 950)
                        return FontWeights.Black;
                    else if (n < 1050)
                        return FontWeights.ExtraBlack;
                    else
                        return FontWeights.Normal;
                }

                return FontWeights.Normal;
            }
        }
    }
}
