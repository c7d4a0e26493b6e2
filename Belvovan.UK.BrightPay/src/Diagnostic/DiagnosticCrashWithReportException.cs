/*
 * Defines an exception type that adds no state or behaviour: each of its three constructors only
 * passes an optional message and inner exception to Exception.
 */
using System;

namespace Belvovan.UK.BrightPay.Diagnostic
{
    public class DiagnosticCrashWithReportException : Exception
    {
        public DiagnosticCrashWithReportException()
        {
        }

        public DiagnosticCrashWithReportException(string message) : base(message)
        {
        }

        public DiagnosticCrashWithReportException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
