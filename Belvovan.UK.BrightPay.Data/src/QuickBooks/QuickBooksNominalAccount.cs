/*
 * Maps QuickBooks Account records to nominal accounts and builds a query request for active
 * accounts. On a successful reply, the request turns each returned account record into a
 * QuickBooksNominalAccount. It then replaces the mapping's NominalAccountOptions with that list.
 */
using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities.WebServiceConsumer;

namespace Belvovan.UK.BrightPay.Data.QuickBooks
{
    /// <summary>
    /// The class mapping to the QuickBooks responses.
    /// </summary>
    public class QuickBooksNominalAccount : NominalAccount
    {   // 'Class' is keyword in C#, so 'Classification' used.
        public string Classification { get; }
        public string AccountType { get; }
        public string AccountSubType { get; }

        /// <summary>
        /// Each property is read from the record key with the same name: Classification,
        /// AccountType, AccountSubType, Name and Id.
        /// </summary>
        public QuickBooksNominalAccount(IDictionary<string, object> info) 
        {
            Classification = StringForKey(info, nameof(Classification));
            AccountType = StringForKey(info, nameof(AccountType));
            AccountSubType = StringForKey(info, nameof(AccountSubType));
            Name = StringForKey(info, nameof(Name));
            Id = StringForKey(info, nameof(Id));
        }

        public static QuickBooksApiRequest GetRetrieveAccountsRequest(QuickBooksApiClient client)
        {   // MAXRESULTS 1000
            // The request constructor escapes this query and prefixes "query?query=". The result
            // is a GET to .../company/{realmId}/query?query=SELECT%20*%20FROM%20account..., capped
            // at 1000 accounts.
            return new QuickBooksApiRequest(client, QuickBooksMessageType.QueryRequest, 
                "SELECT * FROM account WHERE Active=true MAXRESULTS 1000")
            {
                Description = "Requesting list of accounts...",
                ProcessResponse = r =>
                {
                    var response = r as QuickBooksApiResponse;
                    if (response?.Status == ApiRequestStatus.Success) 
                    {
                        var accounts = new List<NominalAccount>();
                        // The account records sit in the reply under QueryResponse, then Account,
                        // as a list of objects. Each one is cast to a dictionary.
                        var accountList = response.ContentInfo["QueryResponse"] as IDictionary<string, object>;
                        var entityList = accountList["Account"] as List<object>;
                        foreach (var entity in entityList.Cast<IDictionary<string, object>>()) 
                        {
                            accounts.Add(new QuickBooksNominalAccount(entity));
                        }
                        // The whole option list is replaced, not merged with the previous one.
                        client.Mapping.NominalAccountOptions = accounts;
                    }
                }
            };
        }
    }
}
