using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using Belvovan.Utilities;
using Belvovan.Utilities.WebServiceConsumer;

namespace Belvovan.UK.BrightPay.Data.QuickBooks
{
    /// <summary>
    /// The types of messages to send to QuickBooks.
    /// </summary>
    public enum QuickBooksMessageType
    {
        SingleRequest,
        QueryRequest,
        BatchOperation,
        ChangedDataCaptureOperation
    }

    public class QuickBooksApiRequest : JournalApiRequest
    {
        /// <summary>
        /// The live endpoint; the constructor picks the sandbox one when the mapping asks for the
        /// test web service.
        /// </summary>
        protected const string BaseUrl = "https://quickbooks.api.intuit.com/v3";
        
        // For testing use:
        private const string BaseTestUrl = "https://sandbox-quickbooks.api.intuit.com/v3";

        private readonly Dictionary<string, object> _authClientInfo;

        public QuickBooksMessageType Type => (QuickBooksMessageType)this.GetAttribute(nameof(Type));

        public string RequestId => this.GetAttribute(nameof(RequestId)) as string;

        /// <summary>
        /// Constructor taking the client, message, <paramref name="urlData"/> and
        /// <paramref name="requestId"/> (optional base64 encoded string - up to 50 chars).
        /// </summary>
        /// <remarks>
        /// Endpoints:
        /// <para>
        /// API	Method Name	Path
        /// </para>
        /// <para>
        /// Query a resource	GET	resource?query=&lt;select statement&gt;
        /// </para>
        /// <para>
        /// Create a resource	POST	resource
        /// </para>
        /// <para>
        /// Read a resource	GET	resource/&lt;resource-id&gt;
        /// </para>
        /// <para>
        /// Update a resource	POST	resource
        /// </para>
        /// <para>
        /// Delete a resource	POST	resource?operation=delete
        /// </para>
        /// <para>
        /// Batch operation	POST	/batch
        /// </para>
        /// <para>
        /// Change Data Capture	GET	/cdc
        /// </para>
        /// <para>
        /// Attachable create/upload	POST	/upload
        /// </para>
        /// <para>
        /// Download Attachable	GET	/download/&lt;Id&gt;
        /// </para>
        /// </remarks>
        public QuickBooksApiRequest(QuickBooksApiClient client, 
            QuickBooksMessageType type, string urlData, string requestId = null, string method = "GET") 
            : base(client)
        {
            // The OAuth client is built only to get the attribute name that the stored tokens are
            // kept under.
            var authClient = new QuickBooksOAuth2Client(Client.Mapping);
            _authClientInfo = Client.Mapping.GetAttribute(authClient.AuthAttributeName)
                as Dictionary<string, object>;
            // It fails early, before any URL is built, when sign-in has not stored the token and
            // realm.
            if (_authClientInfo == null)
                throw new Exception("Authentication info is null.");
            if (!_authClientInfo.ContainsKey("AccessToken"))
                throw new Exception("AccessToken is null.");
            if (!_authClientInfo.ContainsKey("RealmId"))
                throw new Exception("RealmId is null.");

            // Escape special characters in query text.
            if (type == QuickBooksMessageType.QueryRequest)
                urlData = Uri.EscapeDataString(urlData);
            switch (type)
            {
                case QuickBooksMessageType.QueryRequest:
                    // Query text goes into the query string; the other message types use urlData
                    // as the path itself.
                    urlData = "query?query=" + urlData;
                    break;
                case QuickBooksMessageType.SingleRequest:
                    break;
                case QuickBooksMessageType.BatchOperation:
                    break;
                case QuickBooksMessageType.ChangedDataCaptureOperation:
                    break;
            }
            
            // This has to be set before the URL is built, since the URL starts with RootUrl.
            RootUrl = Client.Mapping.UseTestWebServiceIfAvailable ? BaseTestUrl : BaseUrl;

            var realmId = (string)_authClientInfo["RealmId"];
            // For example, with realm 123 an account query gives
            // .../v3/company/123/query?query=SELECT%20....
            var url = $"{RootUrl}/company/{realmId}/{urlData}";
            // requestId is joined with "?", which assumes urlData has no query string of its own
            // already, so it does not fit QueryRequest.
            if (requestId != null)
            {
                requestId = Uri.EscapeDataString(requestId);
                url += "?requestid=" + requestId;
            }
            InitialiseAttributes(type, method, url, requestId);
        }

        private void InitialiseAttributes(QuickBooksMessageType type,
            string method, string url, string requestId)
        {
            this.SetAttributes(new Dictionary<string, object>
            {
                [nameof(Type)] = type,
                [nameof(Method)] = method,
                [nameof(Url)] = url,
                [nameof(RequestId)] = requestId
            });
        }

        protected override void DoSend(bool isAsync)
        {
            CreateBackgroundWorker(isAsync);

            BackgroundWorker.DoWork += (sender, args) =>
            {
                if (SendCancelledDuringTimeout(args))
                    return;

                // TLS 1.2 is forced for this call; if the web request cannot be created, the
                // worker ends without sending.
                if (!CreateWebRequest("application/json", SecurityProtocolType.Tls12))
                    return;
                WebRequest.Accept = "application/json";
                // The token is read again each time the request is sent, not held from when it was
                // built.
                WebRequest.Headers["Authorization"] = "Bearer " + _authClientInfo["AccessToken"]?.ToString();

                SendWebRequest(args, (webResponse) => new QuickBooksApiResponse(this, webResponse));
            };

            // Replies are handled on the completed event, after the worker has finished.
            BackgroundWorker.RunWorkerCompleted += (sender, args) => DoResponseProcessing(args);

            RunBackgroundWorker();
        }
    }
}
