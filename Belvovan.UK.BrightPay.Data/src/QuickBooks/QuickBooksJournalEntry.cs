/*
 * Turns payroll journal entries into QuickBooks journal-entry POST requests, one request for each
 * distinct posting date, sent in ascending date order. Each request's body is JSON built by
 * ConvertToJson from just that date's entries. Its response handler traces a warning when a
 * successful reply lacks the expected content. The requests are produced lazily by an iterator, so
 * no request is built until the caller enumerates them. The entries are also enumerated again for
 * each date.
 */
using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities;
using Belvovan.Utilities.WebServiceConsumer;

namespace Belvovan.UK.BrightPay.Data.QuickBooks
{
    /// <summary>
    /// The class modelling the postings sent.
    /// </summary>
    /// <remarks>
    /// See <see href="https://developer.intuit.com/app/developer/qbo/docs/api/accounting/JournalEntry"/>
    /// </remarks>
    public class QuickBooksJournalEntry
    {
        /// <summary>
        /// Because this method uses yield return, an authentication exception thrown by the request
        /// constructor only surfaces during enumeration, not when this method is called.
        /// </summary>
        public static IEnumerable<QuickBooksApiRequest> GetPostJournalEntriesRequests(
            QuickBooksApiClient client, IEnumerable<JournalEntry> journalEntries)
        {
            // Entries dated 3 Mar, 1 Mar and 3 Mar give two requests: one for 1 Mar, then one for
            // 3 Mar.
            var dates = journalEntries.Select(e => e.Date).Distinct().OrderBy(e => e);
            foreach (var date in dates)
            {
                // A SingleRequest leaves "journalentry" unchanged, so the request posts to
                // {root}/company/{realmId}/journalentry, with no requestid query since none is
                // passed.
                yield return new QuickBooksApiRequest(client, QuickBooksMessageType.SingleRequest, 
                    "journalentry", method: "POST")
                {
                    Description = $"Sending journal for {date:d MMMM yyyy}...",
                    Content = ConvertToJson(journalEntries.Where(e => e.Date == date)),
                    ProcessResponse = r =>
                    {
                        // The as-cast together with the null-conditional check means a response of
                        // another type or a non-success status skips every check below.
                        var response = r as QuickBooksApiResponse;
                        if (response?.Status == ApiRequestStatus.Success)
                        {
                            var content = response.ContentInfo;
                            if (content == null)
                            {
                                response.Request.Client.
                                    TraceLine("Warning: response 'ContentInfo' is missing.");
                                return;
                            }

                            // Check that the journal has been created.
                            if (!content.TryGetValue("JournalEntry", out _))
                            {
                                response.Request.Client.
                                    TraceLine("Warning: 'JournalEntry' key not found.");
                                return;
                            }

                            // Each missing key is only traced and the handler returns; it throws
                            // nothing.
                            if (!content.TryGetValue("time", out _))
                            {
                                response.Request.Client.
                                    TraceLine("Warning: 'time' key not found.");
                                return;
                            }
                       }
                    }
                };
            }
        }

        /// <summary>
        /// Each entry becomes one line, a debit or a credit against the account whose value is the
        /// entry's Code. For example, a credit of 100 to code "7000" gives PostingType "Credit" and
        /// AccountRef value "7000".
        /// </summary>
        private static string ConvertToJson(IEnumerable<JournalEntry> journalEntries)
        {
            var lines = new List<Dictionary<string, object>>();
            foreach (var entry in journalEntries)
            {
                var info = new Dictionary<string, object> {
                    [nameof(JournalEntry.Amount)] = entry.Amount,
                    ["DetailType"] = "JournalEntryLineDetail",
                    ["Description"] = entry.Reference,
                    ["JournalEntryLineDetail"] = new Dictionary<string, object>
                    {
                        ["PostingType"] = entry.IsCredit ? "Credit" : "Debit",
                        ["AccountRef"] = new Dictionary<string, object>
                        {
                            ["value"] = entry.Code
                        }
                    }
                };
                // The line Description starts as the entry's Reference and is replaced by the
                // entry's Description only when that is non-empty.
                if (!string.IsNullOrEmpty(entry.Description))
                    info["Description"] = entry.Description;

                lines.Add(info);
            }

            // TxnDate comes from the first entry. That is sound here because the caller passes
            // only entries sharing one date, and never an empty set, since each date comes from
            // the entries themselves.
            var info2 = new Dictionary<string, object> 
            {
                ["TxnDate"] = journalEntries.First().Date.ToString("yyyy-MM-dd"),
                ["PrivateNote"] = "Sent from BrightPay",
                ["Line"] = lines
            };
            return info2.Serialise(true);
        }
    }
}
