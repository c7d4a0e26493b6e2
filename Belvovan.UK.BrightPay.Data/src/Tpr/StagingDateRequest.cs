/*
 * Looks up an employer's pension duties start (staging) date from the TPR web service by PAYE
 * district and code, on a background thread. A caller builds the request from an employer or from
 * the two codes, subscribes to Completed and Error, then calls Send. Send sets up a
 * BackgroundWorker whose DoWork builds and issues the GET, and whose completion handler raises one
 * of the two events. ReadResponse turns any HTTP response, including error statuses, into a
 * StagingDateResponse. Error therefore fires only when no response arrives or when reading the
 * response throws.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data.Tpr
{
    /// <summary>
    ///   Defines a TPR api request to retrieve the duties start date.
    /// </summary>
    public class StagingDateRequest
    {
        /// <summary>
        /// Set by Send while a request is in flight; the completion handler clears it.
        /// </summary>
        private BackgroundWorker _worker;

        /// <summary>
        ///   The API Key to use when making requests to the APIM API.
        /// </summary>
        public static string ApiKey { get; set; }

        /// <summary>
        ///   The staging date lookup by PAYE reference (setting "Tpr.Url"); the PAYE district and code follow it.
        /// </summary>
        public static string Url { get; set; } = System.Configuration.ConfigurationManager.AppSettings["Tpr.Url"] ?? "https://api.thepensionsregulator.gov.uk/stagingdate/payereference";

        /// <summary>
        ///   Occurs when the request errors.
        /// </summary>
        public event EventHandler<ItemEventArgs<string>> Error;

        /// <summary>
        ///   Occurs when the request is completed.
        /// </summary>
        public event EventHandler<ItemEventArgs<StagingDateResponse>> Completed;

        /// <summary>
        ///   The PAYE district of the employer.
        /// </summary>
        public string PayeDistrict { get; private set; }

        /// <summary>
        ///   The PAYE code of the employer.
        /// </summary>
        public string PayeCode { get; private set; }


        /// <summary>
        ///   Initialises a new instance of the <see cref="StagingDateRequest" /> class.
        /// </summary>
        /// <param name="employer"> The employer </param>
        public StagingDateRequest(Employer employer)
        {
            // The employer's PAYE office number becomes the district and its PAYE reference number
            // becomes the code; a null employer throws here.
            PayeDistrict = employer.EmployerPayeOfficeNumber;
            PayeCode = employer.EmployerPayeReferenceNumber;
        }

        /// <summary>
        ///   Initialises a new instance of the <see cref="StagingDateRequest" /> class.
        /// </summary>
        /// <param name="payeDistrict"> The district of the employer </param>
        /// <param name="payeCode"> The code of the employer </param>
        public StagingDateRequest(string payeDistrict, string payeCode)
        {
            PayeDistrict = payeDistrict;
            PayeCode = payeCode;
        }

        /// <summary>
        ///   Sends the duties start date request.
        /// </summary>
        public void Send()
        {
            // If no API key is specified, use the default key
            if (string.IsNullOrEmpty(ApiKey))
            {
                // ApiKey is static, so the fallback is kept and used by every later request in the
                // process.
                ApiKey = "YOUR_TPR_API_KEY";
            }
            // Progress and cancellation are off, so once started a request runs until the response
            // is read or the call fails.
            _worker = new BackgroundWorker {WorkerReportsProgress = false, WorkerSupportsCancellation = false};
            _worker.DoWork += (sender, args) =>
            {
                // Use TLS1.2
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                // With district "123" and code "AB456" this yields Url followed by "/123/AB456".
                var url = string.Format("{0}/{1}/{2}", Url, PayeDistrict, PayeCode);

                // Create the web request
                var webRequest = (HttpWebRequest) WebRequest.Create(url);
                webRequest.Method = "GET";
                // The host header must match the host in the address built above, so it is taken
                // from that address.
                webRequest.Host = new Uri(url).Authority;

                // The subscription key goes in this header; the debug dump below masks this same
                // header.
                webRequest.Headers["Ocp-Apim-Subscription-Key"] = ApiKey;

                // A proxy is considered only when both a port and a non-blank address are
                // configured; otherwise the request goes direct, because a null Proxy bypasses the
                // system default proxy.
                if (WebRequestSettings.ProxyPort.HasValue && !string.IsNullOrWhiteSpace(WebRequestSettings.ProxyAddress))
                {
                    // For ProxyType values other than these two, the request keeps its default
                    // proxy.
                    switch (WebRequestSettings.ProxyType)
                    {
                        case ProxyType.NoProxy:
                            webRequest.Proxy = null;
                            break;
                        case ProxyType.ManualProxy:
                            // If the configured address or port cannot form a WebProxy, the
                            // request falls back to going direct rather than failing.
                            try
                            {
                                webRequest.Proxy = new WebProxy(WebRequestSettings.ProxyAddress, WebRequestSettings.ProxyPort.Value);
                            }
                            catch
                            {
                                webRequest.Proxy = null;
                            }
                            break;
                    }
                }
                else
                {
                    webRequest.Proxy = null;
                }

                // The request is dumped to the console only under a debugger, and the subscription
                // key value is printed as asterisks.
                if (Debugger.IsAttached)
                {
                    Console.WriteLine();
                    Console.WriteLine("SENDING [StagingDateRequest] TO {0}", url);
                    foreach (var headerKey in webRequest.Headers.AllKeys)
                    {
                        var headerValue = string.Equals(headerKey, "Ocp-Apim-Subscription-Key", StringComparison.OrdinalIgnoreCase) ? "***" : webRequest.Headers[headerKey];
                        Console.WriteLine("{0}: {1}", headerKey, headerValue);
                    }
                }
                
                // URL allows 1 request per second so need to throttle
                Thread.Sleep(950);

                // GetResponse throws WebException for 4xx and 5xx statuses as well as for network
                // failures, so the catch below tells the two apart by whether a response exists.
                try
                {
                    using (var webResponse = (HttpWebResponse) webRequest.GetResponse())
                    {
                        args.Result = ReadResponse(webResponse);
                    }
                }
                catch (WebException webException)
                {
                    // Handle errors
                    if (webException.Response == null)
                    {
                        // Outside the debugger the failure is logged as a warning, and any failure
                        // to write the log entry is swallowed so that the original error is what
                        // surfaces.
                        if (!Debugger.IsAttached)
                        {
                            try
                            {
                                EventLog.WriteEntry("BrightPay", Belvovan.Utilities.ExceptionUtilities.Log(webException, "A duties start date API request failed."), EventLogEntryType.Warning);
                            }
                            catch
                            {
                            }
                        }
                        Console.WriteLine(webException.Message);
                        Console.WriteLine(webException.StackTrace);
                        // Rethrowing lets BackgroundWorker capture the exception into args.Error
                        // of RunWorkerCompleted, which turns it into the Error event.
                        throw;
                    }
                    // Handle HTTP status code errors with the response content
                    using (var webResponse = (HttpWebResponse) webException.Response)
                    {
                        // An error status is still parsed, so the caller gets a Completed event
                        // with IsSuccess false and any message from the server.
                        args.Result = ReadResponse(webResponse);
                    }
                }
            };
            // BackgroundWorker raises this on the thread that called RunWorkerAsync when that
            // thread has a synchronization context, such as a UI thread; otherwise it runs on a
            // pool thread.
            _worker.RunWorkerCompleted += (sender, args) =>
            {
                _worker = null;
                if (args.Error != null)
                {
                    if (Debugger.IsAttached)
                    {
                        Console.WriteLine(args.Error.Message);
                        Console.WriteLine(args.Error.StackTrace);
                    }
                    if (Error != null)
                    {
                        Error(this, new ItemEventArgs<string>(args.Error.Message));
                    }
                    return;
                }
                // DoWork only ever sets Result to a StagingDateResponse, and Completed is raised
                // only if someone has subscribed.
                var response = args.Result as StagingDateResponse;
                if (response != null && Completed != null)
                {
                    Completed(this, new ItemEventArgs<StagingDateResponse>(response));
                }
            };
            _worker.RunWorkerAsync();
        }
        
        /// <summary>
        /// Used for both successful and error responses: the status sets IsSuccess, then the body,
        /// deserialised into a keyed collection, can lower it and supply the date and message.
        /// </summary>
        private StagingDateResponse ReadResponse(HttpWebResponse webResponse)
        {
            var response = new StagingDateResponse();
            var headerKeys = webResponse.Headers.AllKeys;

            if (Debugger.IsAttached)
            {
                Console.WriteLine();
                Console.WriteLine("RECEIVING [StagingDateResponse]");
                Console.WriteLine("HTTP/{0} {1} {2}", webResponse.ProtocolVersion, (int)webResponse.StatusCode, webResponse.StatusDescription);
                foreach (var headerKey in headerKeys)
                {
                    Console.WriteLine("{0}: {1}", headerKey, webResponse.Headers[headerKey]);
                }
            }

            // Any 2xx status counts as success: 200 gives "200", which starts with "2", while 404
            // gives "404" and fails.
            response.IsSuccess = ((int)webResponse.StatusCode).ToString().StartsWith("2");
            // The body is read only when the response declares a content type; without one, the
            // result carries just the status-based IsSuccess.
            if (!string.IsNullOrEmpty(webResponse.ContentType))
            {
                using (var stream = webResponse.GetResponseStream())
                {
                    if (stream != null)
                    {
                        using (var reader = new StreamReader(stream, Encoding.UTF8))
                        {
                            var responseBody = reader.ReadToEnd();
                            if (Debugger.IsAttached && !string.IsNullOrEmpty(responseBody))
                            {
                                Console.WriteLine(responseBody);
                            }
                            var responseData = CollectionUtilities.Deserialise(responseBody);
                            if (responseData.ContainsKey("success"))
                            {
                                // The body's success flag can only turn a successful status into a
                                // failure, never the reverse; a 404 with success true stays
                                // failed.
                                if (response.IsSuccess && !(bool)responseData["success"])
                                {
                                    response.IsSuccess = false;
                                }
                            }
                            if (responseData.ContainsKey("stagingDate"))
                            {
                                DateTime date;
                                // A staging date that does not parse marks the whole response as
                                // failed and leaves StagingDate null.
                                if (responseData["stagingDate"].ToString().TryUtcParse(out date))
                                {
                                    response.StagingDate = date;
                                }
                                else
                                {
                                    response.IsSuccess = false;
                                }
                            }
                            // When both keys are present, message wins over errorMessage.
                            if (responseData.ContainsKey("message"))
                            {
                                response.Message = responseData["message"].ToString();
                            }
                            else if (responseData.ContainsKey("errorMessage"))
                            {
                                response.Message = responseData["errorMessage"].ToString();
                            }
                        }
                    }
                }
            }
            return response;
        }
    }
}
