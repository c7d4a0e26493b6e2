using System;
using System.Configuration;
using System.IO;
using System.Net;

namespace Belvovan.UK.BrightPay.Data.Aviva
{
    /// <summary>
    /// A request to Aviva's REST/JSON web service: its message type, HTTP method and address are kept with the
    /// message, and each answer is read into an AvivaApiResponse for the request to process.
    /// </summary>
    public abstract class AvivaApiRequest : AeWebServiceRequest
    {
        public const string DateFormat = "yyyy-MM-dd";

        /// <summary>
        /// The web service's address (setting "Aviva.Url"), before the path of each request.
        /// </summary>
        public static string BaseUrl { get; set; } = ConfigurationManager.AppSettings["Aviva.Url"] ?? "https://www2.wsg.qs.aviva.co.uk/sper/wsg/v1";

        protected AvivaApiRequest(AeWebServiceMessage message)
            : base(message)
        {
        }

        protected AvivaApiRequest(AeAccount account, AvivaMessageType type, string method, string url)
            : base(account, AeWebServiceThreadType.EnrolmentSubmission)
        {
            Initialise(type, method, url);
        }

        protected AvivaApiRequest(AeContributionsSubmission submission, AvivaMessageType type, string method, string url)
            : base(submission)
        {
            Initialise(type, method, url);
        }

        protected AvivaApiRequest(AeWebServiceThread thread, AvivaMessageType type, string method, string url)
            : base(thread)
        {
            Initialise(type, method, url);
        }

        private void Initialise(AvivaMessageType type, string method, string url)
        {
            SetAttribute("Type", (int)type);
            SetAttribute("Method", method);
            SetAttribute("Url", url);
        }

        public string Method => (string)GetAttribute("Method");

        public string Url => (string)GetAttribute("Url");

        protected abstract void ProcessResponse(AvivaApiResponse response);

        public override void Send()
        {
            AvivaApiResponse response = null;
            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(Url);
                webRequest.Method = Method;
                webRequest.Accept = "application/json";
                webRequest.Headers["CorrelationId"] = (string)GetAttribute("CorrelationId");
                byte[] body = (this as PostRequest)?.Utf8Bytes;
                if (body != null)
                {
                    webRequest.ContentType = "application/json; charset=utf-8";
                    webRequest.ContentLength = body.Length;
                    using (Stream stream = webRequest.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }

                try
                {
                    using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                    {
                        response = new AvivaApiResponse(Thread, webResponse);
                    }
                }
                catch (WebException exception) when (exception.Response != null)
                {
                    // An HTTP error status still carries the provider's answer.
                    using (HttpWebResponse webResponse = (HttpWebResponse)exception.Response)
                    {
                        response = new AvivaApiResponse(Thread, webResponse);
                    }
                }
            }
            catch (WebException)
            {
                Status = AeWebServiceRequestStatus.Failed;
            }

            if (response != null)
            {
                ProcessResponse(response);
            }

            OnResponseReceived();
        }
    }

    /// <summary>
    /// An answer of Aviva's web service: its HTTP status and body.
    /// </summary>
    public class AvivaApiResponse : AeWebServiceMessageWrapper
    {
        internal AvivaApiResponse(AeWebServiceMessage message)
            : base(message)
        {
        }

        internal AvivaApiResponse(AeWebServiceThread thread, HttpWebResponse webResponse)
            : base(thread)
        {
            SetAttribute("HttpStatusCode", (int)webResponse.StatusCode);
            using (StreamReader reader = new StreamReader(webResponse.GetResponseStream()))
            {
                Content = reader.ReadToEnd();
            }
        }

        public override string Description => "Response";

        public HttpStatusCode HttpStatusCode => (HttpStatusCode)Convert.ToInt32(GetAttribute("HttpStatusCode"));
    }
}
