using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Builds the GovTalk messages of the CIS submissions (the monthly return and the verification
    /// request) as gateway submissions of the file, ready to send: the envelope with the employer's
    /// references, the body in the return's schema, and the body's IRmark. The sender ID and password
    /// are put in when the submission is sent.
    /// </summary>
    public static partial class Gateway
    {
        private static readonly XNamespace Envelope = "http://www.govtalk.gov.uk/CM/envelope";

        /// <summary>
        /// The CIS300 monthly return of a tax month.
        /// </summary>
        public static class Cis300
        {
            private static readonly XNamespace Ns = "http://www.govtalk.gov.uk/taxation/CISreturn";

            /// <summary>
            /// A return of the subcontractors paid in the tax month (their closed payslips of the
            /// month: payments, materials and tax deducted), or a nil return when none was paid, with
            /// the contractor's declarations.
            /// </summary>
            public static GatewaySubmission Create(Entities context, TaxMonth taxMonth, bool employmentStatusDeclaration, bool verificationDeclaration, bool inactivityDeclaration)
            {
                Employer employer = context.Employer;
                DateTime startDate = taxMonth.StartDate;
                DateTime endDate = taxMonth.EndDate;
                var paid = context.SubcontractorPayslips.Where(e => !e.IsOpen && e.TaxPeriodEndDate >= startDate && e.TaxPeriodEndDate <= endDate).ToList()
                    .GroupBy(e => e.Subcontractor)
                    .Select(e => new { Subcontractor = e.Key, Payments = e.Sum(f => f.GrossPay), Materials = e.Sum(f => f.CostOfMaterials), Deducted = e.Sum(f => f.CisDeduction) })
                    .Where(e => !employer.IsExcludeZeroAmountsInCis300 || e.Payments != 0m || e.Deducted != 0m)
                    .OrderBy(e => e.Subcontractor.FullName)
                    .ToList();

                XElement cisReturn = new XElement(Ns + "CISreturn", Contractor(Ns, employer));
                if (paid.Count == 0)
                {
                    cisReturn.Add(new XElement(Ns + "NilReturn", "yes"));
                }

                foreach (var item in paid)
                {
                    cisReturn.Add(new XElement(Ns + "Subcontractor",
                        SubcontractorName(Ns, item.Subcontractor),
                        Optional(Ns + "WorksRef", item.Subcontractor.WorksNumber),
                        Optional(Ns + "UnmatchedRate", item.Subcontractor.TaxPaymentStatus == SubcontractorTaxPaymentStatus.Unmatched ? "yes" : null),
                        Optional(Ns + "UTR", item.Subcontractor.Utr),
                        Optional(Ns + "CRN", item.Subcontractor.Type == SubcontractorType.Company ? item.Subcontractor.Crn : null),
                        Optional(Ns + "NINO", item.Subcontractor.Type == SubcontractorType.SoleTrader ? item.Subcontractor.Nino : null),
                        Optional(Ns + "VerificationNumber", item.Subcontractor.VerificationNumber),
                        new XElement(Ns + "TotalPayments", Amount(item.Payments)),
                        new XElement(Ns + "CostOfMaterials", Amount(item.Materials)),
                        new XElement(Ns + "TotalDeducted", Amount(item.Deducted))));
                }

                cisReturn.Add(new XElement(Ns + "Declarations",
                    employmentStatusDeclaration && paid.Count > 0 ? new XElement(Ns + "EmploymentStatus", "yes") : null,
                    verificationDeclaration && paid.Count > 0 ? new XElement(Ns + "Verification", "yes") : null,
                    new XElement(Ns + "InformationCorrect", "yes"),
                    inactivityDeclaration ? new XElement(Ns + "Inactivity", "yes") : null));

                return Add(context, GatewaySubmissionType.Cis300, "IR-CIS-CIS300MR", Ns, endDate, cisReturn);
            }
        }

        /// <summary>
        /// The request to verify subcontractors (at most 100 in one request).
        /// </summary>
        public static class CisReq
        {
            private static readonly XNamespace Ns = "http://www.govtalk.gov.uk/taxation/CISrequest";

            /// <summary>
            /// A request to verify the given subcontractors, each with its type, name and the
            /// references HMRC matches it by.
            /// </summary>
            public static GatewaySubmission Create(Entities context, IEnumerable<Subcontractor> subcontractors)
            {
                Employer employer = context.Employer;
                XElement request = new XElement(Ns + "CISrequest", Contractor(Ns, employer));
                foreach (Subcontractor subcontractor in subcontractors)
                {
                    request.Add(new XElement(Ns + "Subcontractor",
                        new XElement(Ns + "Action", subcontractor.VerificationDate.HasValue ? "match" : "verify"),
                        new XElement(Ns + "Type", subcontractor.Type == SubcontractorType.SoleTrader ? "soletrader" : subcontractor.Type.ToString().ToLowerInvariant()),
                        SubcontractorName(Ns, subcontractor),
                        Optional(Ns + "WorksRef", subcontractor.WorksNumber),
                        Optional(Ns + "UTR", subcontractor.Utr),
                        Optional(Ns + "CRN", subcontractor.Type == SubcontractorType.Company ? subcontractor.Crn : null),
                        Optional(Ns + "NINO", subcontractor.Type == SubcontractorType.SoleTrader ? subcontractor.Nino : null),
                        Optional(Ns + "Partnership", subcontractor.Type == SubcontractorType.Partnership ? subcontractor.PartnershipName : null)));
                }

                request.Add(new XElement(Ns + "Declaration", "yes"));
                return Add(context, GatewaySubmissionType.CisReq, "IR-CIS-VERIFY", Ns, null, request);
            }
        }

        private static XElement Contractor(XNamespace ns, Employer employer)
        {
            return new XElement(ns + "Contractor", new XElement(ns + "UTR", employer.Utr), new XElement(ns + "AOref", employer.AccountsOfficeReference));
        }

        /// <summary>
        /// A sole trader by name; a company, partnership or trust by its trading name.
        /// </summary>
        private static XElement SubcontractorName(XNamespace ns, Subcontractor subcontractor)
        {
            return subcontractor.Type == SubcontractorType.SoleTrader
                ? new XElement(ns + "Name", Optional(ns + "Fore", subcontractor.Name), Optional(ns + "Fore", subcontractor.MiddleName), new XElement(ns + "Sur", subcontractor.Surname))
                : new XElement(ns + "TradingName", subcontractor.TradingName ?? subcontractor.CompanyName ?? subcontractor.PartnershipName);
        }

        private static XElement Optional(XName name, string value)
        {
            return string.IsNullOrWhiteSpace(value) ? null : new XElement(name, value.Trim());
        }

        private static string Amount(decimal value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static XElement Amount(XName name, decimal amount)
        {
            return new XElement(name, Amount(amount));
        }

        /// <summary>
        /// The employer's references of an RTI submission (EPS, FPS).
        /// </summary>
        private static XElement EmpRefs(XNamespace ir, Employer employer)
        {
            return new XElement(ir + "EmpRefs",
                new XElement(ir + "OfficeNo", employer.EmployerPayeOfficeNumber),
                new XElement(ir + "PayeRef", employer.EmployerPayeReferenceNumber),
                new XElement(ir + "AORef", employer.AccountsOfficeReference),
                string.IsNullOrEmpty(employer.CotaxReference) ? null : new XElement(ir + "COTAXRef", employer.CotaxReference));
        }

        /// <summary>
        /// The GovTalk message around the return, stamped with its IRmark, as a new ready-to-send
        /// submission of the file.
        /// </summary>
        private static GatewaySubmission Add(Entities context, GatewaySubmissionType type, string messageClass, XNamespace ns, DateTime? periodEnd, XElement content)
        {
            Employer employer = context.Employer;
            XElement keys = new XElement(ns + "Keys",
                new XElement(ns + "Key", new XAttribute("Type", "TaxOfficeNumber"), employer.EmployerPayeOfficeNumber),
                new XElement(ns + "Key", new XAttribute("Type", "TaxOfficeReference"), employer.EmployerPayeReferenceNumber));
            XDocument message = new XDocument(new XElement(Envelope + "GovTalkMessage",
                new XElement(Envelope + "EnvelopeVersion", "2.0"),
                new XElement(Envelope + "Header",
                    new XElement(Envelope + "MessageDetails",
                        new XElement(Envelope + "Class", messageClass),
                        new XElement(Envelope + "Qualifier", "request"),
                        new XElement(Envelope + "Function", "submit"),
                        new XElement(Envelope + "CorrelationID"),
                        new XElement(Envelope + "Transformation", "XML")),
                    new XElement(Envelope + "SenderDetails",
                        new XElement(Envelope + "IDAuthentication",
                            new XElement(Envelope + "SenderID"),
                            new XElement(Envelope + "Authentication",
                                new XElement(Envelope + "Method", "clear"),
                                new XElement(Envelope + "Role", "principal"),
                                new XElement(Envelope + "Value"))))),
                new XElement(Envelope + "GovTalkDetails",
                    new XElement(Envelope + "Keys",
                        new XElement(Envelope + "Key", new XAttribute("Type", "TaxOfficeNumber"), employer.EmployerPayeOfficeNumber),
                        new XElement(Envelope + "Key", new XAttribute("Type", "TaxOfficeReference"), employer.EmployerPayeReferenceNumber)),
                    new XElement(Envelope + "TargetDetails", new XElement(Envelope + "Organisation", "IR"))),
                new XElement(Envelope + "Body",
                    new XElement(ns + "IRenvelope",
                        new XElement(ns + "IRheader",
                            keys,
                            periodEnd.HasValue ? new XElement(ns + "PeriodEnd", periodEnd.Value.ToString("yyyy-MM-dd")) : null,
                            new XElement(ns + "DefaultCurrency", "GBP"),
                            new XElement(ns + "Sender", "Employer")),
                        content))));

            XmlDocument document = new XmlDocument();
            document.LoadXml(message.ToString(SaveOptions.DisableFormatting));
            StampIRmark(document);

            GatewaySubmission submission = new GatewaySubmission { Type = type, Xml = document.OuterXml };
            context.GatewaySubmissions.AddObject(submission);
            return submission;
        }

        /// <summary>
        /// Puts the IRmark in the IRheader (before Sender): the SHA-1 of the Body in inclusive
        /// canonical XML, without the IRmark, written in base64.
        /// </summary>
        internal static void StampIRmark(XmlDocument document)
        {
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(document.NameTable);
            namespaceManager.AddNamespace("gt", Envelope.NamespaceName);
            XmlNode body = document.SelectSingleNode("/gt:GovTalkMessage/gt:Body", namespaceManager);
            XmlNode header = body.SelectSingleNode("*/*[local-name()='IRheader']");
            XmlNode existing = header.SelectSingleNode("*[local-name()='IRmark']");
            if (existing != null)
            {
                header.RemoveChild(existing);
            }

            XmlDocument bodyDocument = new XmlDocument();
            bodyDocument.LoadXml(body.OuterXml);
            XmlDsigC14NTransform transform = new XmlDsigC14NTransform();
            transform.LoadInput(bodyDocument);
            string canonical;
            using (StreamReader reader = new StreamReader((Stream)transform.GetOutput(typeof(Stream))))
            {
                canonical = reader.ReadToEnd();
            }

            string irmark;
            using (SHA1 sha1 = SHA1.Create())
            {
                irmark = Convert.ToBase64String(sha1.ComputeHash(Encoding.UTF8.GetBytes(canonical)));
            }

            XmlElement element = document.CreateElement("IRmark", header.NamespaceURI);
            element.SetAttribute("Type", "generic");
            element.InnerText = irmark;
            header.InsertBefore(element, header.SelectSingleNode("*[local-name()='Sender']"));
        }
    }
}
