using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// Every request sent to the pension provider and every answer it gave for the submissions (of a period's
    /// contributions, or of the account's enrolments or another exchange), the latest first.
    /// </summary>
    public partial class WebServiceLogsDialog
    {
        /// <summary>
        /// A request or answer as the dialogs show it: an answer carries its HTTP status.
        /// </summary>
        public class Item
        {
            public DateTime Date { get; set; }

            public int? HttpStatusCode { get; set; }

            public string Title => HttpStatusCode == null ? "Request" : $"Response ({HttpStatusCode})";

            public string Content { get; set; }
        }

        public WebServiceLogsDialog(AeContributionsSubmission submission)
            : this(submission.Account, submission.WebServiceThreads)
        {
        }

        public WebServiceLogsDialog(AeAccount account, AeWebServiceThreadType type)
            : this(account, account.WebServiceThreads.Where(e => e.Type == type))
        {
        }

        private WebServiceLogsDialog(AeAccount account, IEnumerable<AeWebServiceThread> threads)
        {
            Items = threads.SelectMany(GetItems).OrderByDescending(e => e.Date).ToList();
            Description = $"The messages exchanged with {account.Name}.";
            InitializeComponent();
        }

        public string Description { get; }

        public List<Item> Items { get; }

        internal static IEnumerable<Item> GetItems(AeWebServiceThread thread)
        {
            return thread == null ? Enumerable.Empty<Item>() : thread.Messages.OrderBy(e => e.Date).Select(e => new Item
            {
                Date = e.Date.ToLocalTime(),
                HttpStatusCode = e.HasAttribute("HttpStatusCode") ? Convert.ToInt32(e.GetAttribute("HttpStatusCode")) : (int?)null,
                Content = e.Content
            }).ToList();
        }
    }
}
