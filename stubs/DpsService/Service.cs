// Stands in for HMRC's data provisioning service (DPS) that Belvovan.UK.BrightPay.Data.Dps.DpsConnector
// retrieves coding notices from, over HTTP on 127.0.0.1 at /dps: a SOAP 1.1 POST whose header holds the
// sender's UsernameToken and whose body is a DPSretrieve (EmployerRef, DataType, HighWaterMark). A sender
// is accepted for the employers it was registered for (RegisterSender); the answer lists the notices issued
// to that employer (IssueNotice) of the data type asked for (P6 also brings P6B), numbered after the high
// water mark. Anything else is answered with a SOAP fault.
namespace DpsService
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Xml;
    using System.Xml.Linq;

    public sealed class Service : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private static readonly XNamespace Dps = "http://www.govtalk.gov.uk/taxation/DPS/2";

        private readonly HttpListener _listener = new HttpListener();

        /// <summary>
        /// The accepted senders: "senderId/password" to the employer references they act for.
        /// </summary>
        private readonly Dictionary<string, HashSet<string>> _senders = new Dictionary<string, HashSet<string>>();

        /// <summary>
        /// The notices issued, by employer reference.
        /// </summary>
        private readonly Dictionary<string, List<XElement>> _notices = new Dictionary<string, List<XElement>>();

        public string Url { get; private set; }

        public string ServiceUrl => Url + "dps";

        /// <summary>
        /// Listens on 127.0.0.1 at the given port, or at a free one when port is 0.
        /// </summary>
        public void Start(int port)
        {
            if (port == 0)
            {
                var tcpListener = new TcpListener(IPAddress.Loopback, 0);
                tcpListener.Start();
                port = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
                tcpListener.Stop();
            }

            Url = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }

            _listener.Close();
        }

        public void RegisterSender(string senderId, string password, string employerRef)
        {
            lock (_senders)
            {
                string key = senderId + "/" + password;
                if (!_senders.TryGetValue(key, out var employers))
                {
                    _senders[key] = employers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                }

                employers.Add(employerRef);
            }
        }

        /// <summary>
        /// Issues a notice to the employer about an employee, dated today and numbered after the
        /// employer's earlier notices of its kind (P6 and P6B share their numbers). The tax code is for
        /// P6, P6B and P9 notices, with the previous pay and tax of a P6; the plan type ("01", "02",
        /// "04") for SL1.
        /// </summary>
        public int IssueNotice(string employerRef, string formType, string nino, string worksNumber, string forename, string surname,
            string taxCode = null, bool isWeek1Month1 = false, decimal? previousPay = null, decimal? previousTax = null, string planType = null, DateTime? effectiveDate = null)
        {
            lock (_notices)
            {
                if (!_notices.TryGetValue(employerRef, out var notices))
                {
                    _notices[employerRef] = notices = new List<XElement>();
                }

                string dataType = DataType(formType);
                int sequenceNumber = notices.Count(e => DataType((string)e.Element(Dps + "FormType")) == dataType) + 1;
                notices.Add(new XElement(Dps + "Notice",
                    new XElement(Dps + "FormType", formType),
                    new XElement(Dps + "SequenceNumber", sequenceNumber),
                    new XElement(Dps + "IssueDate", DateTime.UtcNow.ToString("yyyy-MM-dd")),
                    effectiveDate.HasValue ? new XElement(Dps + "EffectiveDate", effectiveDate.Value.ToString("yyyy-MM-dd")) : null,
                    new XElement(Dps + "NINO", nino),
                    new XElement(Dps + "WorksNumber", worksNumber),
                    new XElement(Dps + "Forename", forename),
                    new XElement(Dps + "Surname", surname),
                    taxCode != null ? new XElement(Dps + "TaxCode", new XAttribute("Basis", isWeek1Month1 ? "NonCumulative" : "Cumulative"), taxCode) : null,
                    previousPay.HasValue ? new XElement(Dps + "PreviousPay", previousPay.Value) : null,
                    previousTax.HasValue ? new XElement(Dps + "PreviousTax", previousTax.Value) : null,
                    planType != null ? new XElement(Dps + "PlanType", planType) : null));
                return sequenceNumber;
            }
        }

        private static string DataType(string formType)
        {
            return formType == "P6B" ? "P6" : formType;
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }

                int statusCode = 200;
                XElement body;
                try
                {
                    body = Answer(context.Request);
                }
                catch (Exception exception) when (exception is XmlException || exception is FaultException || exception is FormatException)
                {
                    statusCode = 500;
                    body = new XElement(Soap + "Fault",
                        new XElement("faultcode", "soap:Client"),
                        new XElement("faultstring", exception.Message));
                }

                var bytes = Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body)).ToString(SaveOptions.DisableFormatting));
                context.Response.StatusCode = statusCode;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private XElement Answer(HttpListenerRequest request)
        {
            if (request.HttpMethod != "POST" || request.Url.AbsolutePath != "/dps")
            {
                throw new FaultException("No such operation: " + request.HttpMethod + " " + request.Url.AbsolutePath);
            }

            XDocument envelope;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                envelope = XDocument.Parse(reader.ReadToEnd());
            }

            XElement token = envelope.Descendants(Wsse + "UsernameToken").FirstOrDefault();
            XElement retrieve = envelope.Descendants(Dps + "DPSretrieve").FirstOrDefault() ?? throw new FaultException("The body holds no DPSretrieve request.");
            string employerRef = (string)retrieve.Element(Dps + "EmployerRef");
            string dataType = (string)retrieve.Element(Dps + "DataType");
            long highWaterMark = (long?)retrieve.Element(Dps + "HighWaterMark") ?? 0;
            if (!new[] { "P6", "P9", "SL1", "SL2", "PGL1", "PGL2", "AR", "NOT" }.Contains(dataType))
            {
                throw new FaultException("Unknown data type: " + dataType);
            }

            string key = (string)token?.Element(Wsse + "Username") + "/" + (string)token?.Element(Wsse + "Password");
            lock (_senders)
            {
                if (!_senders.TryGetValue(key, out var employers) || employerRef == null || !employers.Contains(employerRef))
                {
                    throw new FaultException("Authentication failure: the sender is not authorised for employer " + employerRef + ".");
                }
            }

            lock (_notices)
            {
                List<XElement> notices = _notices.TryGetValue(employerRef, out var issued) ? issued : new List<XElement>();
                return new XElement(Dps + "DPSretrieveResponse",
                    new XElement(Dps + "DPSdata",
                        notices.Where(e => DataType((string)e.Element(Dps + "FormType")) == dataType && (long)e.Element(Dps + "SequenceNumber") > highWaterMark)
                            .Select(e => new XElement(e))));
            }
        }

        private class FaultException : Exception
        {
            public FaultException(string message) : base(message)
            {
            }
        }
    }
}
