using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data.SmartPension
{
    /// <summary>
    /// An operation of Smart Pension's REST/JSON API that sends data: the verb and path of a resource, with its data as
    /// the JSON body. The answer is kept as the result, and the operation hears whether one came.
    /// </summary>
    public abstract class OperationWithData
    {
        protected const string DateFormat = "yyyy-MM-dd";

        /// <summary>
        /// The API's address (setting "SmartPension.Url"), before each operation's path.
        /// </summary>
        public static string BaseUrl { get; set; } = ConfigurationManager.AppSettings["SmartPension.Url"] ?? "https://api.smartpension.co.uk/";

        protected OperationWithData(string path, string verb)
        {
            Path = path;
            Verb = verb;
        }

        public string Path { get; }

        public string Verb { get; }

        protected abstract Dictionary<string, object> Data { get; }

        public OperationResult Result { get; private set; }

        internal abstract void OnResultReceived();

        internal abstract void OnResultNotReceived();

        /// <summary>
        /// Sends the operation and waits for its result.
        /// </summary>
        public void Execute()
        {
            byte[] body = Encoding.UTF8.GetBytes(CollectionUtilities.Serialise(Data, true));
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(BaseUrl + Path);
            webRequest.Method = Verb;
            webRequest.Accept = "application/json";
            webRequest.ContentType = "application/json";
            webRequest.ContentLength = body.Length;
            try
            {
                using (Stream stream = webRequest.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }

                HttpWebResponse webResponse;
                try
                {
                    webResponse = (HttpWebResponse)webRequest.GetResponse();
                }
                catch (WebException exception) when (exception.Response != null)
                {
                    webResponse = (HttpWebResponse)exception.Response;
                }

                using (webResponse)
                using (StreamReader reader = new StreamReader(webResponse.GetResponseStream()))
                {
                    Result = new OperationResult((int)webResponse.StatusCode, reader.ReadToEnd());
                }
            }
            catch (WebException)
            {
                Result = null;
                OnResultNotReceived();
                return;
            }

            OnResultReceived();
        }
    }

    /// <summary>
    /// The HTTP status and body the API answered an operation with.
    /// </summary>
    public class OperationResult
    {
        public OperationResult(int httpStatus, string content)
        {
            HttpStatus = httpStatus;
            Content = content;
        }

        public int HttpStatus { get; }

        public string Content { get; }
    }
}
