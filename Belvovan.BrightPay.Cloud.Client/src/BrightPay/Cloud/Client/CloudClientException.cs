/*
 * Builds the error type for failed calls to the cloud service, in one of two ways. The HTTP
 * constructor takes its message, error log ID and status from a failed response. The message
 * constructor is for errors raised on the client side.
 */
using System;
using System.Net;
using Belvovan.BrightPay.Cloud.Common.Services;
using Belvovan.BrightPay.Cloud.Common.Constants;

namespace Belvovan.BrightPay.Cloud.Client
{
    public class CloudClientException : Exception
    {
        public string ErrorLogID { get; set; }

        public HttpStatusCode HttpStatusCode { get; set; }

        public string HttpStatusDescription { get; set; }

        public bool ClientSideError { get; set; }
        
        /// <summary>
        /// GetMessageFromResponse is static because base(...) runs before this body. As a result,
        /// the message is settled before any field is set.
        /// </summary>
        public CloudClientException(HttpWebResponse response)
            : base(GetMessageFromResponse(response))
        {
            ErrorLogID = string.Empty;
            // A failing header read is swallowed, so ErrorLogID stays empty rather than the
            // constructor throwing.
            try
            {
                ErrorLogID = response.GetResponseHeader(BrightPayHttpHeaders.ErrorLogID);
            }
            catch { }
            TextService.ReadString(response.GetResponseStream(), (int)response.ContentLength);
            HttpStatusCode = response.StatusCode;
            HttpStatusDescription = response.StatusDescription;
        }

        public CloudClientException(string sMessage, Exception innerException = null) : base(sMessage, innerException)
        {
            ErrorLogID = string.Empty;
            HttpStatusDescription = string.Empty;
            // Only this constructor sets ClientSideError; the response constructor leaves it
            // false.
            ClientSideError = true;
        }

        private static string GetMessageFromResponse(HttpWebResponse response)
        {
            string message = string.Empty;
            try
            {
                message = response.GetResponseHeader(BrightPayHttpHeaders.ErrorMessage);
            }
            catch { }
            // A missing or whitespace-only error header falls back to the generic text below.
            if (string.IsNullOrWhiteSpace(message))
            {
                message = "An error occurred processing a request to the BrightPay Connect service.";
            }
            return message;
        }
    }
}
