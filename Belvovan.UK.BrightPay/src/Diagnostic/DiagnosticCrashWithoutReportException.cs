/*
 * Declares a second exception type with the same shape as the first, so callers can tell the two
 * apart only by type; its constructors just forward to Exception.
 */
using System;

namespace Belvovan.UK.BrightPay.Diagnostic
{
    public class DiagnosticCrashWithoutReportException : Exception
    {
        public DiagnosticCrashWithoutReportException()
        {
        }

        public DiagnosticCrashWithoutReportException(string message) : base(message)
        {
        }

        public DiagnosticCrashWithoutReportException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
