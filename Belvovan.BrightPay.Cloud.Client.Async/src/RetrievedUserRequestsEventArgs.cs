/*
 * Event arguments holding the user requests retrieved for an identity, with a setter that is
 * private.
 */
using System.Collections.Generic;

using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.BrightPay.Cloud.Client.Async
{
    public class RetrievedUserRequestsEventArgs : CloudClientEventArgs
    {
        public IEnumerable<UserRequest> UserRequests { get; private set; }

        public RetrievedUserRequestsEventArgs(IEnumerable<UserRequest> userRequests, string identity) : base(identity)
        {
            // The sequence is stored without being enumerated, so any deferred query runs only
            // when a consumer enumerates it.
            UserRequests = userRequests;
        }
    }
}
