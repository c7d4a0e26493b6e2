/*
 * Failure arguments for processing a batch of requests. They carry the cloud result code, the
 * cloud message and the list of requests that failed.
 */
using Belvovan.BrightPay.Cloud.Client.Models;

using System.Collections.Generic;

namespace Belvovan.BrightPay.Cloud.Client.Async
{
    public class ProcessPadRequestsFailedEventArgs : CloudClientEventArgs
    {
        public CloudResult CloudResult { get; set; }
        public string CloudMessage { get; set; }
        public List<ClientPadRequestModel> FailedRequests { get; set; }

        public ProcessPadRequestsFailedEventArgs(string identity, CloudResult result, string message, List<ClientPadRequestModel> padRequests)
            : base(identity)
        {
            // The list reference is stored as passed, so later changes to that list are visible
            // through FailedRequests.
            FailedRequests = padRequests;
            CloudResult = result;
            CloudMessage = message;
        }
    }

}
