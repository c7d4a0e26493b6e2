using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities.Documents;

namespace Belvovan.UK.BrightPay.Data.Documents
{
    /// <summary>
    /// The credit transfers of a period: each payee's bank details, reference and the amount sent,
    /// and the total.
    /// </summary>
    public class CreditTransfersDocument : FlowDocument
    {
        public CreditTransfersDocument(Entities context, IPeriod period, IEnumerable<IStatement> statements, decimal total)
        {
            Add(PaymentDocuments.GetTitle(context, period, "Credit Transfers"));
            Add(new Table(new[] { new TableColumn(0.3), new TableColumn(0.15), new TableColumn(0.15), new TableColumn(0.25), new TableColumn(0.15, "Right") },
                new TableRow(new[] { "Payee", "Sort code", "Account number", "Reference", "Amount" }) { CellClassName = "th" },
                statements.Select(e => new TableRow(new[] { e.Payee.ToString(), e.Payee.PaymentBankSortCode, e.Payee.PaymentBankAccountNumber, e.Payee.PaymentBankReference, e.OverridingPaymentAmount.ToString("N02") }) { CellClassName = "td" }),
                new TableRow(new[] { "Total", null, null, null, total.ToString("N02") }) { CellClassName = "tf" }));
            DocumentUtilities.WithDefaultTableClasses(this);
        }
    }

    /// <summary>
    /// The cheques to write for a period: each payee and amount, and the total.
    /// </summary>
    public class ChequePaymentsDocument : FlowDocument
    {
        public ChequePaymentsDocument(Entities context, IPeriod period, IEnumerable<IStatement> statements, decimal total)
        {
            Add(PaymentDocuments.GetTitle(context, period, "Cheque Payments"));
            Add(new Table(new[] { new TableColumn(0.7), new TableColumn(0.3, "Right") },
                new TableRow(new[] { "Payee", "Amount" }) { CellClassName = "th" },
                statements.Select(e => new TableRow(new[] { e.Payee.ToString(), e.PaymentAmount.ToString("N02") }) { CellClassName = "td" }),
                new TableRow(new[] { "Total", total.ToString("N02") }) { CellClassName = "tf" }));
            DocumentUtilities.WithDefaultTableClasses(this);
        }
    }

    /// <summary>
    /// The cash to draw for a period: each payee's amount and the notes and coins it takes (the
    /// denominations the employer uses), and the totals of the summary.
    /// </summary>
    public class CashRequirementDocument : FlowDocument
    {
        private static readonly string[] Denominations = { "£100", "£50", "£20", "£10", "£5", "£2", "£1", "50p", "20p", "10p", "5p", "2p", "1p" };

        public CashRequirementDocument(Entities context, IPeriod period, IEnumerable<IStatement> statements, CashRequirement summary, decimal total)
        {
            Add(PaymentDocuments.GetTitle(context, period, "Cash Requirement"));
            List<int> used = Enumerable.Range(0, Denominations.Length).Where(i => Counts(summary)[i].HasValue).ToList();
            Add(new Table(new[] { new TableColumn(0.25), new TableColumn(0.12, "Right") }.Concat(used.Select(i => new TableColumn(0.63 / used.Count, "Right"))).ToArray(),
                new TableRow(new[] { "Payee", "Amount" }.Concat(used.Select(i => Denominations[i])).ToArray()) { CellClassName = "th" },
                statements.Select(e => new TableRow(new[] { e.Payee.ToString(), e.PaymentAmount.ToString("N02") }.Concat(used.Select(i => Counts(e.CashRequirement)[i]?.ToString())).ToArray()) { CellClassName = "td" }),
                new TableRow(new[] { "Total", total.ToString("N02") }.Concat(used.Select(i => Counts(summary)[i]?.ToString())).ToArray()) { CellClassName = "tf" }));
            DocumentUtilities.WithDefaultTableClasses(this);
        }

        private static int?[] Counts(CashRequirement cash)
        {
            return new[] { cash.OneHundredPoundNotes, cash.FiftyPoundNotes, cash.TwentyPoundNotes, cash.TenPoundNotes, cash.FivePoundNotes, cash.TwoPoundCoins, cash.OnePoundCoins, cash.FiftyPenceCoins, cash.TwentyPenceCoins, cash.TenPenceCoins, cash.FivePenceCoins, cash.TwoPenceCoins, cash.OnePenceCoins };
        }
    }

    internal static class PaymentDocuments
    {
        internal static Paragraph GetTitle(Entities context, IPeriod period, string title)
        {
            return DocumentUtilities.GetTitleParagraph(context.Employer.Name, string.Format("{0} - {1} {2} (ending {3:dd/MM/yyyy})", title, period.Type.Name, period.Number, period.EndDate), true, false);
        }
    }
}
