/*
 * Holds the outcome of one HTTP call. The constructor records the Content-Type header and the
 * status code, maps the code to a Status, an Error text and an initial Fault, and captures
 * Location on a 302. ProcessResponseContent is a separate step that reads a JSON envelope of
 * fault, content type and content from the body, and may replace the fault. HasFault, which is
 * true whenever Fault is non-null, is what makes VendorServiceRequest.SendAsync throw. A response
 * built with a null web response keeps Status Idle and a null Fault unless the caller sets them,
 * as the ConnectFailure path does.
 */
using System;
using System.Net;

namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
    public class VendorServiceResponse
    {

        /// <summary>
        /// The shape of the JSON envelope that ProcessResponseContent deserializes the body into.
        /// </summary>
        class _VendorServiceResponseData
        {
            public VendorServiceFault Fault { get; set; }
            public string ContentType { get; set; }
            public object Content { get; set; }
        }

        VendorServiceClient Client;
        #region Properties

        private _VendorServiceResponseData _internal_data;

        public VendorServiceRequest Request { get; }
        public string ContentType { get; set; }
        public string HttpContentType { get; set; }
        public HttpStatusCode HttpStatusCode { get; set; }
        
        public object Content { get; private set; }
        public string Error { get; set; }
        public VendorRequestStatus Status { get; set; }

        public string RedirectUrl { get; set; }

        #endregion Properties
        #region ctor
        public VendorServiceResponse(VendorServiceClient client, VendorServiceRequest request, HttpWebResponse webResponse)
        {
            this.Client = client;

            this.Request = request;

            this.Client.TraceDelimiter("[" + this.GetType().Name + "]", true);

            if (webResponse != null)
            {
                this.HttpContentType = webResponse.ContentType;
                this.HttpStatusCode = webResponse.StatusCode;

                // The status is mapped before the headers are traced, so Status, Error and Fault
                // are already set when the constructor finishes.
                processResponseStatusCode(webResponse);

                this.Client.TraceResponseHeaders(webResponse, true);

                if (webResponse.StatusCode == HttpStatusCode.Found)
                {
                    this.RedirectUrl = webResponse.Headers[HttpResponseHeader.Location];
                }
            }
        }

        /// <summary>
        /// Empty or whitespace content leaves the status-code fault untouched. A JSON body replaces
        /// the fault with the body's own fault when it has one, so a 400 with a fault-free JSON
        /// body keeps its status-code fault.
        /// </summary>
        public virtual void ProcessResponseContent(string content)
        {

            if (!string.IsNullOrWhiteSpace(content))
            {
                try
                {
                    // This checks the HTTP Content-Type header, not the body. A non-JSON reply
                    // such as text/html replaces any status-code fault with the fixed format
                    // fault, even when the status was 200.
                    if (this.ContentIsJson)
                    {
                        _internal_data = JsonUtility.Deserialize<_VendorServiceResponseData>(content);
                        // If the envelope has no fault, the fault derived from the status code is
                        // kept.
                        this.Fault = _internal_data.Fault ?? this.Fault;
                        this.Content = _internal_data.Content;
                        this.ContentType = _internal_data.ContentType;
                    }
                    else
                    {
                        this.Fault = new VendorServiceFault {
                            Detail = "JSON content not found.",
                            Title = "The response was in an unexpected format."
                        };
                    }

                }
                catch
                {
                    // When the envelope cannot be deserialized, the whole body is tried as a bare
                    // fault object instead.
                    tryReadFault(content);
                }
            }
        }

        /// <summary>
        /// Example: 400 gives Rejected, an Error ending with the submission-logs hint, and a Fault
        /// titled with that Error. 201 gives Accepted with no Error, so no Fault. 409 is not listed
        /// and falls to the default: Failure with an "Unidentified error." text. 422 and 429 are
        /// written as casts.
        /// </summary>
        void processResponseStatusCode(HttpWebResponse response)
        {
            string tryAgain = "Please check the submission logs where further information may be included.";

            if (response != null)
            {
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                    case HttpStatusCode.Created:
                        this.Status = VendorRequestStatus.Accepted;
                        break;
                    case HttpStatusCode.Found:
                        this.Status = VendorRequestStatus.Redirected;
                        break;
                    case HttpStatusCode.BadRequest:
                        this.Error = "The request cannot be fulfilled due to bad syntax, invalid data, or missing/incorrect references. " + tryAgain;
                        this.Status = VendorRequestStatus.Rejected;
                        break;
                    case HttpStatusCode.Unauthorized:
                        this.Error = "Authentication or authorization has failed.";
                        this.Status = VendorRequestStatus.Unauthorised;
                        break;
                    case HttpStatusCode.Forbidden:
                        this.Error = "The resource is forbidden.";
                        this.Status = VendorRequestStatus.Failure;
                        break;
                    case HttpStatusCode.NotFound:
                        this.Error = "The resource was not found.";
                        this.Status = VendorRequestStatus.Failure;
                        break;
                    case (HttpStatusCode)422:
                        this.Error = "The request could not be processed. " + tryAgain;
                        this.Status = VendorRequestStatus.Failure;
                        break;
                    case (HttpStatusCode)429:
                        this.Error = "Too many requests have been sent recently. Please try again later.";
                        this.Status = VendorRequestStatus.Failure;
                        break;
                    case HttpStatusCode.InternalServerError:
                        this.Error = "An error occurred on the server while processing the request. Resubmit request once; if it persists contact developer support.";
                        this.Status = VendorRequestStatus.Failure;
                        break;
                    case HttpStatusCode.ServiceUnavailable:
                        this.Error = "The service is temporarily unavailable.";
                        this.Status = VendorRequestStatus.Failure;
                        break;
                    default:
                        this.Error = "Unidentified error. " + tryAgain;
                        this.Status = VendorRequestStatus.Failure;
                        break;
                }
            } else
            {
                this.Error = "Unidentified error. " + tryAgain;
                this.Status = VendorRequestStatus.Failure;
            }

            // Only error statuses create a Fault. Success and redirect responses leave Fault null
            // as constructed.
            if (!string.IsNullOrEmpty(this.Error))
            {
                this.Fault = new VendorServiceFault { Title = this.Error };
            }
        }

      
        #endregion ctor

        public bool HasFault
        {
            get
            {
                return this.Fault != null;
            }
        }

        VendorServiceFault _fault;
        public VendorServiceFault Fault
        {
            get
            {
                return _fault;
            }
            set
            {
                _fault = value;
            }
        }

        /// <summary>
        /// If the body is not a fault either, an empty fault is used, so Fault is never null
        /// afterwards. The status Error becomes the title only when the parsed fault has neither a
        /// title nor a detail. In every other case the title is set to the client's
        /// UnknownFaultDescription.
        /// </summary>
        void tryReadFault(string content)
        {
            try
            {
                this.Fault = JsonUtility.Deserialize<VendorServiceFault>(content);
            }
            catch
            {
                this.Fault = new VendorServiceFault();
            }

            if (this.Fault.Title == null && this.Fault.Detail == null&& !string.IsNullOrWhiteSpace(Error))
            {
                this.Fault.Title = Error;
            } else
            {
                Fault.Title = this.Client.UnknownFaultDescription;
            }
        }

        /// <summary>
        /// The header is matched as a case-insensitive substring, so "application/json;
        /// charset=utf-8" counts as JSON.
        /// </summary>
        public bool ContentIsJson
        {
            get
            {
                return HasContentType("application/json");
            }
        }
        public bool ContentIsXml
        {
            get
            {
                return HasContentType("text/xml") || HasContentType("application/xml") || HasContentType("application/soap+xml");
            }
        }
        /// <summary>
        /// A response with no Content-Type header matches nothing.
        /// </summary>
        public bool HasContentType(string contentTypeString)
        {
            if (this.HttpContentType == null) return false;

            return HttpContentType.IndexOf(contentTypeString, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
