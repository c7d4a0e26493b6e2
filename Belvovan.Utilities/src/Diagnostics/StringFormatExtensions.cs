namespace Belvovan.Diagnostics
{
    using System.Globalization;

    /// <summary>
    /// String formatting called in the extension form (005's payslip settings name the employee with it).
    /// </summary>
    public static class StringFormatExtensions
    {
        /// <summary>
        /// string.Format in the invariant culture, with the string as the format.
        /// </summary>
        public static string FormatInvariantWith(this string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }
    }
}
