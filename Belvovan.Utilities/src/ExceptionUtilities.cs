using System;
using System.Text;

namespace Belvovan.Utilities
{
	public static class ExceptionUtilities
	{
		/// <summary>
		/// Text for a log: the message given, then each exception in the chain with its type,
		/// message and stack trace.
		/// </summary>
		public static string Log(this Exception exception, string message = null)
		{
			var sb = new StringBuilder();
			sb.AppendLine($"{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss} UTC");
			if (!string.IsNullOrEmpty(message)) sb.AppendLine(message);
			for (var ex = exception; ex != null; ex = ex.InnerException)
			{
				if (ex != exception) sb.AppendLine("Inner exception:");
				sb.AppendLine($"{ex.GetType().FullName}: {ex.Message}");
				if (!string.IsNullOrEmpty(ex.StackTrace)) sb.AppendLine(ex.StackTrace);
			}
			return sb.ToString();
		}
	}
}
