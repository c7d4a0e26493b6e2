namespace Belvovan.Utilities
{
    /// <summary>
    /// String helpers called in the extension form.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// string.Format with the string as the format.
        /// </summary>
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>
        /// <see cref="FileUtilities.RemoveInvalidFilenameCharacters"/> called on the name.
        /// </summary>
        public static string RemoveInvalidFilenameCharacters(this string filename, string replacement = "")
        {
            return FileUtilities.RemoveInvalidFilenameCharacters(filename, replacement);
        }

        /// <summary>
        /// Reads a date (and time) written in the invariant culture, taken as UTC; false when the text is none.
        /// </summary>
        public static bool TryUtcParse(this string s, out System.DateTime result)
        {
            return System.DateTime.TryParse(s, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out result);
        }
    }
}
