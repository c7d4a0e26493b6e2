using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities;

// The project holds no address of this service, so no request to it can be made: the request
// builders give none. The classes are what NominalLedgerMapping and the AccountsIQ settings
// control name for the target.
namespace Belvovan.UK.BrightPay.Data.AccountsIQ
{
    public class AccountsIQApiClient : JournalApiClient
    {
        public AccountsIQApiClient(NominalLedgerMapping mapping) : base(mapping)
        {
            ServiceName = "AccountsIQ";
        }
    }

    public class AccountsIQNominalAccount : NominalAccount
    {
        public static JournalApiRequest GetRetrieveAccountsRequest(AccountsIQApiClient client) => null;
    }

    public class AccountsIQJournalEntry
    {
        public static IEnumerable<JournalApiRequest> GetPostJournalEntriesRequests(AccountsIQApiClient client, IEnumerable<JournalEntry> journalEntries) => Enumerable.Empty<JournalApiRequest>();
    }

    /// <summary>
    /// The company ID and user key the user holds for the AccountsIQ API, and its region (TargetApiOption).
    /// </summary>
    public class AccountsIQTokenAuthClient : TokenAuthClient
    {
        public AccountsIQTokenAuthClient(NominalLedgerMapping mapping) : base(mapping)
        {
        }

        public string CompanyID => GetValue(nameof(CompanyID)) as string;

        public string UserKey => GetValue(nameof(UserKey)) as string;

        public void SaveCredentials(string companyId, string userKey)
        {
            SetValues(new Dictionary<string, object> { [nameof(CompanyID)] = companyId, [nameof(UserKey)] = userKey });
        }
    }
}
