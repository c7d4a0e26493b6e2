/*
 * Sends one HTTP call to the vendor service and turns the reply into a VendorServiceResponse.
 * SendAsync is the entry point. It calls CreateWebRequest, which must run first because it assigns
 * WebRequest. It then adds the bearer token, the optional vendor token and the bp-* headers taken
 * from the client, and calls SendWebRequestAsync. That method writes any body, waits for the reply
 * and has the client build the response. If the resulting response carries a fault, the client is
 * flagged and notified, and then a VendorServiceException is thrown. Abort can stop a send before
 * it starts, or cancel the underlying web request.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
    public class VendorServiceRequest
    {

        #region Properties
        public string Url { get; set; }
        public string Method { get; set; }
        public string Content { get; set; }

        /// <summary>
        /// Used only to tell TraceLine how to format the request body.
        /// </summary>
        private ContentType ContentType = ContentType.Json;

        public string ContentTypeHeader { get; set; } = "application/json";
        public string AcceptHeader { get; set; } = "application/json";
        public bool AllowAutoRedirect { get; set; } = true;

        protected HttpWebRequest WebRequest
        {
            get;
            private set;
        }

        VendorServiceResponse _response;
        public VendorServiceResponse Response
        {
            get { return _response; }
        }

        private VendorServiceClient Client;

        #endregion Properties


        #region ctor
        public VendorServiceRequest(VendorServiceClient client, string url, string method = "GET", string content = null)
        {
            Method = method;
            Url = url;
            Content = content;
            this.Client = client;
        }
        #endregion ctor

        /// <summary>
        /// Set by Abort and checked once at the start of SendWebRequestAsync. An abort after that
        /// check relies on WebRequest.Abort instead.
        /// </summary>
        bool aborted = false;
        public async Task SendAsync()
        {
            CreateWebRequest(ContentTypeHeader);
            
            // Redirects are never followed here. A 302 therefore reaches VendorServiceResponse,
            // which records Status Redirected and copies the Location header into RedirectUrl.
            WebRequest.AllowAutoRedirect = false;
            
            WebRequest.Accept = AcceptHeader;
            WebRequest.UserAgent = "BrightPay UK " + ((Environment.OSVersion.Platform == PlatformID.Unix) ? "macOS" : "Windows");
            WebRequest.PreAuthenticate = true;

            // A token is requested from the client on every send, before the Authorization header
            // is added.
            var accessToken = await Client.GetAccessToken();

            WebRequest.Headers.Add("Authorization", "Bearer " + accessToken);


            // The VendorToken header is sent only while the client holds a vendor service token.
            if (this.Client.VendorServiceToken != null)
            {
                WebRequest.Headers.Add("VendorToken", this.Client.VendorServiceToken.ClientValue);
            }


            WebRequest.Headers.Add("bp-application-name", this.Client.ApplicationName);
            WebRequest.Headers.Add("bp-application-version", this.Client.ApplicationVersion);
            WebRequest.Headers.Add("bp-jurisdiction-cd", this.Client.ApplicationJurisdictionCode);
            WebRequest.Headers.Add("bp-year-ending", this.Client.YearEnding.ToString());
            WebRequest.Headers.Add("bp-os-name", this.Client.OperatingSystemName);
            WebRequest.Headers.Add("bp-os-version", this.Client.OperatingSystemVersion);
            WebRequest.Headers.Add("bp-employer-identifier", this.Client.EmployerIdentifier);


            await SendWebRequestAsync();

            // A fault can come from an error status code, from the response body, or from a
            // connection failure. The client is flagged and HandleServiceFault runs before the
            // throw, so handlers see the fault even if the caller catches the exception.
            if (_response?.Fault != null)
            {
                this.Client.HasFault = true;
                this.Client.FaultText = _response.Fault.Title;
                this.Client.HandleServiceFault(this, _response);

                throw new VendorServiceException(this.Client, _response?.Fault, this, _response);
            }
        }

        #region Received response

        private int? page;

        #endregion Received response

        #region Send request
        
        /// <summary>
        /// This sets the process-wide ServicePointManager protocol, so it affects every later
        /// request in the process. It is virtual so a subclass can choose another protocol.
        /// </summary>
        protected virtual void EstablishSecurity(SecurityProtocolType protocolType = SecurityProtocolType.Tls12)
        {
            System.Net.ServicePointManager.SecurityProtocol = protocolType;
        }

        /// <summary>
        /// Both checks throw before any web request exists, so WebRequest keeps its previous value
        /// when Url or Method is blank.
        /// </summary>
        protected void CreateWebRequest(string contentTypeString, SecurityProtocolType protocolType = SecurityProtocolType.Tls12)
        {
            EstablishSecurity(protocolType);

            if (string.IsNullOrEmpty(Url)) throw new InvalidOperationException("Url cannot be blank");
            if (string.IsNullOrEmpty(Method)) throw new InvalidOperationException("Method cannot be blank");

            WebRequest = System.Net.WebRequest.Create(FinalisedUrl()) as HttpWebRequest;

            WebRequest.Method = Method;
            WebRequest.ContentType = contentTypeString;
        }
        #endregion Send request

        /// <summary>
        /// HTTP error statuses arrive as a WebException that carries a response, and they go
        /// through the same CreateServiceResponseAsync call as a success. A failure with no
        /// response becomes a ConnectFailure response whose fault title is the exception message,
        /// so SendAsync then throws for it.
        /// </summary>
        protected async Task SendWebRequestAsync()
        {
            /*
             * If not a GET, the requestData will contain data which must be written to the requestStream. 
             */

            if (aborted) throw new InvalidOperationException("The request was aborted");

            // The proxy callback sees the request before any body is written or the response is
            // requested.
            if (this.Client.ApplyProxySettingsCallback != null)
            {
                this.Client.ApplyProxySettingsCallback(WebRequest);
            }

            this.Client.TraceDelimiter("SENDING [" + this.GetType().Name + "] TO " + this.Url, true);

            this.Client.TraceRequestHeaders(WebRequest, false);

            Exception exception = null;
           
            try
            {
                try
                {
                    // A body is written only for POST with non-null Content. Every other method is
                    // sent with ContentLength 0, so for example a PUT never sends its Content.
                    // ContentLength counts UTF-8 bytes rather than characters: "é" counts as 2.
                    if (Method == "POST" && Content != null)
                    {
                        this.Client.TraceLine(Content, false, this.ContentType);

                        var jsonBytes = Encoding.UTF8.GetBytes(Content ?? string.Empty);

                        WebRequest.ContentLength = jsonBytes.Length;
                        WebRequest.GetRequestStream().Write(jsonBytes, 0, jsonBytes.Length);
                    }
                    else
                    {
                        WebRequest.ContentLength = 0;
                    }


                    // This blocks the current thread for OperationDelay milliseconds before the
                    // response is awaited.
                    if (this.Client.OperationDelay > 0) System.Threading.Thread.Sleep(this.Client.OperationDelay);

                    // The HttpWebResponse is disposed as soon as CreateServiceResponseAsync
                    // returns, so that method must read everything it needs from the response
                    // before returning.
                    using (var response = await WebRequest.GetResponseAsync() as HttpWebResponse)
                    {
                        _response = await this.Client.CreateServiceResponseAsync(this, response);
                    }
                }
                catch (WebException e)
                {
                    /*
                     * We have to handle failures here. They come via the exception.
                     */
                    if (e.Response != null)
                    {
                        using (var response = e.Response as HttpWebResponse)
                        {
                            _response = await this.Client.CreateServiceResponseAsync(this, response);
                        }
                    }
                    else
                    {
                        exception = e;
                    }

                }
                catch (Exception e)
                {
                    exception = e;
                }
            }
            finally
            {
                if (exception != null)
                {
                    this.Client.TraceLine(exception.Message, true, ContentType.Any);
                    this.Client.TraceLine(exception.StackTrace, true, ContentType.Any);
                    _response = new VendorServiceResponse(this.Client, this, null) {Status = VendorRequestStatus.ConnectFailure, Fault = new VendorServiceFault { Title = exception.Message } };
                }
            }
        }

        /// <summary>
        /// The flag stops a send that has not yet started. The null-conditional call covers an
        /// abort made before CreateWebRequest has run.
        /// </summary>
        public void Abort()
        {
            aborted = true;
            this.WebRequest?.Abort();
        }

        /// <summary>
        /// Returns Url unchanged. CreateWebRequest uses this value as the request address.
        /// </summary>
        public string FinalisedUrl()
        {
            var finalUrl = Url;

            return finalUrl;
        }
    }
}
