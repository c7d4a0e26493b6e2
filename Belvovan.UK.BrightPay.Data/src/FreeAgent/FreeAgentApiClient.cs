using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities;

// The project holds no address of this service, so no request to it can be made: the request
// builders give none. The classes are what NominalLedgerMapping names for the target.
namespace Belvovan.UK.BrightPay.Data.FreeAgent
{
    public class FreeAgentApiClient : JournalApiClient
    {
        public FreeAgentApiClient(NominalLedgerMapping mapping) : base(mapping)
        {
            ServiceName = "FreeAgent";
        }
    }

    public class FreeAgentNominalAccount : NominalAccount
    {
        public static JournalApiRequest GetCurrentUserRequest(FreeAgentApiClient client) => null;
        public static JournalApiRequest GetUsersRequest(FreeAgentApiClient client) => null;
        public static JournalApiRequest GetRetrieveAccountsRequest(FreeAgentApiClient client) => null;
        public static JournalApiRequest GetAgentAuthorizationRequest(FreeAgentApiClient client) => null;
    }

    public class FreeAgentJournalEntry
    {
        public static IEnumerable<JournalApiRequest> GetPostJournalEntriesRequests(FreeAgentApiClient client, IEnumerable<JournalEntry> journalEntries) => Enumerable.Empty<JournalApiRequest>();
    }

    public sealed class FreeAgentOAuth2Client : OAuth2Client
    {
        internal FreeAgentOAuth2Client(NominalLedgerMapping mapping) : base(mapping)
        {
        }

        public override string AuthAttributeName { get; } = "FreeAgentAuth";
        protected override string AuthorizationUrl => null;
        protected override string TokenUrl => null;
        protected override string RevocationUrl => null;
        protected override string RedirectUrl => null;
        protected override string ClientId => null;
        protected override string ClientSecret => null;
        protected override string Scope => null;
    }
}
