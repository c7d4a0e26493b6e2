using System.Collections.Generic;
using System.Linq;
using Belvovan.BrightPay.Cloud.Vendor.Client;

namespace Belvovan.UK.BrightPay.Data.JournalService
{
    public class JournalServiceJournalEntry
    {
        /// <summary>
        /// One journal per pay date, posted to the mapping's company in pounds.
        /// </summary>
        public static IEnumerable<JournalServiceApiRequest> GetPostJournalEntriesRequests(JournalServiceApiClient client, IEnumerable<JournalEntry> journalEntries)
        {
            NominalLedgerMapping mapping = client.Mapping;
            foreach (var date in journalEntries.Select(e => e.Date).Distinct().OrderBy(e => e))
            {
                List<JournalLine> lines = journalEntries.Where(e => e.Date == date).Select(e => new JournalLine
                {
                    AccountId = e.Code,
                    Description = e.Description,
                    Reference = e.Reference,
                    Amount = e.Amount,
                    IsCredit = e.IsCredit,
                    TrackingCategoryName = mapping.IsTracking ? mapping.TrackingCategoryName : null,
                    TrackingOptionName = e.TrackingOptionName
                }).ToList();
                yield return new JournalServiceApiRequest(client, async c => await c.PostJournalsAsync(mapping.CompanyIdentifier, lines, date, CurrencyCode.GBP))
                {
                    Description = $"Sending journal for {date:d MMMM yyyy}..."
                };
            }
        }
    }
}
