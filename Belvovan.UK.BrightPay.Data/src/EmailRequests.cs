using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;
using Belvovan.Utilities;
using Belvovan.Utilities.DispatcherClient;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A request to the e-mail dispatcher with one e-mail for each employee or subcontractor that has
    /// an e-mail address, sent from the dispatcher's domain (the "Dispatcher.Domain" app setting) with
    /// the employer's reply-to address, subject and message, and the document attached as a PDF the
    /// dispatcher makes from the employer's e-mail template and the document's figures.
    /// </summary>
    public abstract class EmailDocumentsRequest : Request
    {
        protected EmailDocumentsRequest(string url) : base(url)
        {
        }

        /// <summary>
        /// Adds the e-mail to address (none without one): subject, message and file name with their
        /// smart text filled from the entity, and the document pages to convert, protected by
        /// password when one is given.
        /// </summary>
        protected void AddPart(string address, string replyTo, string cc, string subject, string body, string fileName, string password, object entity, params Tuple<string, Dictionary<string, object>>[] pages)
        {
            EmailPart part = CreatePart(address, replyTo, cc, FillSmartText(subject, entity), FillSmartText(body, entity));
            if (part == null)
            {
                return;
            }

            part.Attachments.Add(new EmailPartAttachment
            {
                Type = EmailPartAttachmentType.Pdf,
                Filename = GetPdfFileName(FillSmartText(fileName, entity)),
                Password = string.IsNullOrEmpty(password) ? null : password,
                Content = EmailPartAttachment.GetFixedDocumentBuilderContent(pages),
                Convert = true
            });
            Parts.Add(part);
        }

        /// <summary>
        /// An e-mail to address (null when there is none) from the dispatcher's domain.
        /// </summary>
        protected static EmailPart CreatePart(string address, string replyTo, string cc, string subject, string body)
        {
            if (string.IsNullOrWhiteSpace(address))
            {
                return null;
            }

            EmailPart part = new EmailPart
            {
                Domain = ConfigurationManager.AppSettings["Dispatcher.Domain"],
                DomainUser = "docs",
                ReplyTo = replyTo,
                Subject = subject,
                Body = body
            };
            part.To.Add(new MailAddress(address.Trim()));
            foreach (string copy in Regex.Split(cc ?? string.Empty, @"\s*,\s*").Where(e => !string.IsNullOrWhiteSpace(e)))
            {
                part.Cc.Add(new MailAddress(copy.Trim()));
            }

            return part;
        }

        protected static string GetPdfFileName(string fileName)
        {
            fileName = FileUtilities.RemoveInvalidFilenameCharacters(Regex.Replace(fileName ?? "Document", @"\s+", " ").Trim(), "");
            return fileName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) ? fileName : fileName + ".pdf";
        }

        /// <summary>
        /// Fills the smart text of subjects, messages and file names: [first-name], [surname],
        /// [works-number], [trading-name], [period-type], [period-number], [period-start-date],
        /// [period-end-date], [pay-date], [tax-year-name] and [tax-year-end-date] (dates with dashes,
        /// as they also make file names).
        /// </summary>
        public static string FillSmartText(string text, object entity)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            Employee employee = entity as Employee ?? (entity as Payslip)?.Employee;
            Subcontractor subcontractor = entity as Subcontractor ?? (entity as SubcontractorPayslip)?.Subcontractor;
            text = text.Replace("[first-name]", employee?.Name ?? subcontractor?.Name)
                .Replace("[surname]", employee?.Surname ?? subcontractor?.Surname)
                .Replace("[works-number]", employee?.WorksNumber ?? subcontractor?.WorksNumber)
                .Replace("[trading-name]", subcontractor?.TradingName)
                .Replace("[tax-year-name]", Constants.StartOfPayrollCalendar.Year + "/" + Constants.StartOfFollowingPayrollCalendar.ToString("yy"))
                .Replace("[tax-year-end-date]", Constants.StartOfFollowingPayrollCalendar.AddDays(-1).ToString("dd-MM-yyyy"));
            if (entity is Payslip payslip)
            {
                text = text.Replace("[period-type]", payslip.Period.Type.Name).Replace("[period-number]", payslip.Period.Number.ToString())
                    .Replace("[period-start-date]", payslip.Period.StartDate.ToString("dd-MM-yyyy")).Replace("[period-end-date]", payslip.Period.EndDate.ToString("dd-MM-yyyy"))
                    .Replace("[pay-date]", payslip.PayDate?.ToString("dd-MM-yyyy"));
            }
            else if (entity is SubcontractorPayslip subcontractorPayslip)
            {
                text = text.Replace("[period-type]", subcontractorPayslip.GetTaxPeriodType().Name).Replace("[period-number]", subcontractorPayslip.TaxPeriodNumber.ToString())
                    .Replace("[period-start-date]", Entities.GetTaxPeriod(subcontractorPayslip.TaxPeriodTypeId, subcontractorPayslip.TaxPeriodEndDate)?.StartDate.ToString("dd-MM-yyyy"))
                    .Replace("[period-end-date]", subcontractorPayslip.TaxPeriodEndDate.ToString("dd-MM-yyyy")).Replace("[pay-date]", subcontractorPayslip.PayDate?.ToString("dd-MM-yyyy"));
            }

            return text;
        }
    }

    /// <summary>
    /// E-mails each employee a payslip (the employer's payslip e-mail template).
    /// </summary>
    public class EmailPayslipsRequest : EmailDocumentsRequest
    {
        public EmailPayslipsRequest(string url, Employer employer, IEnumerable<Payslip> payslips) : base(url)
        {
            foreach (Payslip payslip in payslips)
            {
                AddPart(payslip.Employee.PrimaryEmailAddressValue, employer.PayslipEmailReplyTo, employer.PayslipEmailCc, employer.PayslipEmailSubject, employer.PayslipEmailBody, employer.PayslipExportFileName,
                    employer.PayslipIsPasswordProtected ? payslip.Employee.DocumentPassword : null, payslip, Tuple.Create(employer.PayslipEmailTemplate, payslip.GetPrintablePayslip()));
            }
        }
    }

    /// <summary>
    /// E-mails each employee a P45 with the parts the employer includes.
    /// </summary>
    public class EmailP45sRequest : EmailDocumentsRequest
    {
        public EmailP45sRequest(string url, Employer employer, IEnumerable<Employee> employees) : base(url)
        {
            foreach (Employee employee in employees)
            {
                Dictionary<string, object> p45 = employee.GetP45Dictionary();
                Tuple<string, Dictionary<string, object>>[] parts = new[]
                {
                    employer.P45IsPart1Included ? Tuple.Create(employer.P45EmailTemplate + "-Part1", p45) : null,
                    employer.P45IsPart1AIncluded ? Tuple.Create(employer.P45EmailTemplate + "-Part1A", p45) : null,
                    employer.P45IsPart2Included ? Tuple.Create(employer.P45EmailTemplate + "-Part2", p45) : null,
                    employer.P45IsPart3Included ? Tuple.Create(employer.P45EmailTemplate + "-Part3", p45) : null
                };
                AddPart(employee.PrimaryEmailAddressValue, employer.PayslipEmailReplyTo, employer.PayslipEmailCc, employer.P45EmailSubject, employer.P45EmailBody, employer.P45ExportFileName,
                    employer.PayslipIsPasswordProtected ? employee.DocumentPassword : null, employee, parts);
            }
        }
    }

    /// <summary>
    /// E-mails each employee a P60.
    /// </summary>
    public class EmailP60sRequest : EmailDocumentsRequest
    {
        public EmailP60sRequest(string url, Employer employer, IEnumerable<Employee> employees) : base(url)
        {
            foreach (Employee employee in employees)
            {
                AddPart(employee.PrimaryEmailAddressValue, employer.PayslipEmailReplyTo, employer.PayslipEmailCc, employer.P60EmailSubject, employer.P60EmailBody, employer.P60ExportFileName,
                    employer.PayslipIsPasswordProtected ? employee.DocumentPassword : null, employee, Tuple.Create(employer.P60EmailTemplate, employee.GetP60Dictionary()));
            }
        }
    }

    /// <summary>
    /// E-mails each subcontractor a payment and deduction statement.
    /// </summary>
    public class EmailSubcontractorPayslipsRequest : EmailDocumentsRequest
    {
        public EmailSubcontractorPayslipsRequest(string url, Employer employer, IEnumerable<SubcontractorPayslip> payslips) : base(url)
        {
            foreach (SubcontractorPayslip payslip in payslips)
            {
                AddPart(payslip.Subcontractor.PrimaryEmailAddressValue, employer.PayslipEmailReplyTo, employer.PayslipEmailCc, employer.SubcontractorPayslipEmailSubject, employer.SubcontractorPayslipEmailBody, employer.SubcontractorPayslipExportFileName,
                    employer.PayslipIsPasswordProtected ? payslip.Subcontractor.DocumentPassword : null, payslip, Tuple.Create(employer.SubcontractorPayslipEmailTemplate, payslip.GetPrintablePayslip()));
            }
        }
    }

    /// <summary>
    /// E-mails each recipient a document the program makes itself (GetDocumentBytes gives the PDF,
    /// protected by the recipient's password when asked), with the subject, message and file name
    /// given, their smart text filled by FillSmartTextFunc. The e-mails are made when the request is
    /// sent.
    /// </summary>
    public class EmailFlowDocumentsRequest : EmailDocumentsRequest
    {
        private readonly List<IEmailRecipient> _recipients;
        private readonly string _replyTo;
        private readonly string _cc;
        private readonly string _subject;
        private readonly string _body;
        private readonly string _exportFileName;

        public EmailFlowDocumentsRequest(string url, IEnumerable<IEmailRecipient> recipients, string replyTo, string cc, string subject, string body, string exportFileName, bool isPasswordProtected) : base(url)
        {
            _recipients = recipients.ToList();
            _replyTo = replyTo;
            _cc = cc;
            _subject = subject;
            _body = body;
            _exportFileName = exportFileName;
            IsPasswordProtected = isPasswordProtected;
        }

        public bool IsPasswordProtected { get; private set; }

        public Func<string, object, string> FillSmartTextFunc { get; set; }

        public Func<IEmailRecipient, byte[]> GetDocumentBytes { get; set; }

        public override void Send()
        {
            Parts.Clear();
            Func<string, object, string> fill = FillSmartTextFunc ?? FillSmartText;
            foreach (IEmailRecipient recipient in _recipients)
            {
                EmailPart part = CreatePart(recipient.EmailAddress, _replyTo, _cc, fill(_subject, recipient), fill(_body, recipient));
                if (part == null)
                {
                    continue;
                }

                byte[] bytes = GetDocumentBytes?.Invoke(recipient);
                if (bytes != null)
                {
                    part.Attachments.Add(new EmailPartAttachment { Type = EmailPartAttachmentType.Pdf, Filename = GetPdfFileName(fill(_exportFileName, recipient)), Content = Convert.ToBase64String(bytes) });
                }

                Parts.Add(part);
            }

            base.Send();
        }
    }
}
