/*
 * A submission source. It supplies a request path and content built from certificate settings,
 * then handles the reply's status code, headers and JSON body and returns a bool.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Belvovan.IE.BrightPay.Data.Naersa;
namespace Belvovan.IE.BrightPay.Data
{
    public interface INaersaSubmissionSource
    {
        NaersaSubmissionStatus StatusAfterSuccess { get; }
        NaersaResponse NaersaResponse { get; }
        string GetPath();
        string GetContent(CertificateSettings certificateSettings);
        bool ProcessResponse(SynchronizationContext syncContext, DateTime dateTimeSent, int statusCode, Dictionary<string, object> headers,
            string json);
    }
}
