/*
 * Event arguments reporting processed requests as a list of strings, stored by reference.
 */
using System.Collections.Generic;

namespace Belvovan.BrightPay.Cloud.Client.Async
{
    public class ProcessedPadRequestsEventArgs : CloudClientEventArgs
    {
        public List<string> PadRequests { get; set; }
        public ProcessedPadRequestsEventArgs(string identity, List<string> padRequests)
            : base(identity)
        {
            PadRequests = padRequests;
        }
    }

}
