using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities;

// The project holds no address of this service's API (only the IE program's sign-in addresses), so
// no request to it can be made: the request builders give none. The classes are what
// NominalLedgerMapping names for the target.
namespace Belvovan.UK.BrightPay.Data.Sage
{
    public class SageOneApiClient : JournalApiClient
    {
        public SageOneApiClient(NominalLedgerMapping mapping) : base(mapping)
        {
            ServiceName = "Sage Business Cloud Accounting";
        }
    }

    public class SageOneNominalAccount : NominalAccount
    {
        public static JournalApiRequest GetRetrieveAccountsRequest(SageOneApiClient client) => null;
    }

    public class SageOneJournalEntry
    {
        public static IEnumerable<JournalApiRequest> GetPostJournalEntriesRequests(SageOneApiClient client, IEnumerable<JournalEntry> journalEntries) => Enumerable.Empty<JournalApiRequest>();
    }

    public sealed class SageOneOAuth2Client : OAuth2Client
    {
        internal SageOneOAuth2Client(NominalLedgerMapping mapping) : base(mapping)
        {
        }

        public override string AuthAttributeName { get; } = "SageOneAuth";
        protected override string AuthorizationUrl => null;
        protected override string TokenUrl => null;
        protected override string RevocationUrl => null;
        protected override string RedirectUrl => null;
        protected override string ClientId => null;
        protected override string ClientSecret => null;
        protected override string Scope => null;
    }
}
