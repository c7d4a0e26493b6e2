using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;

namespace Belvovan.UK.BrightPay.Data.Documents
{
    /// <summary>
    /// The P11D expenses and benefits of each employee: a page per employee with each benefit
    /// reported after the year end (not payrolled) and its details. With
    /// ExcludingBenefitsTransferred, assets transferred to the employee are left out.
    /// </summary>
    public class BenefitsDocument : FlowDocument
    {
        public BenefitsDocument(BenefitTaxAccountingMethod method, IEnumerable<Employee> employees)
        {
            bool isFirst = true;
            foreach (Employee employee in employees)
            {
                Add(DocumentUtilities.GetTitleParagraph(employee.FullName, "P11D Expenses and Benefits " + StatementDocument.TaxYear, false, !isFirst));
                isFirst = false;
                Add(new Paragraph(string.Format("{0} ({1})", employee.Context?.Employer?.Name, employee.Context?.Employer?.FullPayeReference)).WithClass("lead"));
                List<Benefit> benefits = employee.Benefits.Where(e => e.TaxAccountingMethod == BenefitTaxAccountingMethod.P11d && (method != BenefitTaxAccountingMethod.ExcludingBenefitsTransferred || e.Type != BenefitType.AssetsTransferred)).OrderBy(e => e.Type).ToList();
                if (benefits.Count == 0)
                {
                    Add(new Paragraph("There are no benefits to report."));
                }

                foreach (Benefit benefit in benefits)
                {
                    Add(new Paragraph(benefit.Type.GetDescription()).WithClass("h2"));
                    Add(new Table(new[] { new TableColumn(0.5), new TableColumn(0.5, "Right") },
                        benefit.Properties.OrderBy(e => e.Order).Select(e => new TableRow(new[] { Regex.Replace(e.Name, "(?<=[a-z])(?=[A-Z])", " "), StatementDocument.Format(e) }) { CellClassName = "td" })));
                }
            }

            DocumentUtilities.WithDefaultTableClasses(this);
        }
    }

    /// <summary>
    /// The year end statement of each subcontractor: the payments, materials and CIS deductions of
    /// each closed payslip of the tax year, and their totals.
    /// </summary>
    public class SubcontractorYearEndDocument : FlowDocument
    {
        public SubcontractorYearEndDocument(IEnumerable<Subcontractor> subcontractors)
        {
            bool isFirst = true;
            foreach (Subcontractor subcontractor in subcontractors)
            {
                Employer employer = subcontractor.Context?.Employer;
                List<SubcontractorPayslip> payslips = subcontractor.GetClosedPayslips();
                Add(DocumentUtilities.GetTitleParagraph(subcontractor.FullName, "Subcontractor Year End Statement " + StatementDocument.TaxYear, false, !isFirst));
                isFirst = false;
                Add(new Table(new[] { new TableColumn(0.3), new TableColumn(0.7) },
                    new[]
                    {
                        new TableRow(new[] { "Contractor", employer?.Name }),
                        new TableRow(new[] { "Contractor's PAYE reference", employer?.FullPayeReference }),
                        new TableRow(new[] { "Subcontractor's UTR", subcontractor.Utr }),
                        new TableRow(new[] { "Verification number", subcontractor.VerificationNumber })
                    }).WithClass("st"));
                Add(new Table(new[] { new TableColumn(0.25), new TableColumn(0.25, "Right"), new TableColumn(0.25, "Right"), new TableColumn(0.25, "Right") },
                    new TableRow(new[] { "Tax period", "Gross payments", "Cost of materials", "CIS deducted" }) { CellClassName = "th" },
                    payslips.Select(e => new TableRow(new[] { string.Format("{0} {1} (ending {2:d MMM yyyy})", e.GetTaxPeriodType().Name, e.TaxPeriodNumber, e.TaxPeriodEndDate), e.GrossPay.ToString("N02"), e.CostOfMaterials.ToString("N02"), e.CisDeduction.ToString("N02") }) { CellClassName = "td" }),
                    new TableRow(new[] { "Total", payslips.Sum(e => e.GrossPay).ToString("N02"), payslips.Sum(e => e.CostOfMaterials).ToString("N02"), payslips.Sum(e => e.CisDeduction).ToString("N02") }) { CellClassName = "tf" }));
            }

            DocumentUtilities.WithDefaultTableClasses(this);
        }
    }

    /// <summary>
    /// The statutory payments (sick, maternity, paternity, adoption, shared parental, parental
    /// bereavement, neonatal care) of each employee, payslip by payslip, with their totals.
    /// </summary>
    public class StatutoryPayDocument : FlowDocument
    {
        public StatutoryPayDocument(Employee[] employees)
        {
            bool isFirst = true;
            foreach (Employee employee in employees)
            {
                Add(DocumentUtilities.GetTitleParagraph(employee.FullName, "Statutory Payments " + StatementDocument.TaxYear, false, !isFirst));
                isFirst = false;
                var payments = employee.Payslips.OrderBy(e => e.Period.EndDate).SelectMany(e => new[]
                {
                    Tuple.Create(e, "SSP", e.StatutorySickPayPayments.Sum(f => f.Amount)),
                    Tuple.Create(e, "SMP", e.StatutoryMaternityPayPayments.Sum(f => f.Amount)),
                    Tuple.Create(e, "SPP", e.StatutoryPaternityPayPayments.Sum(f => f.Amount) + e.StatutoryPaternityPayForAdoptionPayments.Sum(f => f.Amount) + e.OrdinaryStatutoryPaternityPayPayments.Sum(f => f.Amount) + e.OrdinaryStatutoryPaternityPayForAdoptionPayments.Sum(f => f.Amount) + e.AdditionalStatutoryPaternityPayPayments.Sum(f => f.Amount) + e.AdditionalStatutoryPaternityPayForAdoptionPayments.Sum(f => f.Amount)),
                    Tuple.Create(e, "SAP", e.StatutoryAdoptionPayPayments.Sum(f => f.Amount)),
                    Tuple.Create(e, "ShPP", e.StatutorySharedParentalPayPayments.Sum(f => f.Amount)),
                    Tuple.Create(e, "SPBP", e.StatutoryParentalBereavementPayPayments.Sum(f => f.Amount)),
                    Tuple.Create(e, "SNCP", e.StatutoryNeonatalCarePayPayments.Sum(f => f.Amount))
                }).Where(e => e.Item3 != 0m).ToList();
                Add(new Table(new[] { new TableColumn(0.5), new TableColumn(0.25), new TableColumn(0.25, "Right") },
                    new TableRow(new[] { "Period", "Payment", "Amount" }) { CellClassName = "th" },
                    payments.Select(e => new TableRow(new[] { string.Format("{0} {1} (ending {2:d MMM yyyy}){3}", e.Item1.Period.Type.Name, e.Item1.Period.Number, e.Item1.Period.EndDate, e.Item1.IsOpen ? " - open" : null), e.Item2, e.Item3.ToString("N02") }) { CellClassName = "td" }),
                    new TableRow(new[] { "Total", null, payments.Sum(e => e.Item3).ToString("N02") }) { CellClassName = "tf" }));
            }

            DocumentUtilities.WithDefaultTableClasses(this);
        }
    }

    /// <summary>
    /// HMRC's receipt for a submission, read from its gateway messages: the submission, when it was
    /// sent, the gateway's correlation ID and timestamp, the IRmark of what was sent, and the
    /// gateway's answer.
    /// </summary>
    public class HmrcReceiptDocument : FlowDocument
    {
        public HmrcReceiptDocument(GatewaySubmission submission)
        {
            GatewayMessage request = submission.Messages.Where(e => e.Name == "Request").OrderBy(e => e.Date).FirstOrDefault();
            GatewayMessage response = submission.Messages.Where(e => e.Name == "Response").OrderByDescending(e => e.Date).FirstOrDefault();
            XmlDocument responseXml = StatementDocument.Load(response?.Xml);
            XmlDocument requestXml = StatementDocument.Load(request?.Xml);
            Add(DocumentUtilities.GetTitleParagraph("HMRC Receipt", submission.Type.GetShortName(), false, false));
            Add(new Table(new[] { new TableColumn(0.3), new TableColumn(0.7) },
                new[]
                {
                    new TableRow(new[] { "Submission", submission.Description }),
                    new TableRow(new[] { "Sent", submission.DateSubmitted?.ToLocalTime().ToString("d MMMM yyyy HH:mm:ss") }),
                    new TableRow(new[] { "Correlation ID", StatementDocument.Select(responseXml, "//*[local-name()='CorrelationID']") }),
                    new TableRow(new[] { "Gateway timestamp", StatementDocument.Select(responseXml, "//*[local-name()='GatewayTimestamp']") }),
                    new TableRow(new[] { "IRmark", StatementDocument.Select(requestXml, "//*[local-name()='IRmark']") }),
                    new TableRow(new[] { "Status", submission.Status.GetDescription() })
                }).WithClass("st"));
            Add(new Paragraph("Answer").WithClass("h2"));
            Add(new Paragraph(StatementDocument.Select(responseXml, "//*[local-name()='Body']") ?? "No answer has been received."));
            DocumentUtilities.WithDefaultTableClasses(this);
        }
    }

    internal static class StatementDocument
    {
        public static string TaxYear => Constants.StartOfPayrollCalendar.Year + "/" + Constants.StartOfFollowingPayrollCalendar.ToString("yy");

        public static string Format(BenefitProperty property)
        {
            return property.DecimalValue?.ToString("N02") ?? property.DateValue?.ToString("d MMMM yyyy") ?? (property.BooleanValue.HasValue ? (property.BooleanValue.Value ? "Yes" : "No") : property.StringValue);
        }

        public static XmlDocument Load(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }

            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            return document;
        }

        public static string Select(XmlDocument document, string xpath)
        {
            string text = document?.SelectSingleNode(xpath)?.InnerText;
            return string.IsNullOrWhiteSpace(text) ? null : text.Trim();
        }
    }
}
