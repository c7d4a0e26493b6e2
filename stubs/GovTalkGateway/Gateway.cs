// Stands in for the tax authority's Government Gateway (the GovTalk transaction engine) that
// Belvovan.UK.GovTalk.Message talks to. It does the gateway's side of the exchange over HTTP on
// 127.0.0.1: checks the envelope and the IRmark of a submission, answers an acknowledgement with a
// new CorrelationID and its ResponseEndPoint, answers the first poll with another acknowledgement
// and later polls with the response, deletes a response on request, and answers a GovTalk error for
// a message it cannot accept. Error numbers used: 1001 not a GovTalk 2.0 envelope, 1046
// authentication failure (no sender ID or password), 2021 IRmark incorrect, 2000 unknown CorrelationID.
namespace GovTalkGateway
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Xml;
    using Belvovan.UK.GovTalk;
    using Belvovan.UK.GovTalk.Definitions;
    using ErrorType = Belvovan.UK.GovTalk.Definitions.ErrorType;

    public sealed class Gateway : IDisposable
    {
        private const string EnvelopeNamespace = "http://www.govtalk.gov.uk/CM/envelope";

        private readonly HttpListener _listener = new HttpListener();

        /// <summary>
        /// Accepted submissions by CorrelationID, with the number of polls each has had.
        /// </summary>
        private readonly Dictionary<string, int> _polls = new Dictionary<string, int>();

        /// <summary>
        /// Seconds given as the PollInterval of each ResponseEndPoint.
        /// </summary>
        public int PollInterval { get; set; } = 1;

        public string Url { get; private set; }

        public string SubmissionUrl
        {
            get { return Url + "submission"; }
        }

        /// <summary>
        /// Submissions accepted and not yet deleted.
        /// </summary>
        public int StoredCount
        {
            get { lock (_polls) return _polls.Count; }
        }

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

        public void Stop()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }

            _listener.Close();
        }

        public void Dispose()
        {
            Stop();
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

                string text;

                using (var streamReader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    text = streamReader.ReadToEnd();
                }

                XmlDocument reply;

                try
                {
                    reply = Answer(text);
                }
                catch (Exception exception) when (exception is XmlException || exception is ArgumentException || exception is FormatException)
                {
                    reply = Reply(null, Qualifier.error, null, Error(1001, ErrorType.fatal, "The message is not a GovTalk 2.0 envelope: " + exception.Message));
                }

                var bytes = Encoding.UTF8.GetBytes(reply.OuterXml);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private XmlDocument Answer(string text)
        {
            var document = new XmlDocument();
            document.LoadXml(text);

            var request = Message.Read(text).GovTalkMessage;
            var details = request.Header.MessageDetails;

            if (document.DocumentElement.LocalName != "GovTalkMessage" || document.DocumentElement.NamespaceURI != EnvelopeNamespace || request.EnvelopeVersion != "2.0" || String.IsNullOrEmpty(details.Class))
            {
                return Reply(request, Qualifier.error, null, Error(1001, ErrorType.fatal, "The message is not a GovTalk 2.0 envelope."));
            }

            if (details.Qualifier == Qualifier.request && details.Function == Function.submit)
            {
                return Submit(document, request);
            }

            if (details.Qualifier == Qualifier.poll || (details.Qualifier == Qualifier.request && details.Function == Function.delete))
            {
                int polls;

                lock (_polls)
                {
                    if (details.CorrelationID == null || !_polls.TryGetValue(details.CorrelationID, out polls))
                    {
                        return Reply(request, Qualifier.error, details.CorrelationID, Error(2000, ErrorType.fatal, "The CorrelationID " + details.CorrelationID + " is not known."));
                    }

                    if (details.Function == Function.delete)
                    {
                        _polls.Remove(details.CorrelationID);
                        return Reply(request, Qualifier.response, details.CorrelationID, null);
                    }

                    _polls[details.CorrelationID] = ++polls;
                }

                if (polls < 2)
                {
                    return Reply(request, Qualifier.acknowledgement, details.CorrelationID, null);
                }

                var response = Reply(request, Qualifier.response, details.CorrelationID, null);
                var body = response.DocumentElement.AppendChild(response.CreateElement("Body"));
                body.AppendChild(response.CreateElement("SuccessResponse")).InnerText = "Accepted " + DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss");
                return response;
            }

            return Reply(request, Qualifier.error, details.CorrelationID, Error(1001, ErrorType.fatal, "The Qualifier and Function name no submission, poll or delete."));
        }

        private XmlDocument Submit(XmlDocument document, GovTalkMessage request)
        {
            var authentication = request.Header.SenderDetails.IDAuthentication;

            if (String.IsNullOrEmpty(authentication.SenderID) || String.IsNullOrEmpty(authentication.Authentication.Value))
            {
                return Reply(request, Qualifier.error, null, Error(1046, ErrorType.fatal, "Authentication Failure. The supplied user credentials failed validation for the requested service."));
            }

            var namespaceManager = new XmlNamespaceManager(document.NameTable);
            namespaceManager.AddNamespace("gt", EnvelopeNamespace);
            var body = document.SelectSingleNode("/gt:GovTalkMessage/gt:Body", namespaceManager);
            var irmark = body?.SelectSingleNode("*/*[local-name()='IRheader']/*[local-name()='IRmark']");

            if (irmark == null || irmark.InnerText != ComputeIRmark(body))
            {
                return Reply(request, Qualifier.error, null, Error(2021, ErrorType.business, "The supplied IRmark is incorrect."));
            }

            var correlationId = Guid.NewGuid().ToString("N").ToUpperInvariant();

            lock (_polls)
            {
                _polls[correlationId] = 0;
            }

            return Reply(request, Qualifier.acknowledgement, correlationId, null);
        }

        /// <summary>
        /// The IRmark standard: the Body with its namespace, without the IRmark element, in
        /// canonical XML, hashed with SHA-1 and written in base64.
        /// </summary>
        private static string ComputeIRmark(XmlNode body)
        {
            var bodyDocument = new XmlDocument();
            bodyDocument.AppendChild(bodyDocument.ImportNode(body, true));
            var irmark = bodyDocument.SelectSingleNode("*/*/*[local-name()='IRheader']/*[local-name()='IRmark']");
            irmark.ParentNode.RemoveChild(irmark);

            using (var sha1 = new SHA1CryptoServiceProvider())
            {
                return Convert.ToBase64String(sha1.ComputeHash(Encoding.UTF8.GetBytes(HmrcMessage.Canonicalize(bodyDocument))));
            }
        }

        private static Error Error(int number, ErrorType type, string text)
        {
            return new Error { RaisedBy = "Gateway", Number = number, Type = type, Text = text };
        }

        /// <summary>
        /// A reply to the request with its Class, Function and TransactionID; replies other than
        /// errors name the ResponseEndPoint for the next poll or delete.
        /// </summary>
        private XmlDocument Reply(GovTalkMessage request, Qualifier qualifier, string correlationId, Error error)
        {
            request = request ?? new GovTalkMessage();

            var message = new GovTalkMessage();
            message.Header.MessageDetails.Class = request.Header.MessageDetails.Class;
            message.Header.MessageDetails.Qualifier = qualifier;
            message.Header.MessageDetails.Function = request.Header.MessageDetails.Function;
            message.Header.MessageDetails.TransactionID = request.Header.MessageDetails.TransactionID;
            message.Header.MessageDetails.CorrelationID = correlationId;
            message.Header.MessageDetails.GatewayTest = request.Header.MessageDetails.GatewayTest;
            message.Header.MessageDetails.GatewayTimestamp = DateTime.UtcNow;

            if (error == null)
            {
                message.Header.MessageDetails.ResponseEndPoint.Value = Url + "poll";
                message.Header.MessageDetails.ResponseEndPoint.PollInterval = PollInterval;
            }
            else
            {
                message.GovTalkDetails.GovTalkErrors.ErrorCollection.Add(error);
            }

            var document = new XmlDocument();
            message.AttachTo(document.AppendChild(document.CreateElement("GovTalkMessage")));
            return document;
        }
    }
}
