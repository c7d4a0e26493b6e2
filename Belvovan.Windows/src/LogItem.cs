using System;
using System.Diagnostics;

namespace Belvovan.Utilities
{
    /// <summary>
    /// Writes an entry to the trace listeners (set in the application's config), stamped with the
    /// UTC time, the level and the flags other than None, e.g.
    /// "2025-04-06T10:00:00 Debug [Network]: GET https://...".
    /// </summary>
    public static class LogItem
    {
        public static void Log(string message, LogItemLevel level, LogItemFlags flags = LogItemFlags.None)
        {
            string tags = flags.HasFlag(LogItemFlags.Network) ? " [Network]" : string.Empty;
            Trace.WriteLine(DateTime.UtcNow.ToString("s") + " " + level + tags + ": " + message);
        }
    }
}
