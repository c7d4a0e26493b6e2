using System;
using System.Diagnostics;
using System.Text;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Where a communication log writes: to the console, and/or to a cache read back with FlushCache,
    /// each line stamped with the time.
    /// </summary>
    [Flags]
    public enum LogMethod
    {
        None = 0,
        Console = 1,
        LogTimestamp = 2
    }

    /// <summary>
    /// The log of a submission's traffic with an outside service. The default log writes to the console
    /// while a debugger is attached and is otherwise off; Extend gives a log that also keeps what is
    /// written, for the submission to store.
    /// </summary>
    public class Log
    {
        private readonly StringBuilder _cache = new StringBuilder();

        public static Log Default => new Log(Debugger.IsAttached ? LogMethod.Console : LogMethod.None);

        public LogMethod Methods { get; private set; }

        public bool IsEnabled => Methods != LogMethod.None;

        public Log(LogMethod methods)
        {
            Methods = methods;
        }

        public Log Extend(LogMethod methods)
        {
            return new Log(Methods | methods);
        }

        public void WriteTimestamp()
        {
            WriteLine(DateTime.UtcNow.ToString("u"));
        }

        public void WriteException(Exception exception)
        {
            WriteLine(exception.ToString());
        }

        public void WriteLine(string value = null)
        {
            if ((Methods & LogMethod.Console) != 0)
            {
                Console.WriteLine(value);
            }

            if ((Methods & LogMethod.LogTimestamp) != 0)
            {
                _cache.AppendLine(value == null ? string.Empty : DateTime.UtcNow.ToString("HH:mm:ss.fff") + " " + value);
            }
        }

        /// <summary>
        /// Returns what the log has kept and empties it.
        /// </summary>
        public string FlushCache()
        {
            var text = _cache.ToString();
            _cache.Clear();
            return text;
        }
    }
}
