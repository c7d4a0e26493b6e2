using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Belvovan.UK.Workings;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Newtonsoft.Json;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A bureau's statistics over its employers' data files (the recent files): one row for each
    /// employer, named by the chosen RecentFile columns, with the chosen fields worked out from its
    /// file for the dates from FromDate to ToDate. The definition is kept as JSON in the user's
    /// settings.
    /// </summary>
    public class BureauStatisticsReport
    {
        /// <summary>
        /// The RecentFile columns an employer can be named by.
        /// </summary>
        public static readonly string[] IdentityPropertyNameOptions = { nameof(RecentFile.EmployerName), nameof(RecentFile.EmployerReference), nameof(RecentFile.ClientManager), nameof(RecentFile.ClientStatus), nameof(RecentFile.FilePath) };

        public string BureauName { get; set; }

        public DateTime FromDate { get; set; } = Constants.StartOfPayrollCalendar;

        public DateTime ToDate { get; set; } = Constants.StartOfFollowingPayrollCalendar.AddDays(-1);

        public List<string> IdentityPropertyNames { get; set; } = new List<string> { nameof(RecentFile.EmployerName) };

        public List<string> FieldNames { get; set; } = BureauStatisticsReportField.DefaultFields.Select(e => e.Identifier).ToList();

        /// <summary>
        /// The definition stored, or a new one where none is.
        /// </summary>
        public static BureauStatisticsReport FromJson(string json)
        {
            return string.IsNullOrEmpty(json) ? new BureauStatisticsReport() : JsonConvert.DeserializeObject<BureauStatisticsReport>(json, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        [JsonIgnore]
        public IEnumerable<BureauStatisticsReportField> Fields => FieldNames.Select(e => BureauStatisticsReportField.DefaultFields.FirstOrDefault(f => f.Identifier == e)).Where(e => e != null);

        /// <summary>
        /// The column headings: the identity columns' descriptions, then the fields' names.
        /// </summary>
        public IEnumerable<string> GetHeadings()
        {
            return IdentityPropertyNames.Select(e => typeof(RecentFile).GetProperty(e).GetCustomAttribute<System.ComponentModel.DescriptionAttribute>().Description).Concat(Fields.Select(e => e.Name));
        }

        /// <summary>
        /// One row for each file: its identity values, then each field worked out from the file
        /// (a file that cannot be opened gives "Unavailable").
        /// </summary>
        public IEnumerable<string[]> GetRows(IEnumerable<RecentFile> files)
        {
            foreach (RecentFile file in files)
            {
                IEnumerable<string> identity = IdentityPropertyNames.Select(e => Convert.ToString(typeof(RecentFile).GetProperty(e).GetValue(file), CultureInfo.InvariantCulture));
                string[] values;
                try
                {
                    using (Entities entities = Entities.FromFile(file.FilePath))
                    {
                        values = Fields.Select(e => e.GetValue(entities, FromDate, ToDate)).ToArray();
                    }
                }
                catch (Exception)
                {
                    values = Fields.Select(e => "Unavailable").ToArray();
                }

                yield return identity.Concat(values).ToArray();
            }
        }

        public string GetCsv(IEnumerable<RecentFile> files)
        {
            StringBuilder builder = new StringBuilder();
            foreach (IEnumerable<string> line in new[] { GetHeadings() }.Concat(GetRows(files)))
            {
                builder.AppendLine(string.Join(",", line.Select(e => CsvUtilities.Escape(e, false))));
            }

            return builder.ToString();
        }
    }

    /// <summary>
    /// A figure the bureau statistics report can give for an employer.
    /// </summary>
    public class BureauStatisticsReportField
    {
        private readonly Func<Entities, DateTime, DateTime, object> _getValue;

        public BureauStatisticsReportField(string identifier, string name, int twoColumnOrder, Func<Entities, DateTime, DateTime, object> getValue)
        {
            Identifier = identifier;
            Name = name;
            TwoColumnOrder = twoColumnOrder;
            _getValue = getValue;
        }

        public string Identifier { get; }

        public string Name { get; }

        /// <summary>
        /// Where the field stands in the dialog's two columns, read across.
        /// </summary>
        public int TwoColumnOrder { get; }

        public string GetValue(Entities entities, DateTime fromDate, DateTime toDate)
        {
            object value = _getValue(entities, fromDate, toDate);
            return value is decimal amount ? amount.ToString("0.00", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static IEnumerable<Payslip> ClosedPayslips(Entities entities, DateTime fromDate, DateTime toDate)
        {
            return entities.Payslips.Where(e => !e.IsOpen && e.PayDate >= fromDate && e.PayDate <= toDate).ToList();
        }

        private static IEnumerable<SubcontractorPayslip> ClosedSubcontractorPayslips(Entities entities, DateTime fromDate, DateTime toDate)
        {
            return entities.SubcontractorPayslips.Where(e => !e.IsOpen && e.TaxPeriodEndDate >= fromDate && e.TaxPeriodEndDate <= toDate).ToList();
        }

        private static int Sent(Entities entities, DateTime fromDate, DateTime toDate, params GatewaySubmissionType[] types)
        {
            DateTime endDate = toDate.AddDays(1);
            return entities.GatewaySubmissions.Where(e => e.Status == GatewaySubmissionStatus.Accepted && e.DateSubmitted >= fromDate && e.DateSubmitted < endDate).ToList().Count(e => types.Contains(e.Type));
        }

        public static readonly List<BureauStatisticsReportField> DefaultFields = new List<BureauStatisticsReportField>
        {
            new BureauStatisticsReportField("Employees", "Employees", 0, (c, f, t) => c.Employees.Count()),
            new BureauStatisticsReportField("EmployeesPaid", "Employees paid", 2, (c, f, t) => ClosedPayslips(c, f, t).Select(e => e.EmployeeId).Distinct().Count()),
            new BureauStatisticsReportField("Payslips", "Payslips finalised", 4, (c, f, t) => ClosedPayslips(c, f, t).Count()),
            new BureauStatisticsReportField("GrossPay", "Gross pay", 6, (c, f, t) => ClosedPayslips(c, f, t).Sum(e => e.GrossPay)),
            new BureauStatisticsReportField("Subcontractors", "Subcontractors", 1, (c, f, t) => c.Subcontractors.Count()),
            new BureauStatisticsReportField("SubcontractorsPaid", "Subcontractors paid", 3, (c, f, t) => ClosedSubcontractorPayslips(c, f, t).Select(e => e.SubcontractorId).Distinct().Count()),
            new BureauStatisticsReportField("SubcontractorPayslips", "Subcontractor payments", 5, (c, f, t) => ClosedSubcontractorPayslips(c, f, t).Count()),
            new BureauStatisticsReportField("FpsSent", "FPS submissions sent", 7, (c, f, t) => Sent(c, f, t, GatewaySubmissionType.Fps, GatewaySubmissionType.AdditionalFps)),
            new BureauStatisticsReportField("EpsSent", "EPS submissions sent", 8, (c, f, t) => Sent(c, f, t, GatewaySubmissionType.Eps)),
            new BureauStatisticsReportField("Cis300Sent", "CIS300 returns sent", 9, (c, f, t) => Sent(c, f, t, GatewaySubmissionType.Cis300))
        };
    }
}

namespace Belvovan.UK.BrightPay.Data.Documents
{
    /// <summary>
    /// The bureau statistics report as a document: its heading and dates, then a table with a row
    /// for each employer.
    /// </summary>
    public class BureauStatisticsReportDocument : FlowDocument
    {
        public BureauStatisticsReportDocument(BureauStatisticsReport report, IEnumerable<RecentFile> files)
        {
            string[] headings = report.GetHeadings().ToArray();
            double width = 1.0 / headings.Length;
            Add(DocumentUtilities.GetTitleParagraph(string.IsNullOrEmpty(report.BureauName) ? "Bureau Statistics Report" : report.BureauName, string.Format("Bureau Statistics Report - {0:dd/MM/yyyy} to {1:dd/MM/yyyy}", report.FromDate, report.ToDate), false, false));
            Add(new Table(headings.Select((e, i) => new TableColumn(width, i < report.IdentityPropertyNames.Count ? null : "Right")).ToArray(),
                new TableRow(headings) { CellClassName = "th" },
                report.GetRows(files).Select(e => new TableRow(e))));
            DocumentUtilities.WithDefaultTableClasses(this);
        }
    }
}
