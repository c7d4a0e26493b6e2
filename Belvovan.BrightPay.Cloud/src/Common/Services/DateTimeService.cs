using System;

namespace Belvovan.BrightPay.Cloud.Common.Services
{
    /// <summary>
    /// Date and time helpers. Times kept by the cloud client are UTC.
    /// </summary>
    public static class DateTimeService
    {
        /// <summary>
        /// The value of a date that has never been set.
        /// </summary>
        public static readonly DateTime NullDate = DateTime.MinValue;

        public static DateTime CurrentTimeUTC
        {
            get { return DateTime.UtcNow; }
        }

        public static DateTime CurrentDateUTC
        {
            get { return DateTime.UtcNow.Date; }
        }

        /// <summary>
        /// The current UTC time as a Windows file time, used to name trace files.
        /// </summary>
        public static long CurrentFileTimeUTC
        {
            get { return DateTime.UtcNow.ToFileTimeUtc(); }
        }

        /// <summary>
        /// Time elapsed since a UTC time.
        /// </summary>
        public static TimeSpan TimeSince(DateTime dtUtc)
        {
            return CurrentTimeUTC - dtUtc;
        }

        /// <summary>
        /// Time elapsed since a time of any kind; local times are converted to UTC first.
        /// </summary>
        public static TimeSpan TimeSinceUTC(DateTime dt)
        {
            return CurrentTimeUTC - dt.ToUniversalTime();
        }

        public static string YYYYMMDDHHMMSS(DateTime dt)
        {
            return dt.ToString("yyyyMMddHHmmss");
        }

        public static string FormatDateTime(DateTime dt)
        {
            return dt.ToString("dd/MM/yyyy HH:mm:ss");
        }
    }
}
