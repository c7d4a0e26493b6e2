using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data.Dps
{
    /// <summary>
    /// Retrieves the employer's coding notices from HMRC's data provisioning service (DPS), a SOAP
    /// web service at the "Dps.Url" app setting. Each kind of notice (P6 with P6B, P9, SL1, SL2,
    /// PGL1, PGL2) is asked for in turn with the sender's credentials, the employer's PAYE reference
    /// and the employer's skip-to sequence number for that kind; the service answers with the
    /// notices issued since, or a SOAP fault. The exchange runs on a thread of its own; the results
    /// come back on the thread that started it.
    /// </summary>
    public class DpsConnector
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string SecurityNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private const string DpsNamespace = "http://www.govtalk.gov.uk/taxation/DPS/2";

        private readonly string _employerReference;
        private readonly Dictionary<EmployeeCodingNoticeType, long> _skipToSequenceNumbers;
        private string _senderId;
        private string _password;
        private volatile HttpWebRequest _request;
        private volatile bool _isCancelled;

        public DpsConnector(Entities context, string senderId, string password)
        {
            Employer employer = context.Employer;
            _employerReference = employer.FullPayeReference;
            _skipToSequenceNumbers = new Dictionary<EmployeeCodingNoticeType, long>
            {
                { EmployeeCodingNoticeType.P6, employer.P6OrP6BCodingNoticeSkipToSequenceNumber },
                { EmployeeCodingNoticeType.P9, employer.P9CodingNoticeSkipToSequenceNumber },
                { EmployeeCodingNoticeType.SL1, employer.SL1CodingNoticeSkipToSequenceNumber },
                { EmployeeCodingNoticeType.SL2, employer.SL2CodingNoticeSkipToSequenceNumber },
                { EmployeeCodingNoticeType.PGL1, employer.PGL1CodingNoticeSkipToSequenceNumber },
                { EmployeeCodingNoticeType.PGL2, employer.PGL2CodingNoticeSkipToSequenceNumber }
            };
            SetCredentials(senderId, password);
        }

        /// <summary>
        /// Where the exchange is ("Connecting to HMRC...", "Retrieving P9 notices...").
        /// </summary>
        public event EventHandler<ItemEventArgs<string>> LoginStatusChanged;

        public string Url { get; set; } = ConfigurationManager.AppSettings["Dps.Url"];

        public void SetCredentials(string senderId, string password)
        {
            _senderId = senderId;
            _password = password;
        }

        /// <summary>
        /// Retrieves the notices and, on the calling thread, matches them to the employees and
        /// hands them to onRetrieved; a refusal or failure goes to onError instead. A cancelled
        /// retrieval calls neither.
        /// </summary>
        public void RetrieveEmployeeCodingNotices(Entities context, Action<List<EmployeeCodingNotice>> onRetrieved, Action<string> onError)
        {
            _isCancelled = false;
            SynchronizationContext synchronizationContext = SynchronizationContext.Current;
            Action<Action> post = action =>
            {
                if (synchronizationContext != null) synchronizationContext.Post(e => action(), null);
                else action();
            };

            new Thread(() =>
            {
                var notices = new List<EmployeeCodingNotice>();
                try
                {
                    OnLoginStatusChanged("Connecting to HMRC...");
                    foreach (var skipTo in _skipToSequenceNumbers)
                    {
                        OnLoginStatusChanged("Retrieving " + (skipTo.Key == EmployeeCodingNoticeType.P6 ? "P6/P6B" : skipTo.Key.ToString()) + " notices...");
                        notices.AddRange(Retrieve(skipTo.Key, skipTo.Value));
                    }
                }
                catch (Exception exception) when (exception is WebException || exception is DpsException || exception is System.Xml.XmlException || exception is FormatException)
                {
                    if (!_isCancelled)
                    {
                        post(() => onError(exception.Message));
                    }
                    return;
                }

                if (!_isCancelled)
                {
                    post(() =>
                    {
                        foreach (EmployeeCodingNotice notice in notices)
                        {
                            notice.Assess(context);
                        }
                        onRetrieved(notices);
                    });
                }
            }) { IsBackground = true }.Start();
        }

        public void Cancel()
        {
            _isCancelled = true;
            _request?.Abort();
        }

        private IEnumerable<EmployeeCodingNotice> Retrieve(EmployeeCodingNoticeType type, long skipToSequenceNumber)
        {
            XNamespace soap = SoapNamespace, wsse = SecurityNamespace, dps = DpsNamespace;
            var envelope = new XElement(soap + "Envelope",
                new XElement(soap + "Header",
                    new XElement(wsse + "Security",
                        new XElement(wsse + "UsernameToken",
                            new XElement(wsse + "Username", _senderId),
                            new XElement(wsse + "Password", _password)))),
                new XElement(soap + "Body",
                    new XElement(dps + "DPSretrieve",
                        new XElement(dps + "EmployerRef", _employerReference),
                        new XElement(dps + "DataType", type.ToString()),
                        new XElement(dps + "HighWaterMark", skipToSequenceNumber))));

            byte[] body = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            _request = (HttpWebRequest)WebRequest.Create(Url);
            _request.Method = "POST";
            _request.ContentType = "text/xml; charset=utf-8";
            _request.Headers.Add("SOAPAction", "\"DPSretrieve\"");
            using (Stream stream = _request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }

            XDocument answer;
            try
            {
                using (var response = (HttpWebResponse)_request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    answer = XDocument.Load(stream);
                }
            }
            catch (WebException exception) when (exception.Response != null)
            {
                // A SOAP fault comes with status 500.
                using (Stream stream = exception.Response.GetResponseStream())
                {
                    answer = XDocument.Load(stream);
                }
            }

            XElement fault = answer.Descendants(soap + "Fault").FirstOrDefault();
            if (fault != null)
            {
                throw new DpsException((string)fault.Element("faultstring"));
            }

            return answer.Descendants(dps + "Notice").Select(e => new EmployeeCodingNotice
            {
                Type = (EmployeeCodingNoticeType)Enum.Parse(typeof(EmployeeCodingNoticeType), (string)e.Element(dps + "FormType")),
                SequenceNumber = (int)e.Element(dps + "SequenceNumber"),
                IssueDate = ParseDate((string)e.Element(dps + "IssueDate")).Value,
                EffectiveDate = ParseDate((string)e.Element(dps + "EffectiveDate")),
                NationalInsuranceNumber = (string)e.Element(dps + "NINO"),
                WorksNumber = (string)e.Element(dps + "WorksNumber"),
                Forename = (string)e.Element(dps + "Forename"),
                Surname = (string)e.Element(dps + "Surname"),
                TaxCode = (string)e.Element(dps + "TaxCode"),
                IsWeek1Month1 = (string)e.Element(dps + "TaxCode")?.Attribute("Basis") == "NonCumulative",
                PreviousPay = (decimal?)e.Element(dps + "PreviousPay"),
                PreviousTax = (decimal?)e.Element(dps + "PreviousTax"),
                StudentLoanPlan = ParsePlan((string)e.Element(dps + "PlanType"))
            }).ToList();
        }

        private static DateTime? ParseDate(string value)
        {
            return string.IsNullOrEmpty(value) ? (DateTime?)null : DateTime.SpecifyKind(DateTime.ParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture), DateTimeKind.Utc);
        }

        private static StudentLoanPlan? ParsePlan(string value)
        {
            switch (value)
            {
                case "01": return StudentLoanPlan.Plan1;
                case "02": return StudentLoanPlan.Plan2;
                case "04": return StudentLoanPlan.Plan4;
                default: return null;
            }
        }

        private void OnLoginStatusChanged(string status)
        {
            LoginStatusChanged?.Invoke(this, new ItemEventArgs<string>(status));
        }

        /// <summary>
        /// The service refused the request (e.g. the sender's credentials).
        /// </summary>
        private class DpsException : Exception
        {
            public DpsException(string message) : base(message)
            {
            }
        }
    }
}
