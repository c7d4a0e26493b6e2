/*
 * Calls three remote functions over HTTP: one marks the start of a request, one marks its end, and
 * one translates an error. The host and base URL are loaded once into hostProperties when the
 * class is first used. Each public method checks IsEnabled and builds a POST with BuildRequest,
 * which puts the function name into the base URL and writes the input as a JSON body. It then
 * sends the request through GetResponse, and on HTTP 200 deserializes the body into the matching
 * output class. A disabled client, a non-200 status or any exception all become an output whose
 * Result is Failure, so these calls hand back a result rather than throw.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using Belvovan.BrightPay.Cloud.Common.Services;

namespace Belvovan.BrightPay.Cloud.Client.ROS.Custom
{
    /// <summary>
    /// Every local failure path in FunctionClient sets Failure; Success only arrives inside a
    /// deserialized server response.
    /// </summary>
    public class RosRequestResultCode
    {
        public const int Success = 0;
        public const int Failure = -1;
    }
    public class RosBeginRequestInput
    {
        public string EmployerRegistrationNumber { get; set; }
        public string PayFrequency { get; set; }
        public string Resource { get; set; }
        public string LicenseKey { get; set; }
        public int ContentLength { get; set; }
        public string ApplicationVersion { get; set; }
        public DateTime ClientTimestamp { get; set; }
        /// <summary>
        /// Built from the year followed by the month, left-padded with '0' to two digits. A March
        /// 2018 timestamp gives "2018" + "03" = "201803".
        /// </summary>
        public string YearAndMonth
        {
            // Two digit month, e.g. 201807
            get { return $"{ClientTimestamp.Year}{ClientTimestamp.Month.ToString().PadLeft(2, '0')}";}
        }
    }

    /// <summary>
    /// The three Log fields have the same names as those on RosEndRequestInput, so a caller can
    /// copy them from the begin result into the end call.
    /// </summary>
    public class RosBeginRequestOutput
    {
        public int Result { get; set; }
        public string DateHeaderValue { get; set; }
        public string LogRowKey { get; set; }
        public string LogPartitionKey { get; set; }
        public string LogTable { get; set; }
    }

    public class RosEndRequestInput
    {
        public string LogRowKey { get; set; }
        public string LogPartitionKey { get; set; }
        public string LogTable { get; set; }

        public int ContentLength { get; set; }
        public int HttpStatusCode { get; set; }
        public int ResponseStatus { get; set; }
        public bool IsSuccessful { get; set; }
        public string ErrorMessage { get; set; }
        public DateTime ClientTimestamp { get; set; }
        public int DurationMs { get; set; }
    }

    public class TranslateRosErrorInput
    {
        public string ApplicationVersion { get; set; }
        public string ApiMethodName { get; set; }
        public string ErrorContent { get; set; }
        public string ErrorMessage { get; set; }
    }
    public class TranslateRosErrorOutput
    {
        public int Result { get; set; }
        public string TranslatedErrorMessage { get; set; }
        public bool UseTranslatedErrorContent { get; set; }
        public string TranslatedErrorContent { get; set; }
    }
    public static class FunctionClient
    {
        /// <summary>
        /// Stays null if loading failed in the static constructor; IsEnabled treats that as
        /// disabled.
        /// </summary>
        private static HostProperties hostProperties;

        /// <summary>
        /// Load errors are swallowed here because an exception escaping a static constructor would
        /// make every later use of the type throw TypeInitializationException; instead the client
        /// simply runs disabled.
        /// </summary>
        static FunctionClient()
        {
            hostProperties = null;

            try
            {
                hostProperties = HostProperties.Load();
            }
            catch { }
        }
        /// <summary>
        /// Requires both loaded properties and a non-blank base URL. Each public method checks this
        /// before calling BuildRequest, which dereferences hostProperties without a null check.
        /// </summary>
        private static bool IsEnabled
        {
            get
            {
                return hostProperties != null && !String.IsNullOrWhiteSpace(hostProperties.RosFunctionClientBaseUrl);
            }
        }
        public static RosBeginRequestOutput RosBeginRequest(RosBeginRequestInput input)
        {
            RosBeginRequestOutput output = null;

            try
            {
                if (IsEnabled)
                {
                    HttpWebRequest request = BuildRequest("BeginTpmRosFunction", input);
                    HttpWebResponse response = GetResponse(request, true);

                    // Only 200 counts as success; any other status, including other 2xx codes,
                    // yields Failure without reading the body.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        output = UnpackObjectFromResponse<RosBeginRequestOutput>(response);
                    }
                    else
                    {
                        output = new RosBeginRequestOutput { Result = RosRequestResultCode.Failure };
                    }
                }
                else
                {
                    output = new RosBeginRequestOutput { Result = RosRequestResultCode.Failure };
                }
            }
            catch
            {
                output = new RosBeginRequestOutput { Result = RosRequestResultCode.Failure };
            }

            return output;
        }

        /// <summary>
        /// The outcome is ignored, and the response is closed only to release the connection. Any
        /// error, including a disabled client, is silently dropped.
        /// </summary>
        public static void RosEndRequest(RosEndRequestInput input)
        {
            try
            {
                if (IsEnabled)
                {
                    HttpWebRequest request = BuildRequest("EndTpmRosFunction", input);
                    HttpWebResponse response = GetResponse(request, true);
                    response.Close();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Follows the same pattern as RosBeginRequest. TranslatedExceptionInfo relies on Result
        /// being Failure here to fall back to its own message cleanup.
        /// </summary>
        public static TranslateRosErrorOutput TranslateRosError(TranslateRosErrorInput input)
        {
            TranslateRosErrorOutput output = null;

            try
            {
                if (IsEnabled)
                {
                    HttpWebRequest request = BuildRequest("TranslateErrorMessageFunction", input);
                    HttpWebResponse response = GetResponse(request, true);

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        output = UnpackObjectFromResponse<TranslateRosErrorOutput>(response);
                    }
                    else
                    {
                        output = new TranslateRosErrorOutput { Result = RosRequestResultCode.Failure };
                    }
                }
                else
                {
                    output = new TranslateRosErrorOutput { Result = RosRequestResultCode.Failure };
                }
            }
            catch (Exception)
            {
                output = new TranslateRosErrorOutput { Result = RosRequestResultCode.Failure };
            }

            return output;
        }
        /// <summary>
        /// The base URL is used as a format string whose {0} receives the function name, for
        /// example "EndTpmRosFunction".
        /// </summary>
        private static HttpWebRequest BuildRequest(string function, object input)
        {
            string fullUrl = string.Format(hostProperties.RosFunctionClientBaseUrl, function);
            HttpWebRequest request = RequestUtil.BuildRequest(hostProperties.RosFunctionClientHost, fullUrl,
                "POST", "application/octet-stream", "application/octet-stream", 20);

            request.ContentLength = 0;

            PackObjectToRequest(request, input);

            return request;
        }

        /// <summary>
        /// Serializes the object to JSON, turns it into bytes with TextService, and writes them as
        /// the request body, returning the byte count.
        /// </summary>
        private static int PackObjectToRequest(HttpWebRequest request, object obj)
        {
            string s = JsonConvert.SerializeObject(obj);
            byte[] buffer = TextService.GetBytes(s);

            // The length must be set before GetRequestStream is called; HttpWebRequest rejects
            // changes to ContentLength once writing has started.
            request.ContentLength = buffer.Length;
            
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(buffer, 0, buffer.Length);
                stream.Close();
            }

            return buffer.Length;
        }

        /// <summary>
        /// Copies the whole response stream into memory in 4096-byte chunks until Read returns 0.
        /// It then decodes the bytes with TextService and deserializes the JSON into T.
        /// </summary>
        private static T UnpackObjectFromResponse<T>(HttpWebResponse response)
        {
            T returnValue = default(T);
            byte[] buffer = new byte[4096];
            int readLength = 0;

            MemoryStream ms = new MemoryStream();

            using (Stream stream = response.GetResponseStream())
            {
                while (true)
                {
                    readLength = stream.Read(buffer, 0, buffer.Length);
                    if (readLength > 0) { ms.Write(buffer, 0, readLength); }
                    else { break; }
                }

                stream.Close();
                string json = TextService.GetString(ms.GetBuffer());
                returnValue = JsonConvert.DeserializeObject<T>(json);
            }

            return returnValue;
        }

        private static HttpWebResponse GetResponse(HttpWebRequest request, bool bSign = true)
        {
            return (HttpWebResponse)request.BetterGetResponse();
        }
    }
}
