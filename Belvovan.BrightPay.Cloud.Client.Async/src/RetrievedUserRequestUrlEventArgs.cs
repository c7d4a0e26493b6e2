/*
 * Two event-argument types that copy workflow request URLs out of cloud client outputs into
 * read-only properties. One holds a single URL. The other maps the three URLs in the output to
 * names used by the caller.
 */
using System;

using Belvovan.BrightPay.Cloud.Client.Models;

namespace Belvovan.BrightPay.Cloud.Client.Async
{
    public class RetrievedUserRequestUrlEventArgs : CloudClientEventArgs
    {
        /// <summary>
        /// This property is get-only, so it is set only in the constructor.
        /// </summary>
        public String RequestUrl { get; }

        public RetrievedUserRequestUrlEventArgs(string identity, ClientGetWorkflowRequestUrlOutput input)
            : base(identity)
        {
            RequestUrl = input.RequestUrl;
        }
    }

    public class RetrievedUserRequestUrlsEventArgs : CloudClientEventArgs
    {
        public string NewPayrollApprovalRequestUrl { get; }
        public string NewPayrollEntryRequestUrl { get; }
        public string ViewAllRequestsUrl { get; }

        /// <summary>
        /// NewAprRequestUrl maps to the approval URL, NewPadRequestUrl to the entry URL, and
        /// WorkFlowRequestListUrl to the view-all URL. A null input throws.
        /// </summary>
        public RetrievedUserRequestUrlsEventArgs(string identity, ClientGetWorkflowRequestUrlsOutput input)
            : base(identity)
        {
            NewPayrollApprovalRequestUrl = input.NewAprRequestUrl;
            NewPayrollEntryRequestUrl = input.NewPadRequestUrl;
            ViewAllRequestsUrl = input.WorkFlowRequestListUrl;
        }
    }
}
