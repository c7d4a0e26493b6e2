/*
 * A source for a ROS submission. It supplies the path and content, processes the reply's status,
 * headers and JSON, and decides which validation errors to ignore.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Belvovan.IE.BrightPay.Data.Ros;
namespace Belvovan.IE.BrightPay.Data
{
    public interface IRosSubmissionSource
    {
        RosStatus RosStatus { get; set; }
        string GetPath();
        string GetContent();
        bool ProcessResponse(SynchronizationContext syncContext, DateTime dateTimeSent, int statusCode, 
            Dictionary<string, object> headers, string json);
        bool IsIgnoreValidationErrors(HttpStatusCode statusCode, List<RosError> validationErrors);
        List<RosError> GetValidationErrors();
    }
}
