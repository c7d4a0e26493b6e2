/*
 * Creates a Xero API request that posts journal entries and, once the response arrives, opens the
 * address that the response returns. PostJournalEntries only configures and returns the request
 * without sending it. Its ProcessResponse callback reads the response later and reports problems
 * through ProcessResponseError instead of throwing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data.Xero
{
    /// <summary>
    ///     Provides extended functionality for exporting journal entries to Xero.
    /// </summary>
    public class XeroJournal
    {
        public static XeroApiRequest PostJournalEntries(XeroApiClient client, string journalEntries)
        {
            var request = new XeroApiRequest(client, journalEntries)
            {
                Description = "Sending journal entries...",
                ProcessingDescription = "Processing response...",
                Content = journalEntries,
            };
            // The callback closes over request, so it reads whatever Response the request holds
            // when it runs; with no response it does nothing.
            request.ProcessResponse = () =>
            {
                var response = (XeroApiResponse)request.Response;
                if (response == null)
                {
                    return;
                }
                try
                {
                    // A non-string attribute becomes null through as, and TryCreate rejects it
                    // just as it rejects a malformed address.
                    var importUrl = response.GetAttribute("ExportUrl") as string;
                    Uri importUri;
                    // Only absolute http or https addresses are passed on, so a relative path, a
                    // file address or any other scheme never reaches Process.Start.
                    if (!Uri.TryCreate(importUrl, UriKind.Absolute, out importUri)
                        || (importUri.Scheme != Uri.UriSchemeHttps && importUri.Scheme != Uri.UriSchemeHttp))
                    {
                        request.ProcessResponseError = "An error occurred processing the response. The returned address is not a valid web address.";
                        return;
                    }
                    var startInfo = new System.Diagnostics.ProcessStartInfo
                    {
                        FileName = importUri.AbsoluteUri,
                        WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
                    };
                    System.Diagnostics.Process.Start(startInfo);
                }
                catch (Exception exc)
                {
                    // Any failure, from reading the attribute or from launching, is stored as
                    // error text with the exception message appended.
                    request.ProcessResponseError = string.Format("An error occurred processing the response. {0}", exc.Message);
                }
            };
            return request;
        }
    }
}
