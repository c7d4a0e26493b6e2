using System.Collections.Generic;
using System.Linq;
using Belvovan.BrightPay.Cloud.Vendor.Client;
using Belvovan.Utilities.WebServiceConsumer;

namespace Belvovan.UK.BrightPay.Data.JournalService
{
    /// <summary>
    /// An account of the company chosen at the accounting package.
    /// </summary>
    public class JournalServiceNominalAccount : NominalAccount
    {
        public JournalServiceNominalAccount(JournalNominalAccount account)
        {
            Name = account.Name;
            Id = account.Id;
            NominalCode = account.NominalCode;
        }

        /// <summary>
        /// Lists the accounts of the mapping's company into its nominal account options.
        /// </summary>
        public static JournalServiceApiRequest GetRetrieveAccountsRequest(JournalServiceApiClient client)
        {
            return new JournalServiceApiRequest(client, async c => await c.GetAccountsAsync(client.Mapping.CompanyIdentifier))
            {
                Description = "Requesting list of accounts...",
                ProcessResponse = r =>
                {
                    if (r.Status == ApiRequestStatus.Accepted)
                        client.Mapping.NominalAccountOptions = ((IEnumerable<JournalNominalAccount>)((JournalServiceApiResponse)r).Result).Select(e => (NominalAccount)new JournalServiceNominalAccount(e)).ToList();
                }
            };
        }

        /// <summary>
        /// Lists the companies of the signed-in user under "Companies" (Key: the company's identifier).
        /// </summary>
        public static JournalServiceApiRequest GetRetrieveCompaniesRequest(JournalServiceApiClient client)
        {
            return new JournalServiceApiRequest(client, async c => await c.GetCompaniesAsync())
            {
                Description = "Requesting list of companies...",
                ProcessResponse = r =>
                {
                    if (r.Status == ApiRequestStatus.Accepted)
                        client.Mapping.ApiDataItemsStore["Companies"] = ((IEnumerable<JournalCompanyItem>)((JournalServiceApiResponse)r).Result).Select(e => new JournalApiDataItem { Key = e.ID, Description = e.Name }).ToList();
                }
            };
        }
    }
}
