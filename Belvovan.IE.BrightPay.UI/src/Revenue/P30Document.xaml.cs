/*
 * Builds a printable summary of P30 returns for one employer as a flow document. The constructor
 * stores the employer as the data context and keeps the P30 sequence, then loads the XAML. All
 * table content is built in the Loaded handler, which unsubscribes itself first. For each P30 it
 * adds a month heading and a nine-column table: a header row, one row per week in end-date order,
 * and a footer with that P30's own totals. When more than one P30 is supplied, a final Totals
 * table adds up the figures across all of them and takes the balance from the last one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Belvovan.IE.BrightPay.Data;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.UI.Revenue
{
    /// <inheritdoc cref="FlowDocument" />
    /// <summary>
    /// Interaction logic for P30Document.xaml
    /// </summary>
    public partial class P30Document
    {
        #region Properties

        /// <summary>
        /// The employer is read back from DataContext by a direct cast. Replacing DataContext with
        /// another type makes this throw InvalidCastException. A null DataContext gives null, which
        /// then fails when Name is read in the Loaded handler.
        /// </summary>
        private Employer Employer => (Employer)DataContext;

        /// <summary>
        /// The Loaded handler enumerates this sequence many times: First, the foreach loop, Count,
        /// six Sum calls and Last. A deferred LINQ query passed in is therefore re-run on each of
        /// those calls.
        /// </summary>
        private IEnumerable<P30> P30s { get; set; }

        #endregion Properties

        #region Constructors

        public P30Document(Employer employer, IEnumerable<P30> p30s)
        {
            //Data
            DataContext = employer;
            // Both values are assigned before InitializeComponent, so they are already in place
            // when the XAML content is created and before Loaded can fire.
            P30s = p30s;

            InitializeComponent();
        }

        #endregion Constructors

        #region Event handlers

        /// <summary>
        /// Builds every run, heading and table of the document from Employer and P30s. Nothing is
        /// generated until the document is loaded.
        /// </summary>
        private void FlowDocument_Loaded(object sender, RoutedEventArgs args)
        {
            //Unsubscribe
            Loaded -= FlowDocument_Loaded;

            // First() throws InvalidOperationException on an empty sequence, so the caller must
            // pass at least one P30. Only the first P30's period type is read, so the title
            // assumes all P30s share it. The enum description gets "ly" appended, so a description
            // of "Month" would read "Monthly".
            PeriodTypeRun.Text = ((P30PeriodType)P30s.First().PeriodType).GetDescription() + "ly";

            //Data
            EmployerNameRun.Text = Employer.Name;
            EmployerRegistrationNumberRun.Text = Employer.EmployerRegistrationNumber;

            //Create P30 monthly tables
            foreach (var p30 in P30s)
            {
                //Header
                Blocks.Add(new Paragraph(new Run(p30.PeriodEndDate.ToString("MMMM")))
                {
                    // The heading is the full month name of the P30's end date in the current
                    // culture, so an end date of 31 March gives "March". FindResource throws if
                    // the style key is not defined in the document's resources.
                    Style = (Style)FindResource("Heading2Paragraph")
                });

                //Table
                var table = new Table();

                // These are star widths, so they are proportions of the table width rather than
                // fixed sizes. The nine widths add up to 10.6, so this first column gets 1.8/10.6,
                // about 17% of the width. Every row below must add exactly nine cells in this
                // column order: Week, PAYE, USC, PRSI, LPT, Total, Amount Paid, Balance, Payment
                // Date.
                table.Columns.Add(new TableColumn { Width = new GridLength(1.8, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1.4, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1.4, GridUnitType.Star) });

                // The table is added to the document before it has rows. Rows added to the same
                // object later still show in the document.
                Blocks.Add(table);

                var tableRowGroup = new TableRowGroup();
                table.RowGroups.Add(tableRowGroup);

                //Header

                var headerTableRow = new TableRow();
                tableRowGroup.Rows.Add(headerTableRow);

                // Only the Week header is left-aligned. The money and date headers are
                // right-aligned to sit over their right-aligned values.
                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("Week")))
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("PAYE")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("USC")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("PRSI")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("LPT")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("Total")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("Amount Paid")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("Balance")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("Payment Date")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                // Weeks are sorted by end date, so rows appear in date order whatever order the
                // Weeks collection holds.
                foreach (var p30Week in p30.Weeks.OrderBy(w => w.PeriodEndDate))
                {
                    var tableRow = new TableRow();
                    tableRowGroup.Rows.Add(tableRow);

                    // The week label uses day and short month, for example "1 Mar to 7 Mar".
                    tableRow.Cells.Add(new TableCell(new Paragraph(new Run($"{p30Week.PeriodStartDate:d MMM} to {p30Week.PeriodEndDate:d MMM}"))));

                    // "N02" gives group separators and two decimals, so 1234.5 prints as
                    // "1,234.50" in an English culture. The euro sign is a literal prefix, so a
                    // negative value prints as "€-12.00".
                    tableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + p30Week.Paye.ToString("N02"))) { TextAlignment = TextAlignment.Right }));
                    tableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + p30Week.Usc.ToString("N02"))) { TextAlignment = TextAlignment.Right }));
                    tableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + p30Week.Prsi.ToString("N02"))) { TextAlignment = TextAlignment.Right }));
                    tableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + p30Week.Lpt.ToString("N02"))) { TextAlignment = TextAlignment.Right }));
                    // AmountDue fills the Total column.
                    tableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + p30Week.AmountDue.ToString("N02"))) { TextAlignment = TextAlignment.Right }));
                    // Weeks carry no payment figures, so the Amount Paid, Balance and Payment Date
                    // cells show a dash.
                    tableRow.Cells.Add(new TableCell(new Paragraph(new Run("–")) { TextAlignment = TextAlignment.Right }));
                    tableRow.Cells.Add(new TableCell(new Paragraph(new Run("–")) { TextAlignment = TextAlignment.Right }));
                    tableRow.Cells.Add(new TableCell(new Paragraph(new Run("–")) { TextAlignment = TextAlignment.Right }));
                }

                var footerTableRow = new TableRow();
                tableRowGroup.Rows.Add(footerTableRow);

                // The footer reads the totals stored on the P30 itself rather than adding up the
                // week rows shown above. If the stored totals and week values disagree, the table
                // shows both as they are.
                footerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("TOTAL")))
                {
                    Style = (Style)FindResource("FooterTableCell")
                });

                footerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + p30.Paye.ToString("N02"))) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("FooterTableCell")
                });

                footerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + p30.Usc.ToString("N02"))) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("FooterTableCell")
                });

                footerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + p30.Prsi.ToString("N02"))) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("FooterTableCell")
                });

                footerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + p30.Lpt.ToString("N02"))) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("FooterTableCell")
                });

                footerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + p30.AmountDue.ToString("N02"))) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("FooterTableCell")
                });

                // Amount paid and balance exist only at P30 level, so they appear in the footer
                // and not in the week rows.
                footerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + p30.AmountPaid.ToString("N02"))) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("FooterTableCell")
                });

                footerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + p30.Balance.ToString("N02"))) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("FooterTableCell")
                });

                // When no payment date is recorded, a dash is shown, matching the placeholder used
                // in the week rows.
                footerTableRow.Cells.Add(new TableCell(new Paragraph(new Run(p30.PaymentDate.HasValue ? p30.PaymentDate.Value.ToString("d MMM") : "–")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("FooterTableCell")
                });

            }

            //Create grand total and payment table
            if (P30s.Count() > 1)
            {
                // The Totals section is added only when more than one P30 is given. With exactly
                // one P30, its footer already shows the same figures.
                Blocks.Add(new Paragraph(new Run("Totals"))
                {
                    Style = (Style)FindResource("Heading2Paragraph")
                });

                //Table
                var table = new Table();

                // These use the same nine star widths as the monthly tables, so the Totals columns
                // line up with the tables above.
                table.Columns.Add(new TableColumn { Width = new GridLength(1.8, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1.4, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1, GridUnitType.Star) });
                table.Columns.Add(new TableColumn { Width = new GridLength(1.4, GridUnitType.Star) });

                Blocks.Add(table);

                var tableRowGroup = new TableRowGroup();
                table.RowGroups.Add(tableRowGroup);

                var headerTableRow = new TableRow();
                tableRowGroup.Rows.Add(headerTableRow);

                // This header cell is blank because the Totals table has no Week or Payment Date
                // values. Keeping the cell preserves the nine-column layout.
                headerTableRow.Cells.Add(new TableCell
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("PAYE")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("USC")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("PRSI")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("LPT")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("Total")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("Amount Paid")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                headerTableRow.Cells.Add(new TableCell(new Paragraph(new Run("Balance")) { TextAlignment = TextAlignment.Right })
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                // The empty trailing header cell sits over the Payment Date column position.
                headerTableRow.Cells.Add(new TableCell
                {
                    Style = (Style)FindResource("HeaderTableCell")
                });

                var tableRow = new TableRow();
                tableRowGroup.Rows.Add(tableRow);

                // The empty cell fills the Week column position.
                tableRow.Cells.Add(new TableCell());

                // Each figure is added up across all P30s. For example, PAYE of 100.00 and 250.50
                // gives "€350.50".
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + P30s.Sum(p => p.Paye).ToString("N02"))) { TextAlignment = TextAlignment.Right }));
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + P30s.Sum(p => p.Usc).ToString("N02"))) { TextAlignment = TextAlignment.Right }));
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + P30s.Sum(p => p.Prsi).ToString("N02"))) { TextAlignment = TextAlignment.Right }));
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + P30s.Sum(p => p.Lpt).ToString("N02"))) { TextAlignment = TextAlignment.Right }));
                // This adds up each P30's AmountDue, the same values shown in the Total column of
                // the monthly footers.
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + P30s.Sum(p => p.AmountDue).ToString("N02"))) { TextAlignment = TextAlignment.Right }));
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + P30s.Sum(p => p.AmountPaid).ToString("N02"))) { TextAlignment = TextAlignment.Right }));
                // The balance is not summed. It is taken from the last P30 in the sequence as
                // supplied, not sorted by date, so the caller's order decides which balance
                // appears. For example, balances of 40.00 then 0.00 show "€0.00".
                tableRow.Cells.Add(new TableCell(new Paragraph(new Run("€" + P30s.Last().Balance.ToString("N02"))) { TextAlignment = TextAlignment.Right }));
                // The trailing empty cell keeps the row at nine cells to match the header.
                tableRow.Cells.Add(new TableCell());
            }
        }
        #endregion Event handlers
    }
}
