/*
 * Lays out a reconciliation table with a block of three rows for each item, in the order given.
 * The rows hold the finalised payslip amounts, the amounts from submitted PSRs, and the amounts
 * returned from Revenue. Only the first row of a block carries the tax month; the other two leave
 * that cell blank. Cells take their colours from the classes registered at the end. Each match
 * flag on an item decides whether its amount is shown plain, with class o, or with class g.
 */
using System.Collections.Generic;
using Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.Data.Documents
{
    public class RevenueReconciliationsDocument : FlowDocument
    {
        public RevenueReconciliationsDocument(Entities context, IEnumerable<RevenueReconciliation> reconciliations)
        {
            Add(DocumentUtilities.GetTitleParagraph(context.Employer.Name, "Revenue Reconciliation"));

            var table = new Table(new[]
            {
                new TableColumn(0.125),
                new TableColumn(0.175),
                new TableColumn(0.1, "Right"),
                new TableColumn(0.1, "Right"),
                new TableColumn(0.1, "Right"),
                new TableColumn(0.1, "Right"),
                new TableColumn(0.1, "Right")
            }, new TableRow("Tax Month", "Amount", "Tax", "USC", "PRSI", "LPT", "Total") { CellClassName = "th" });

            Add(table);
            foreach (var item in reconciliations)
            {
                // The td1 class gives the opening row of each block the border and padding defined
                // for it at the end, so that row marks where each tax month begins.
                table.Add(new TableRow(new TableCell($"{item.PeriodEndDate:MMMM yyyy}"),
                    new TableCell("Finalised payslips in BrightPay").WithStyles("font-style:italic"),
                    new TableCell($"{"€"}{item.FinalisedTax:N02}"),
                    new TableCell($"{"€"}{item.FinalisedUsc:N02}"),
                    new TableCell($"{"€"}{item.FinalisedPrsi:N02}"),
                    new TableCell($"{"€"}{item.FinalisedLpt:N02}"),
                    new TableCell($"{"€"}{item.FinalisedTotal:N02}"))
                { CellClassName = "td1" });
                // A submitted amount whose match flag is false gets class o. A matching one keeps
                // no class and uses the default cell style.
                table.Add(new TableRow(new TableCell(" "),
                    new TableCell("Submitted PSRs in BrightPay").WithStyles("font-style:italic"),
                    new TableCell($"{"€"}{item.SubmittedTax:N02}") { ClassName = item.IsSubmittedTaxMatch ? null : "o" },
                    new TableCell($"{"€"}{item.SubmittedUsc:N02}") { ClassName = item.IsSubmittedUscMatch ? null : "o" },
                    new TableCell($"{"€"}{item.SubmittedPrsi:N02}") { ClassName = item.IsSubmittedPrsiMatch ? null : "o" },
                    new TableCell($"{"€"}{item.SubmittedLpt:N02}") { ClassName = item.IsSubmittedLptMatch ? null : "o" },
                    new TableCell($"{"€"}{item.SubmittedTotal:N02}") { ClassName = item.IsSubmittedTotalMatch ? null : "o" }));
                // The returned figures are shown only when the tax, USC, PRSI and LPT flags are
                // all set. If any of them is null, the whole row falls back to dashes with class
                // d.
                if (item.IsReturnedTaxMatch != null && item.IsReturnedUscMatch != null
                    && item.IsReturnedPrsiMatch != null && item.IsReturnedLptMatch != null)
                {
                    // Each returned amount is bold and takes class g when its flag is true and o
                    // when it is false. For example, matching tax but mismatched USC shows the tax
                    // with g and the USC with o.
                    table.Add(new TableRow(new TableCell(" "),
                        new TableCell("RETURNED FROM REVENUE").WithStyles("font-style:italic"),
                        new TableCell($"{"€"}{item.ReturnedTax:N02}") { ClassName = item.IsReturnedTaxMatch.Value ? "g" : "o" }.WithStyles("font-weight:bold"),
                        new TableCell($"{"€"}{item.ReturnedUsc:N02}") { ClassName = item.IsReturnedUscMatch.Value ? "g" : "o" }.WithStyles("font-weight:bold"),
                        new TableCell($"{"€"}{item.ReturnedPrsi:N02}") { ClassName = item.IsReturnedPrsiMatch.Value ? "g" : "o" }.WithStyles("font-weight:bold"),
                        new TableCell($"{"€"}{item.ReturnedLpt:N02}") { ClassName = item.IsReturnedLptMatch.Value ? "g" : "o" }.WithStyles("font-weight:bold"),
                        new TableCell($"{"€"}{item.ReturnedTotal:N02}") { ClassName = item.IsReturnedTotalMatch.Value ? "g" : "o" }.WithStyles("font-weight:bold")));
                }
                else
                {
                    table.Add(new TableRow(new TableCell(" "),
                        new TableCell("RETURNED FROM REVENUE").WithStyles("font-style:italic"),
                        new TableCell("–") { ClassName = "d" },
                        new TableCell("–") { ClassName = "d" },
                        new TableCell("–") { ClassName = "d" },
                        new TableCell("–") { ClassName = "d" }, new TableCell("–") { ClassName = "d" }));
                }
            }

            // Registers the cell classes used above and their colours, together with the default
            // table classes.
            this.WithDefaultTableClasses().SetClasses(
                new Class<TableCell>("td1", "padding:5 0;border-width:1 0 0 0;border-color:#aaaaaa"),
                new Class<TableCell>("o", "color:#af7105"),
                new Class<TableCell>("g", "color:#008206"),
                new Class<TableCell>("d", "color:#8d8e8f"));
        }
    }
}
