/*
 * Builds a printable report for one P30 period: a title naming the employer and the period's
 * month, then a table with one row per week and a footer row of month totals. Week rows show each
 * week's tax, USC, PRSI, LPT and amount due. Paid, balance and payment date appear only in the
 * footer, and every footer figure is read from the P30 itself rather than summed from the weeks.
 */
using System.Linq;
using Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.Data.Documents
{
    public class P30Document : FlowDocument
    {
        public P30Document(Entities context, P30 p30)
        {
            Add(DocumentUtilities.GetTitleParagraph(context.Employer.Name, $"{p30.PeriodEndDate:MMMM yyyy} Revenue Payment"));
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
            }, new TableRow("Tax Week", "Tax", "USC", "PRSI", "LPT", "Total", "Paid", "Balance", "Payment Date") { CellClassName = "th" });

            Add(table);
            // Weeks appear in the order OrderedWeeks gives. The last three cells are dashes
            // because paid, balance and date are only read from the P30. N02 gives two decimals
            // with group separators, so 1234.5 shows as €1,234.50 under an English culture.
            table.AddRange(p30.OrderedWeeks.Select(e => new TableRow($"{e.PeriodStartDate:d MMM} to {e.PeriodEndDate:d MMM}",
                $"{"€"}{e.Paye:N02}",
                $"{"€"}{e.Usc:N02}",
                $"{"€"}{e.Prsi:N02}",
                $"{"€"}{e.Lpt:N02}",
                $"{"€"}{e.AmountDue:N02}",
                "–",
                "–",
                "–")));
            // A P30 with no PaymentDate shows a dash in place of a date.
            table.AddFooter(new TableRow("MONTH TOTAL",
                $"{"€"}{p30.Paye:N02}",
                $"{"€"}{p30.Usc:N02}",
                $"{"€"}{p30.Prsi:N02}",
                $"{"€"}{p30.Lpt:N02}",
                $"{"€"}{p30.AmountDue:N02}",
                $"{"€"}{p30.AmountPaid:N02}",
                $"{"€"}{p30.Balance:N02}",
                p30.PaymentDate?.ToString("d MMMM yyyy") ?? "–") { CellClassName = "tf" });

            // Runs once all content has been added, applying the default table classes with no
            // extra classes.
            this.WithDefaultTableClasses().SetClasses();
        }
    }
}
