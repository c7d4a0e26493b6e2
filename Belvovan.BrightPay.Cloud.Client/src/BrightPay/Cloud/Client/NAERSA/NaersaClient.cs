/*
 * Sends signed JSON requests to a payroll web API and maps the JSON replies onto typed response
 * classes. Each public call builds a path from its request object's fields plus that object's
 * query string, then goes through Get or Post. Both use BuildRequest, which sets headers, signs
 * the request and, for POST, writes the body before the response is read and deserialized with
 * System.Text.Json. One trace id is created per client instance and sent on every request it
 * makes. Request and response text go to trace files only while the static EnableLogging flag is
 * on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.BrightPay.Cloud.Common.Services;
using Belvovan.BrightPay.Cloud.Vendor.Client;
using Belvovan.ROS;
using Belvovan.ROS.Client;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using System.Linq;

namespace Belvovan.BrightPay.Cloud.Client.NAERSA
{
    public class NaersaClient
    {
        /// <summary>
        /// Rebuilt from _host on every read, so the host given to the constructor drives both the
        /// URL and the signed host element.
        /// </summary>
        private string _baseAddress { get => "https://" + _host + "/payrollapi/v1"; }

        /// <summary>
        /// Static, so switching it affects every client instance; it is read again at each
        /// LogRequest and LogResponse call.
        /// </summary>
        public static bool EnableLogging { get; set; }

        private string _host = "b2b.myfuturefund-nonprod.ie";

#pragma warning disable CA1305 // Specify IFormatProvider
        /// <summary>
        /// Generated once per instance and sent as X-trace-id on every request, so all calls
        /// through one client share it; a new client gives a new id.
        /// </summary>
        private string _traceId = $"{Guid.NewGuid()}";
#pragma warning restore CA1305 // Specify IFormatProvider

        /// <summary>
        /// The constructor always overwrites this initial value, and SignRequest builds every
        /// signature from it.
        /// </summary>
        private string _certificateThumbprint = "<certificate-thumbprint>";

        public NaersaClient(string thumbprint, string host)
        {
            _host = host;
            _certificateThumbprint = thumbprint;
        }

        public AepnResponse DownloadPayrollAepn(DownloadPayrollAepnRequest request)
        {
            // The employer number goes into the path as is, without URL encoding, and
            // ToQueryString supplies the leading "?". For example, "1234567T" with version "2.1"
            // gives aepn/downloadpayrollaepn/1234567T?softwareUsed=…&softwareVersion=2.1.
            return Get<AepnResponse>("aepn/downloadpayrollaepn/" + request.EmployerRegistrationNumber + request.ToQueryString());
        }

        public UpdateContributionsResponse UpdateContributions(ContributionRequest request)
        {
            // The path segments come from request.Data, and the whole request object is serialized
            // as the body. The query string is appended directly after the submission id with no
            // separator added here.
            return Post<UpdateContributionsResponse>($"contributions/updatecontributions/{request.Data.TaxYear}/{request.Data.EmployerReg}/{request.Data.PayrollRunReference}/{request.Data.SubmissionID}{request.ToQueryString()}", request);
        }

        public ContributionUploadStatusResponse CheckStatus(CheckContributionStatusRequest request)
        {
            // Same path layout as UpdateContributions, but read from the request's flat properties
            // and sent as an unsigned-body GET.
            return Get<ContributionUploadStatusResponse>($"contributions/checkstatus/{request.TaxYear}/{request.EmployerRegistrationNumber}/{request.PayrollRunReference}/{request.SubmissionId}{request.ToQueryString()}");
        }

        public ContributionErrorDetailsResponse GetErrorDetails(GetErrorDetailsRequest request)
        {
            return Get<ContributionErrorDetailsResponse>($"contributions/errordetails/{request.TaxYear}/{request.EmployerRegistrationNumber}/{request.PayrollRunReference}/{request.SubmissionId}{request.ToQueryString()}");
        }

        /// <summary>
        /// BuildRequest signs a GET without a digest. Any failure from BetterGetResponse or from
        /// deserializing is not caught here and reaches the caller.
        /// </summary>
        private T Get<T>(string endpoint)
        {
            HttpWebRequest request = this.BuildRequest(_baseAddress + "/" + endpoint, "GET", null);
            HttpWebResponse response = (HttpWebResponse)request.BetterGetResponse();
            T responseObject = this.UnpackObjectFromResponse<T>(response);
            return responseObject;
        }

        /// <summary>
        /// The body has already been written and its stream closed inside BuildRequest before
        /// BetterGetResponse is called.
        /// </summary>
        private T Post<T>(string endpoint, object request)
        {
            HttpWebRequest webRequest = this.BuildRequest(_baseAddress + "/" + endpoint, "POST", request);
            HttpWebResponse response = (HttpWebResponse)webRequest.BetterGetResponse();
            T responseObject = this.UnpackObjectFromResponse<T>(response);
            return responseObject;
        }

        /// <summary>
        /// The signed elements are request-target, x-date, host and, when present, digest. The
        /// request-target uses the lower-case method with path and query, so the query string is
        /// covered by the signature. The date must be the same string sent in the x-date header,
        /// which is why BuildRequest passes both from one value.
        /// </summary>
        private void SignRequest(HttpWebRequest request, string date, string digest)
        {
            SignatureBuilder signature = new SignatureBuilder(this._certificateThumbprint);
            signature.AddSignatureElement("(request-target)", request.Method.ToLower() + " " + request.RequestUri.PathAndQuery);
            signature.AddSignatureElement("x-date", date);
            signature.AddSignatureElement("host", this._host);
            if (!string.IsNullOrWhiteSpace(digest))
            {
                signature.AddSignatureElement("digest", digest);
            }
            // A missing header value becomes an empty Signature header rather than null.
            var signatureHeader = signature.Signature.SignatureHeaderValue ?? "";
            System.Console.WriteLine("Signature Header Value:\n=================\n" + signatureHeader + "\n\n");
            this.SetHeader(request, "Signature", signatureHeader);
        }

        internal HttpWebRequest BuildRequest(string url, string method, object payload = null)
        {
            DateTime currentUTCDateTime = DateTime.UtcNow;
            // Formatted once to UTC with milliseconds and a literal Z. The same string feeds both
            // the x-date header and the signature, so the two cannot differ.
            string dateString = $"{currentUTCDateTime:yyyy-MM-ddTHH:mm:ss.fffZ}";
            HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(url);
            request.Method = method;
            request.Host = this._host;
            request.Credentials = CredentialCache.DefaultCredentials;
            request.UseDefaultCredentials = true;
            request.ContentType = "application/json; charset=UTF-8";
            request.Accept = "application/json; charset=UTF-8";
            // 300 seconds, which is 300000 milliseconds.
            request.Timeout = Convert.ToInt32(new TimeSpan(0, 0, 300).TotalMilliseconds);
            request.SendChunked = false;

            this.SetHeader(request, "Cache-Control", "no-cache");
            this.SetHeader(request, "X-trace-id", this._traceId);
            this.SetHeader(request, "x-date", dateString);

            // Only the exact string "POST" sends a body and digest. Any other method, including
            // "GET", is signed without a digest, and its payload is used only for logging.
            switch (method)
            {
                case "POST":
                    {
                        // The same bytes are hashed and then written, so the Digest header matches
                        // the body sent. Headers and the signature must be set before
                        // GetRequestStream, because HttpWebRequest rejects header changes once the
                        // request has started.
                        byte[] content = GetContentBytes(payload);
                        string digest = SignUtil.GetSha512(content);
                        this.SetHeader(request, "Digest", digest);
                        SignRequest(request, dateString, digest);

                        using (var httpStream = request.GetRequestStream())
                        {

                            httpStream.Write(content, 0, content.Length);
                        }

                        break;
                    }
                default:
                    {
                        SignRequest(request, dateString, null);
                        break;
                    }
            }


            // Logging runs after a POST body has been written, so the trace shows the request as
            // it was sent.
            this.LogRequest(request, payload);

            return request;
        }

        /// <summary>
        /// Adds the header or overwrites an existing value, so a second call for the same name
        /// leaves only the last value.
        /// </summary>
        internal void SetHeader(HttpWebRequest request, string sHeader, string sValue)
        {
            if (!request.Headers.AllKeys.Contains(sHeader))
            {
                request.Headers.Add(sHeader, sValue);
            }
            else
            {
                request.Headers[sHeader] = sValue;
            }
        }

        /// <summary>
        /// These exact bytes are both hashed for the Digest header and written to the request
        /// stream.
        /// </summary>
        private byte[] GetContentBytes(object obj)
        {
            string json = JsonUtility.Serialize(obj);
            return TextService.GetBytes(json);
        }

        /// <summary>
        /// The whole body is read as a string and logged before deserializing. An empty body makes
        /// JsonSerializer throw. Property matching is case-sensitive by default, so the
        /// JsonPropertyName values must match the reply exactly.
        /// </summary>
        private T UnpackObjectFromResponse<T>(HttpWebResponse response)
        {
            using (StreamReader sr = new StreamReader(response.GetResponseStream()))
            {
                string result = sr.ReadToEnd();
                this.LogResponse(response, result);
                return JsonSerializer.Deserialize<T>(result);
            }
        }

        private void LogRequest(HttpWebRequest request, object payload)
        {
            try
            {
                if (!EnableLogging) return;

                // The file name comes from DateTimeService.CurrentFileTimeUTC. Two calls that get
                // the same value write the same file, and the later StreamWriter overwrites the
                // earlier one.
                string file = $@"{Environment.CurrentDirectory}\Trace\NEARSA_REQUEST_{DateTimeService.CurrentFileTimeUTC}.txt";
                FileService.CreateFolderForFilePath(file);

                using (StreamWriter writer = new StreamWriter(file))
                {
                    writer.WriteLine($"{request.Method} {request.RequestUri}");
                    writer.WriteLine();

                    if (payload != null)
                    {
                        writer.WriteLine(JsonUtility.Serialize(payload));
                    }

                    writer.Flush();
                }
            }
            catch (Exception ex)
            {
                // Failures are raised as a cloud client event carrying the URI and payload, never
                // thrown, so trace logging cannot fail a request.
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "Error logging request", new { request.RequestUri, payload });
            }
        }

        private void LogResponse(HttpWebResponse response, string responseJson)
        {
            try
            {
                if (!EnableLogging) return;

                string file = $@"{Environment.CurrentDirectory}\Trace\NEARSA_RESPONSE_{DateTimeService.CurrentFileTimeUTC}.txt";
                FileService.CreateFolderForFilePath(file);

                using (StreamWriter writer = new StreamWriter(file))
                {
                    // HttpWebResponse.Method reports the method of the request that produced this
                    // response.
                    writer.WriteLine($"{response.Method} {response.ResponseUri}");
                    writer.WriteLine();
                    writer.WriteLine(responseJson);
                    writer.Flush();
                }
            }
            catch(Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "Error logging response", new { response.ResponseUri, responseJson });
            }
        }
    }

    /// <summary>
    /// ToQueryString always starts with "?softwareUsed=…&amp;softwareVersion=", with the version
    /// URL-encoded; a null version gives an empty value. AgentTain and BatchNumber are appended
    /// unencoded, and only when not blank. For example, version "1.0", blank agent and batch "2"
    /// give "?softwareUsed=…&amp;softwareVersion=1.0&amp;batchNumber=2".
    /// </summary>
    public class DownloadPayrollAepnRequest
    {
        public string EmployerRegistrationNumber { get; set; }
        public string SoftwareVersion { get; set; }
        public string AgentTain { get; set; }
        public string BatchNumber { get; set; }

        public string ToQueryString()
        {
            StringBuilder queryString = new StringBuilder("?softwareUsed=ZenlaVel&softwareVersion=" + System.Web.HttpUtility.UrlEncode(SoftwareVersion));

            if (!string.IsNullOrWhiteSpace(AgentTain))
            {
                queryString.Append("&agentTAIN=" + AgentTain);
            }

            if (!string.IsNullOrWhiteSpace(BatchNumber))
            {
                queryString.Append("&batchNumber=" + BatchNumber);
            }

            return queryString.ToString();
        }
    }

    /// <summary>
    /// Required, StringLength, Range and RegularExpression are DataAnnotations.
    /// JsonSerializer.Deserialize does not check them; they take effect only if a validator is run
    /// on the object.
    /// </summary>
    public class AepnResponse
    {
        [JsonPropertyName("inputFields")]
        [Required]
        public InputFields InputFields { get; set; }

        [JsonPropertyName("data")]
        [Required]
        public Data Data { get; set; }

        [JsonPropertyName("errors")]
        [Required]
        public Errors Errors { get; set; }
    }

    public class InputFields
    {
        /// <summary>
        /// The pattern is 7 or 8 digits, then a letter A–W, then an optional letter from the listed
        /// set or a space. With the 8–10 length bound, "1234567T" and "12345678TA" both fit.
        /// </summary>
        [JsonPropertyName("employerReg")]
        [Required]
        [StringLength(10, MinimumLength = 8)]
        [RegularExpression("[0-9]{7,8}[A-Wa-w][A-ITWXZa-itwxz ]?")]
        public string EmployerReg { get; set; }

        [JsonPropertyName("softwareUsed")]
        [Required]
        [StringLength(100, MinimumLength = 1)]
        public string SoftwareUsed { get; set; }

        [JsonPropertyName("softwareVersion")]
        [Required]
        [StringLength(100, MinimumLength = 1)]
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// Optional, with no Required attribute; when present it is five digits followed by a
        /// letter A–W.
        /// </summary>
        [JsonPropertyName("agentTAIN")]
        [StringLength(6, MinimumLength = 1)]

        [RegularExpression("[0-9]{5}[A-Wa-w]")]
        public string AgentTAIN { get; set; }
    }

    /// <summary>
    /// RequestType must be exactly 12 characters. BatchNumber and MaxBatchNumber share the range
    /// 1–999, and TotalCount runs from 1 to 999999999.
    /// </summary>
    public class Data
    {
        [JsonPropertyName("requestType")]
        [Required]
        [StringLength(12, MinimumLength = 12)]
        public string RequestType { get; set; }

        [JsonPropertyName("totalCount")]
        [Required]
        [Range(1, 999999999)]
        public int TotalCount { get; set; }


        [JsonPropertyName("batchNumber")]
        [Required]
        [Range(1, 999)]
        public int BatchNumber { get; set; }


        [JsonPropertyName("maxBatchNumber")]
        [Required]
        [Range(1, 999)]
        public int MaxBatchNumber { get; set; }

        [JsonPropertyName("aepnResponseBody")]
        [Required]
        public AepnResponseBody AepnResponseBody { get; set; }
    }

    public class AepnResponseBody
    {
        [JsonPropertyName("aepnDataset")]
        [Required]
        public List<AepnDatasetItem> AepnDataset { get; set; }
    }
}
