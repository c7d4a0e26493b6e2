using System;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// DateTimeUtilities' Max and Min in the extension form the statutory pay payments call them in.
    /// </summary>
    internal static class DateTimeExtensions
    {
        internal static DateTime Max(this DateTime date, DateTime other) => DateTimeUtilities.Max(date, other);

        internal static DateTime Min(this DateTime date, DateTime other) => DateTimeUtilities.Min(date, other);
    }
}
