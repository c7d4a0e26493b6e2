/*
 * Contract for a BrightExpenses submission: it supplies the request path and body and handles the
 * reply's send time, status code, headers and JSON, returning a bool.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;

namespace Belvovan.IE.BrightPay.Data.Bex
{
    public interface IBexSubmissionSource
    {
        string GetRequestPath();
        string GetRequestContent();
        bool ProcessResponse(SynchronizationContext syncContext, DateTime dateTimeSent, int statusCode,
            Dictionary<string, object> headers, string json);
    }
}
