using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities;

// The project holds no address of this service, so no request to it can be made: the request
// builders give none. The classes are what NominalLedgerMapping names for the target.
namespace Belvovan.UK.BrightPay.Data.Twinfield
{
    public class TwinfieldApiClient : JournalApiClient
    {
        public TwinfieldApiClient(NominalLedgerMapping mapping) : base(mapping)
        {
            ServiceName = "Twinfield";
        }
    }

    public class TwinfieldNominalAccount : NominalAccount
    {
        public static JournalApiRequest GetRetrieveAccountsRequest(TwinfieldApiClient client, string type, bool isBalanceSheet) => null;
        public static JournalApiRequest GetRetrieveCostCentresRequest(TwinfieldApiClient client) => null;
        public static JournalApiRequest GetRetrieveCompaniesRequest(TwinfieldApiClient client) => null;
    }

    public class TwinfieldJournalEntry
    {
        public static IEnumerable<JournalApiRequest> GetPostJournalEntriesRequests(TwinfieldApiClient client, IEnumerable<JournalEntry> journalEntries) => Enumerable.Empty<JournalApiRequest>();
    }

    public sealed class TwinfieldOAuth2Client : OAuth2Client
    {
        internal TwinfieldOAuth2Client(NominalLedgerMapping mapping) : base(mapping)
        {
        }

        public override string AuthAttributeName { get; } = "TwinfieldAuth";
        protected override string AuthorizationUrl => null;
        protected override string TokenUrl => null;
        protected override string RevocationUrl => null;
        protected override string RedirectUrl => null;
        protected override string ClientId => null;
        protected override string ClientSecret => null;
        protected override string Scope => null;
    }
}
