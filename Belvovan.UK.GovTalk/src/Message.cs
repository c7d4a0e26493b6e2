namespace Belvovan.UK.GovTalk
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Xml;
    using Belvovan.UK.GovTalk.Definitions;
    using Belvovan.UK.GovTalk.Definitions.Hmrc;

    /// <summary>
    /// A GovTalk message and its exchange with the gateway. Send posts the message to Uri (the
    /// "GovTalk.Url" app setting by default); an acknowledgement is polled at its ResponseEndPoint
    /// every Interval seconds until the response comes, and the response is then deleted from the
    /// gateway. Replies are read into Message instances too (Read).
    /// </summary>
    public class Message
    {
        /// <summary>
        /// Seconds between polls when the acknowledgement gives no PollInterval.
        /// </summary>
        private const int DefaultInterval = 10;

        private bool _isCancelled;

        /// <summary>
        /// Set for messages read from XML: they are sent exactly as read.
        /// </summary>
        private bool _isRead;

        /// <summary>
        /// The message ReadResponse picked to send next (a poll or a delete); null ends the exchange.
        /// </summary>
        private Message _nextMessage;

        public readonly GovTalkMessage GovTalkMessage = new GovTalkMessage();

        public string Uri { get; set; }

        /// <summary>
        /// Seconds to wait before this message is sent as a poll.
        /// </summary>
        public int Interval { get; set; }

        public bool IsTest { get; set; }

        /// <summary>
        /// The XML last sent, or the XML read.
        /// </summary>
        public XmlDocument XmlDocument { get; private set; }

        /// <summary>
        /// The gateway's final reply to the last Send: its response, or its error.
        /// </summary>
        public Message ResponseMessage { get; private set; }

        public event EventHandler<DataTransferEventArgs> DataTransferred;
        public event EventHandler<PauseEventArgs> Paused;
        public event EventHandler<ErrorEventArgs> Error;

        protected Message()
        {
            Uri = ConfigurationManager.AppSettings["GovTalk.Url"];
            Interval = DefaultInterval;
        }

        protected Message(string senderId, string password)
            : this()
        {
            GovTalkMessage.Header.SenderDetails.IDAuthentication.SenderID = senderId;
            GovTalkMessage.Header.SenderDetails.IDAuthentication.Authentication.Method = Method.clear;
            GovTalkMessage.Header.SenderDetails.IDAuthentication.Authentication.Value = password;
        }

        /// <summary>
        /// Reads a GovTalk message, such as a gateway reply or a message prepared elsewhere.
        /// </summary>
        public static Message Read(string xml)
        {
            var message = new Message { _isRead = true, XmlDocument = new XmlDocument() };
            message.XmlDocument.LoadXml(xml);
            message.GovTalkMessage.Read(message.XmlDocument.DocumentElement);
            return message;
        }

        public virtual bool IsCancelled
        {
            get { return _isCancelled; }
        }

        public void Cancel()
        {
            _isCancelled = true;
        }

        /// <summary>
        /// Runs the whole exchange on the calling thread. True once the response has been received
        /// and deleted from the gateway; gateway errors and communication failures are raised through
        /// Error, and a gateway error is left in ResponseMessage.
        /// </summary>
        public bool Send()
        {
            _isCancelled = false;
            ResponseMessage = null;

            if (!_isRead && (GetSenderType() == null || String.IsNullOrEmpty(GovTalkMessage.Header.SenderDetails.IDAuthentication.SenderID) || String.IsNullOrEmpty(GovTalkMessage.Header.SenderDetails.IDAuthentication.Authentication.Value)))
            {
                OnError(new ErrorEventArgs(ErrorType.MissingCredentials, this));
                return false;
            }

            // Polls and deletes take their transaction ID from this message.
            if (_isRead && String.IsNullOrEmpty(GovTalkMessage.Header.MessageDetails.TransactionID))
            {
                GovTalkMessage.Header.MessageDetails.TransactionID = NewId();
            }

            try
            {
                var message = this;

                while (message != null && !IsCancelled)
                {
                    _nextMessage = null;

                    if (message is PollMessage)
                    {
                        message.OnPause(new PauseEventArgs(message.Interval));

                        for (var i = 0; i < message.Interval * 10 && !IsCancelled; i++)
                        {
                            Thread.Sleep(100);
                        }
                    }

                    message.Exchange();
                    message = _nextMessage;
                }
            }
            catch (Exception exception) when (exception is WebException || exception is XmlException || exception is IOException || exception is UriFormatException)
            {
                OnError(new ErrorEventArgs(this) { Exception = exception });
                return false;
            }

            return !IsCancelled && ResponseMessage != null && ResponseMessage.GovTalkMessage.Header.MessageDetails.Qualifier == Qualifier.response;
        }

        /// <summary>
        /// Posts this message and hands the reply to ReadResponse, unless the message was cancelled.
        /// </summary>
        private void Exchange()
        {
            if (!_isRead)
            {
                PreProcess();

                XmlDocument = new XmlDocument();
                GovTalkMessage.AttachTo(XmlDocument.AppendChild(XmlDocument.CreateElement("GovTalkMessage")));

                PostProcess();
            }

            if (IsCancelled)
            {
                return;
            }

            OnData(new DataTransferEventArgs(true, this));

            var request = (HttpWebRequest)WebRequest.Create(Uri);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";

            var bytes = Encoding.UTF8.GetBytes(XmlDocument.OuterXml);
            request.ContentLength = bytes.Length;

            using (var stream = request.GetRequestStream())
            {
                stream.Write(bytes, 0, bytes.Length);
            }

            string responseXml;

            using (var response = request.GetResponse())
            using (var streamReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                responseXml = streamReader.ReadToEnd();
            }

            var responseMessage = Read(responseXml);

            OnData(new DataTransferEventArgs(false, responseMessage));

            if (!IsCancelled)
            {
                ReadResponse(responseMessage);
            }
        }

        /// <summary>
        /// Every send gets a new transaction ID, so replies to an earlier send are dropped.
        /// </summary>
        protected virtual void PreProcess()
        {
            GovTalkMessage.Header.MessageDetails.Qualifier = Qualifier.request;
            GovTalkMessage.Header.MessageDetails.Function = Function.submit;
            GovTalkMessage.Header.MessageDetails.TransactionID = NewId();
            GovTalkMessage.Header.MessageDetails.GatewayTest = IsTest ? 1 : (int?)null;
        }

        /// <summary>
        /// Runs after XmlDocument is built and before it is sent.
        /// </summary>
        protected virtual void PostProcess()
        {
        }

        /// <summary>
        /// An acknowledgement is polled, a response is deleted from the gateway, and an error is
        /// raised. The reply to a delete ends the exchange.
        /// </summary>
        internal virtual void ReadResponse(Message responseMessage)
        {
            var messageDetails = responseMessage.GovTalkMessage.Header.MessageDetails;

            if (messageDetails.Qualifier == Qualifier.acknowledgement)
            {
                _nextMessage = new PollMessage(this, responseMessage);
            }
            else if (messageDetails.Qualifier == Qualifier.response && messageDetails.Function != Function.delete)
            {
                ResponseMessage = responseMessage;
                _nextMessage = new DeleteMessage(this, responseMessage);
            }
            else if (messageDetails.Qualifier == Qualifier.error)
            {
                // A failed delete leaves the response already received in place.
                if (messageDetails.Function != Function.delete)
                {
                    ResponseMessage = responseMessage;
                }

                var errors = responseMessage.GovTalkMessage.GovTalkDetails.GovTalkErrors.ErrorCollection;
                var information = String.Join(Environment.NewLine,
                    errors.Select(e => e.Text)
                        .Concat(responseMessage.GovTalkMessage.Body.OfType<Definitions.ErrorResponse.ErrorResponse>().SelectMany(e => e.ErrorCollection).Select(e => e.Text))
                        .Where(e => !String.IsNullOrEmpty(e)));

                // 1046 is the gateway's authentication failure.
                OnError(new ErrorEventArgs(errors.Any(e => e.Number == 1046) ? ErrorType.InvalidCredentials : ErrorType.InvalidData, information, responseMessage));
            }
        }

        public virtual void OnPause(PauseEventArgs args)
        {
            Paused?.Invoke(this, args);
        }

        public virtual void OnData(DataTransferEventArgs args)
        {
            DataTransferred?.Invoke(this, args);
        }

        public virtual void OnError(ErrorEventArgs args)
        {
            Error?.Invoke(this, args);
        }

        public virtual IEnumerable<SenderType> GetAllowedSenderTypes()
        {
            return Enum.GetValues(typeof(SenderType)).Cast<SenderType>();
        }

        public virtual SenderType? GetSenderType()
        {
            return null;
        }

        public virtual void SetCredentials(SenderType senderType, string userId, string password)
        {
            GovTalkMessage.Header.SenderDetails.IDAuthentication.SenderID = userId;
            GovTalkMessage.Header.SenderDetails.IDAuthentication.Authentication.Method = Method.clear;
            GovTalkMessage.Header.SenderDetails.IDAuthentication.Authentication.Value = password;
        }

        private static string NewId()
        {
            return Guid.NewGuid().ToString("N").ToUpperInvariant();
        }
    }
}
