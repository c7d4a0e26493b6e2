/*
 * Renders one employer's quarterly CSO EHECS return as a printable flow document. The constructor
 * reads the employer's CSO enterprise number and contact fields and the return's type, quarter,
 * date, comments and Submission figures. It appends content in a fixed order: a title, a two-panel
 * table of submission details and totals, a large table of employee figures split across three
 * occupational columns, and an optional comments section. Every Submission figure passes through
 * FormatValue, which chooses currency or plain number formatting. Style classes are attached last,
 * after all content has been added.
 */
namespace Belvovan.IE.BrightPay.Data.Documents
{
    using Belvovan.IE.Workings;
    using Belvovan.Utilities;
    using Belvovan.Utilities.Documents;

    /// <summary>
    /// A FlowDocument subclass whose entire content is created in its constructor. It adds no
    /// fields, so a constructed instance is simply the finished report. The only other member is
    /// the private static FormatValue helper, which keeps number formatting the same across every
    /// table in the report.
    /// </summary>
    public class CsoEhecsDocument : FlowDocument
    {
        /// <summary>
        /// Builds the report from two sources. The employer supplies the name, CSO enterprise
        /// number and contact details. The return supplies the return type, quarter, submission
        /// date, comments and the Submission object holding every figure. Neither argument, nor
        /// csoEhecs.Submission, is checked for null; a null throws when it is first dereferenced,
        /// and only Comments is tested. Sections are appended with Add, so moving an Add call
        /// reorders the printed report.
        /// </summary>
        public CsoEhecsDocument(Employer employer, CsoEhecs csoEhecs)
        {
            // The first element is a title paragraph pairing the employer's name with the fixed
            // label for this return. The two boolean arguments go unchanged to
            // DocumentUtilities.GetTitleParagraph, so change them only with that helper's meaning
            // in view.
            this.Add(DocumentUtilities.GetTitleParagraph(employer.Name, "CSO EHECS", true, false));

            // A one-row table whose column values 0.48, 0.04 and 0.48 sum to 1. Submission details
            // sit on the left, an empty gutter cell in the middle and currency totals on the
            // right, each an h3 heading over a nested label/value table with right-aligned values
            // and td rows. The inline style removes this table's border and adds a 20-unit bottom
            // margin. Quarter ending counts Quarter in three-month steps from
            // StartOfPayrollCalendar, then steps back a day. If the calendar began on a month's
            // first day, quarter 2 reaches the first of the seventh month, and AddDays(-1) gives
            // the last day of the sixth.
            this.Add(new Table(
                    new[] { new TableColumn(0.48), new TableColumn(0.04), new TableColumn(0.48) },
                    new[] { new TableRow(
                            new TableCell(
                                    new Paragraph("Submission details") { ClassName = "h3" },
                                    new Table(
                                            new[] { new TableColumn(0.5), new TableColumn(0.5) },
                                            new[] {
                                            new TableRow(new TableCell("CSO Enterprise Number"), new TableCell(employer.CsoEnterpriseNumber).WithStyles("text-align:right")) { CellClassName = "td" },
                                            new TableRow(new TableCell("Return type"), new TableCell(EnumUtilities.GetDescription(csoEhecs.ReturnType)).WithStyles("text-align:right")) { CellClassName = "td" },
                                            new TableRow(new TableCell("Quarter ending"), new TableCell((Constants.StartOfPayrollCalendar.AddMonths(3 * csoEhecs.Quarter).AddDays(-1)).ToString("d MMMM yyyy")).WithStyles("text-align:right")) { CellClassName = "td" },
                                            new TableRow(new TableCell("Submission date"), new TableCell(csoEhecs.Date.ToString("d MMMM yyyy")).WithStyles("text-align:right")) { CellClassName = "td" },
                                            new TableRow(new TableCell("Contact name"), new TableCell(employer.CsoContactName).WithStyles("text-align:right")) { CellClassName = "td" },
                                            new TableRow(new TableCell("Contact position"), new TableCell(employer.CsoContactPosition).WithStyles("text-align:right")) { CellClassName = "td" },
                                            new TableRow(new TableCell("Contact phone number"), new TableCell(employer.CsoContactPhoneNumber).WithStyles("text-align:right")) { CellClassName = "td" },
                                            new TableRow(new TableCell("Contact email address"), new TableCell(employer.CsoContactEmailAddress).WithStyles("text-align:right")) { CellClassName = "td" } })),
                            new TableCell(),
                            new TableCell(new Paragraph("Totals") { ClassName = "h3" }, new Table(
                                new[] { new TableColumn(0.66), new TableColumn(0.34) },
                                new[] {
                                new TableRow(new TableCell("Employer’s liability insurance paid"), new TableCell(FormatValue(csoEhecs.Submission.LibIns, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                                new TableRow(new TableCell("Training costs"), new TableCell(FormatValue(csoEhecs.Submission.TrExp, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                                new TableRow(new TableCell("Recruitment costs"), new TableCell(FormatValue(csoEhecs.Submission.OtExp, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                                new TableRow(new TableCell("Training subsidies received"), new TableCell(FormatValue(csoEhecs.Submission.TrSub, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                                new TableRow(new TableCell("Other subsidies received"), new TableCell(FormatValue(csoEhecs.Submission.OtSub, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                                new TableRow(new TableCell("Refunds from Social Welfare"), new TableCell(FormatValue(csoEhecs.Submission.Rfund, true)).WithStyles("text-align:right")) { CellClassName = "td" } }))) }).WithStyles("margin:0 0 20 0;border-width:0;"));

            // The employee table has a 0.40 label column and three 0.20 value columns. The single
            // TableRow passed before the row array is the header, styled th. It names the
            // managers/professionals, clerical/sales/service and production/transport/other
            // columns, so every body row lists its values in the same Mg, Cl, Ot order to line up.
            // Counts, averages and hours are formatted without the currency flag, keeping up to
            // three decimals for fractional averages. Wage, pension, PRSI, insurance, redundancy,
            // social contribution and benefit rows pass true and show euros with two decimals.
            this.Add(
                new Table(
                    new[] { new TableColumn(0.40), new TableColumn(0.20), new TableColumn(0.20), new TableColumn(0.20) },
                    new TableRow(new TableCell(new Paragraph("Employees") { ClassName = "h3" }.WithStyles("margin:0")), new TableCell("Managers and Professionals").WithStyles("text-align:right;padding:5 0 5 10;"), new TableCell("Clerical, Sales and Service Workers").WithStyles("text-align:right;padding:5 0 5 10;"), new TableCell("Production, Transport Workers, Tradepersons and Others").WithStyles("text-align:right;padding:5 0 5 10;")) { CellClassName = "th" },
                    new[] {
                    new TableRow(
                            new TableCell("Number of full-time employees at start of quarter"),
                            new TableCell(FormatValue(csoEhecs.Submission.FstFtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.FstFtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.FstFtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Number of full-time employees at end of quarter"),
                            new TableCell(FormatValue(csoEhecs.Submission.LstFtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.LstFtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.LstFtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Number of full-time employees hired during quarter"),
                            new TableCell(FormatValue(csoEhecs.Submission.HireFtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.HireFtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.HireFtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Number of part-time employees at start of quarter"),
                            new TableCell(FormatValue(csoEhecs.Submission.FstPtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.FstPtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.FstPtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Number of part-time employees at end of quarter"),
                            new TableCell(FormatValue(csoEhecs.Submission.LstPtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.LstPtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.LstPtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Number of part-time employees hired during quarter"),
                            new TableCell(FormatValue(csoEhecs.Submission.HirePtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.HirePtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.HirePtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Average number of apprentices engaged during quarter"),
                            new TableCell(FormatValue(csoEhecs.Submission.AppMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.AppCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.AppOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Average number of other persons engaged during quarter"),
                            new TableCell(FormatValue(csoEhecs.Submission.OtPerMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OtPerCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OtPerOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Average number of job vacancies at end of quarter"),
                            new TableCell(FormatValue(csoEhecs.Submission.VacMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.VacCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.VacOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Number of full-time and part-time employees on National Minimum Wage (or below) at end of quarter"),
                            new TableCell(FormatValue(csoEhecs.Submission.NMWMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.NMWCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.NMWOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Regular wages & salaries (full-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.RegWgFtMg, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.RegWgFtCl, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.RegWgFtOt, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Overtime wages (full-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.OvrtFtMg, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OvrtFtCl, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OvrtFtOt, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Regular wages & salaries (part-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.RegWgPtMg, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.RegWgPtCl, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.RegWgPtOt, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Overtime wages (part-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.OvrtPtMg, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OvrtPtCl, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OvrtPtOt, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Total wages & salaries (apprentices)"),
                            new TableCell(FormatValue(csoEhecs.Submission.AppWgMg, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.AppWgCl, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.AppWgOt, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Paid contracted hours (full-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.CHrsFtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.CHrsFtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.CHrsFtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Paid overtime hours (full-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.OTHrFtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OTHrFtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OTHrFtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Paid contracted hours (part-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.CHrsPtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.CHrsPtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.CHrsPtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Paid overtime hours (part-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.OTHrPtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OTHrPtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OTHrPtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Paid contracted hours (apprentices)"),
                            new TableCell(FormatValue(csoEhecs.Submission.CHrsApMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.CHrsApCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.CHrsApOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Paid overtime hours (apprentices)"),
                            new TableCell(FormatValue(csoEhecs.Submission.OTHrApMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OTHrApCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OTHrApOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Paid hours not worked - annual leave (full-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.ALFtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.ALFtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.ALFtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Paid hours not worked - maternity leave (full-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.MatFtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.MatFtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.MatFtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Paid hours not worked - sick leave (full-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.SicFtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.SicFtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.SicFtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Paid hours not worked - other leave (full-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.OtLFtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OtLFtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OtLFtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Paid hours not worked - annual leave (part-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.ALPtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.ALPtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.ALPtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Paid hours not worked - maternity leave (part-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.MatPtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.MatPtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.MatPtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Paid hours not worked - sick leave (part-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.SicPtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.SicPtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.SicPtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Paid hours not worked - other leave (part-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.OtLPtMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OtLPtCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OtLPtOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Paid hours not worked - annual leave (apprentices)"),
                            new TableCell(FormatValue(csoEhecs.Submission.LApMg)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.LApCl)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.LApOt)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Employer's contributions to pension funds"),
                            new TableCell(FormatValue(csoEhecs.Submission.PenMg, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.PenCl, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.PenOt, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Employer's Statutory PRSI (full-time and part-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.PRSIMg, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.PRSICl, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.PRSIOt, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Income continuance insurance (full-time and part-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.IncCtMg, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.IncCtCl, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.IncCtOt, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Redundancy payments (full-time and part-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.RedMg, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.RedCl, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.RedOt, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Total Social contributions (apprentices)"),
                            new TableCell(FormatValue(csoEhecs.Submission.SSecApMg, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.SSecApCl, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.SSecApOt, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Total cost of private use of company cars (full-time and part-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.CarMg, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.CarCl, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.CarOt, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Total cost of accommodation benefits (full-time and part-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.HseMg, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.HseCl, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.HseOt, true)).WithStyles("text-align:right")) { CellClassName = "td" },
                    new TableRow(
                            new TableCell("Total cost of other benefits (full-time and part-time employees)"),
                            new TableCell(FormatValue(csoEhecs.Submission.OtBenMg, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OtBenCl, true)).WithStyles("text-align:right"),
                            new TableCell(FormatValue(csoEhecs.Submission.OtBenOt, true)).WithStyles("text-align:right")) { CellClassName = "td" } }));


            // Comments are optional. string.IsNullOrEmpty makes the whole section, spacer and
            // heading included, appear only when text exists. A return with no comments therefore
            // ends at the employee table rather than showing an empty Comments heading. Text made
            // only of spaces is not empty, so it still produces the section.
            if (!string.IsNullOrEmpty(csoEhecs.Comments))
            {
                // A paragraph holding a single space serves as a spacer line. It separates the
                // employee table from the comments heading that follows.
                this.Add(new Paragraph(" "));
                // The heading uses the same h3 class as the Submission details, Totals and
                // Employees headings, so all section titles share one size and margin.
                this.Add(new Paragraph("Comments") { ClassName = "h3" });
                // The comment text is placed in a single paragraph exactly as stored, with no
                // trimming, wrapping or formatting applied here.
                this.Add(new Paragraph(csoEhecs.Comments));
            }

            // The DocumentUtilities default classes are applied first, then SetClasses supplies
            // this report's own class definitions. Both calls run after every Add, once the whole
            // content tree exists. The class names used above (h3, th and td) are given styles in
            // the list that follows.
            DocumentUtilities.WithDefaultClasses(this);
            // h3 sets section headings to font size 20 with margin 0 0 10 0. th pads header cells
            // by 5 and bolds them. td pads body cells by 5 and draws a 1-wide top border in
            // #dddddd, giving a light rule between rows. The Class<Table> entry has no name, only
            // a style with a 1-wide bottom border. The outer summary table sets border-width:0
            // inline. Styles are CSS-like strings with space-separated margin, padding and border
            // values.
            this.SetClasses(
                new Class<Paragraph>("h2", "margin:45 0 15 0;font-size:24;font-weight:normal;keep-with-next:true", false),
                new Class<Paragraph>("h3", "margin:0 0 10 0;font-size:20;font-weight:400;", false),
                new Class<Paragraph>("att-key", "margin:0;font-style:italic;color:#7f7f7f;text-align:left;font-weight:600", false),
                new Class<Paragraph>("att-val", "margin:0 0 8 0;font-size:14;font-weight:bold;text-align:left;", false),
                new Class<Table>("border-width:0 0 1 0;border-color:#dddddd;"),
                new Class<TableCell>("th", "padding:5 0;font-weight:bold;", false),
                new Class<TableCell>("td", "padding:5 0;border-width:1 0 0 0;border-color:#dddddd;", false),
                new Class<TableCell>("td-none", "padding:25 0;border-width:1 0 0 0;border-color:#dddddd;color:#7f7f7f;text-align:center;", false),
                new Class<TableCell>("tf", "padding:5 0;border-width:1 0 0 0;border-color:#dddddd;font-style:italic", false));
        }

        /// <summary>
        /// Shared formatter for every Submission figure in the report. Because isCurrency defaults
        /// to false, count, average and hours rows pass only the value, while monetary rows pass
        /// true. Both paths use the current culture's separators, so the same return can print with
        /// different punctuation under different regional settings.
        /// </summary>
        private static string FormatValue(decimal value, bool isCurrency = false)
        {
            // Money values take this branch. The choice rests only on the flag, never on the size
            // or sign of the value, so each caller decides the format by whether it passes true.
            if (isCurrency)
            {
                // The euro sign is a literal prefix that does not depend on culture. N02 is the
                // standard numeric format with exactly two decimals and group separators. Under an
                // English culture, 1234.5 becomes €1,234.50 and 0 becomes €0.00. -12 becomes
                // €-12.00, because the minus sign comes from the number format after the literal
                // symbol.
                return string.Format("€{0:N02}", value);
            }

            // The custom format '#,0.###' adds group separators, always shows at least one integer
            // digit, and keeps up to three decimals, dropping trailing zeros. So 1234 gives 1,234,
            // 0 gives 0, 37.50 gives 37.5, and 12.34567 is rounded to 12.346. Separator characters
            // come from the current culture.
            return value.ToString("#,0.###");
        }
    }
}
