using Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// The title paragraph and the style classes the printed documents share. A document sets its
    /// own classes after these, so a class of the same name given there wins.
    /// </summary>
    public static class DocumentUtilities
    {
        /// <summary>
        /// The "h1" title: the title, then the subtitle in light text, on the same line or, with
        /// isSubtitleOnNewLine, on a line of its own. The title starts a new page unless
        /// isBreakPageBefore is false.
        /// </summary>
        public static Paragraph GetTitleParagraph(string title, string subtitle, bool isSubtitleOnNewLine = false, bool isBreakPageBefore = true)
        {
            var paragraph = new Paragraph(
                new Inline(title),
                new Inline(isSubtitleOnNewLine ? System.Environment.NewLine + subtitle : " \u00A0·\u00A0 " + subtitle).WithClass("h1-sub")).WithClass("h1");
            if (!isBreakPageBefore)
            {
                paragraph.WithStyles("break-page-before:false;");
            }
            return paragraph;
        }

        /// <summary>
        /// Puts a header before everything else in the document (block 0, which a caller can take
        /// off again with RemoveAt(0)): the label in white on the colour, taking labelWidth of the
        /// width, and beside it the title paragraph with the subtitle on its own line.
        /// </summary>
        public static void AddTitleHeader(this FlowDocument document, string label, string colour, string title, string subtitle, double labelWidth = 0.15)
        {
            document.Insert(0, new Table(new[] { new TableColumn(labelWidth), new TableColumn(1 - labelWidth) },
                    new[] { new TableRow(new TableCell(new Paragraph(label).WithClass("h1").WithStyles("color:#ffffff;text-align:center;font-weight:bold;line-height:68;")).WithStyles("background-color:" + colour + ";"), new TableCell(GetTitleParagraph(title, subtitle, true, false).WithStyles("margin:0 0 0 20"))) })
                .WithStyles("margin:0 0 40 0;"));
        }

        /// <summary>
        /// Sets the heading and text classes: "h1" (with "h1-sub"), "h2", "h3" and "lead".
        /// </summary>
        public static FlowDocument WithDefaultClasses(this FlowDocument document)
        {
            return document.WithClasses(
                new Class<Paragraph>("margin:0 0 10 0;font-size:12;"),
                new Class<Paragraph>("h1", "margin:0 0 20 0;font-size:28;font-weight:normal;break-page-before:true;keep-with-next:true;", false),
                new Class<Inline>("h1-sub", "color:#7f7f7f;", false),
                new Class<Paragraph>("h2", "margin:20 0 10 0;font-size:20;font-weight:normal;keep-with-next:true;", false),
                new Class<Paragraph>("h3", "margin:10 0 5 0;font-size:15;font-weight:bold;keep-with-next:true;", false),
                new Class<Paragraph>("lead", "margin:0 0 20 0;font-size:14;color:#444444;", false));
        }

        /// <summary>
        /// The default classes and the table cell classes the documents name in their rows: "th"
        /// (header), "td" (body), "td1" (first row of a group), "tf" (totals) and "st" (a small
        /// key/value table).
        /// </summary>
        public static FlowDocument WithDefaultTableClasses(this FlowDocument document)
        {
            return document.WithDefaultClasses().WithClasses(
                new Class<Table>("margin:0 0 20 0;"),
                new Class<Table>("st", "margin:0 0 10 0;", false),
                new Class<TableCell>("padding:3 4;"),
                new Class<TableCell>("th", "padding:3 4;font-weight:bold;border-width:0 0 1 0;border-color:#cccccc;", false),
                new Class<TableCell>("td", "padding:3 4;border-width:0 0 1 0;border-color:#eeeeee;", false),
                new Class<TableCell>("td1", "padding:3 4;border-width:1 0 0 0;border-color:#cccccc;", false),
                new Class<TableCell>("tf", "padding:3 4;font-weight:bold;border-width:1 0 0 0;border-color:#cccccc;", false));
        }
    }
}
