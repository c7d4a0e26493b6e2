using System.Collections.Generic;
using System.Linq;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// What the pension provider refused in the latest submission (of a period's contributions, or of the account's
    /// enrolments or another exchange): each answer it gave with an error status, with its body.
    /// </summary>
    public partial class WebServiceErrorsDialog
    {
        public WebServiceErrorsDialog(AeContributionsSubmission submission)
            : this(submission.Account, submission.WebServiceThreads)
        {
        }

        public WebServiceErrorsDialog(AeAccount account, AeWebServiceThreadType type)
            : this(account, account.WebServiceThreads.Where(e => e.Type == type))
        {
        }

        private WebServiceErrorsDialog(AeAccount account, IEnumerable<AeWebServiceThread> threads)
        {
            Items = WebServiceLogsDialog.GetItems(threads.LastOrDefault()).Where(e => e.HttpStatusCode >= 400).ToList();
            Description = Items.Any() ? $"{account.Name} returned these errors for the latest submission." : $"{account.Name} returned no errors for the latest submission.";
            InitializeComponent();
        }

        public string Description { get; }

        public List<WebServiceLogsDialog.Item> Items { get; }
    }
}
