/*
 * Builds a summary of every P30 held in the context: a title with the employer name, one table row
 * per P30 in period order, and a footer of totals. The rows and the footer both come from one
 * ordered list, so the sums cover exactly the rows shown.
 */
using System.Linq;
using Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.Data.Documents
{
    public class P30sDocument : FlowDocument
    {
        public P30sDocument(Entities context)
        {
            Add(DocumentUtilities.GetTitleParagraph(context.Employer.Name, "2026 Revenue Payments"));

            var table = new Table(new[]
            {
                new TableColumn(0.17),
                new TableColumn(0.09, "Right"),
                new TableColumn(0.09, "Right"),
                new TableColumn(0.09, "Right"),
                new TableColumn(0.09, "Right"),
                new TableColumn(0.09, "Right"),
                new TableColumn(0.09, "Right"),
                new TableColumn(0.145, "Right"),
                new TableColumn(0.09, "Right"),
                new TableColumn(0.145, "Right")
            }, new TableRow("Tax Month", "Tax", "USC", "PRSI", "LPT", "Total", "Paid", "Balance", "Payment Date") { CellClassName = "th" });

            Add(table);
            // Ordering by PeriodEndDate puts the latest P30 last, which the footer relies on for
            // its balance. ToList lets the rows and each footer sum reuse one list.
            var p30s = context.P30s.OrderBy(e => e.PeriodEndDate).ToList();
            table.AddRange(p30s.Select(e => new TableRow($"{e.PeriodStartDate:MMMM yyyy}",
                $"{"€"}{e.Paye:N02}",
                $"{"€"}{e.Usc:N02}",
                $"{"€"}{e.Prsi:N02}",
                $"{"€"}{e.Lpt:N02}",
                $"{"€"}{e.AmountDue:N02}",
                $"{"€"}{e.AmountPaid:N02}",
                $"{"€"}{e.Balance:N02}",
                e.PaymentDate?.ToString("d MMMM yyyy") ?? "–")));
            // Amounts are summed, but the balance is the last P30's own balance: balances of 100
            // then 40 give €40.00, not €140.00. Last() throws on an empty list, so at least one
            // P30 is needed.
            table.AddFooter(new TableRow("YEAR TOTAL",
                $"{"€"}{p30s.Sum(e => e.Paye):N02}",
                $"{"€"}{p30s.Sum(e => e.Usc):N02}",
                $"{"€"}{p30s.Sum(e => e.Prsi):N02}",
                $"{"€"}{p30s.Sum(e => e.Lpt):N02}",
                $"{"€"}{p30s.Sum(e => e.AmountDue):N02}",
                $"{"€"}{p30s.Sum(e => e.AmountPaid):N02}",
                $"{"€"}{p30s.Last().Balance:N02}",
                "–") { CellClassName = "tf" });

            this.WithDefaultTableClasses().SetClasses();
        }
    }
}
