/*
 * Formats RestSharp requests and responses as readable text blocks and, when EnableLogging is on,
 * writes each block to a file in a Trace folder under the current directory. The file is named
 * from the current UTC file time. logRequest and logResponse append to a shared StringBuilder, and
 * the same helpers back GetRequestLogString and GetResponseLogString, which return the text
 * instead of writing it. GetResponseErrorJson extracts validationErrors from a JSON error body,
 * and CleanupLogFolder empties the Trace folder. Failures are caught: the file writers report them
 * through CloudService.RaiseCloudClientExceptionEvent, while the string methods return a "Failed
 * to parse" description.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using RestSharp;
using Belvovan.BrightPay.Cloud.Common.Services;

namespace Belvovan.BrightPay.Cloud.Client.ROS.Logging
{
    /// <summary>
    /// Rest logger.
    /// </summary>
    public static class RestLogger
    {
        /// <summary>
        /// Gets or sets a value indicating whether enable logging.
        /// </summary>
        /// 
        /// <value>
        /// true if enable logging, false if not.
        /// </value>
        public static bool EnableLogging { get; set; }

        /// <summary>
        /// Logs the request.
        /// </summary>
        /// 
        /// <param name="restRequest">Request to log.</param>
        public static void LogRequest(IRestRequest restRequest)
        {
            // Exits before any formatting or file work when logging is off.
            if (!EnableLogging)
                return;

            try
            {
                StringBuilder sb = new StringBuilder();
                logRequest(sb, restRequest);

                // Uses an absolute path, whereas LogResponse uses a relative "Trace\..." path; a
                // relative path resolves against the same current directory, so both end up in one
                // folder.
                string path = String.Format("{0}\\Trace\\ROS_{1}.txt",
                    System.Environment.CurrentDirectory, DateTimeService.CurrentFileTimeUTC);
                // Creates the Trace folder if needed, since the StreamWriter constructor cannot
                // create directories.
                FileService.CreateFolderForFilePath(path);

                // StreamWriter(path) creates the file or truncates an existing one with the same
                // name.
                using (StreamWriter sw = new StreamWriter(path))
                {
                    sw.Write(sb.ToString());
                    sw.Flush();
                }
            }
            catch (Exception ex)
            {
                // Logging failures are reported rather than rethrown, so tracing does not
                // interrupt the caller's request.
                CloudService.RaiseCloudClientExceptionEvent(null, ex, "An error occurred in RestLogger.LogRequest", null);
            }
        }

        /// <summary>
        /// Logs the response.
        /// </summary>
        /// 
        /// <param name="restRequest">  Request to log.</param>
        /// <param name="restResponse"> Response to log.</param>
        public static void LogResponse(IRestRequest restRequest, IRestResponse restResponse)
        {
            if (!EnableLogging)
                return;

            try
            {
                StringBuilder sb = new StringBuilder();
                // The request is written before the response, so each response file also shows the
                // request that produced it.
                logRequest(sb, restRequest);
                logResponse(sb, restResponse);

                string path = String.Format(@"Trace\ROS_{0}.txt", DateTimeService.CurrentFileTimeUTC);
                FileService.CreateFolderForFilePath(path);

                using (StreamWriter sw = new StreamWriter(path))
                {
                    sw.Write(sb.ToString());
                    sw.Flush();
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(null, ex, "An error occurred in RestLogger.LogRequest", null);
            }
        }

        /// <summary>
        /// Writes the resource, the method and every parameter between REQUEST BEGIN and REQUEST
        /// END banners.
        /// </summary>
        private static void logRequest(StringBuilder sb, IRestRequest request)
        {
            sb.AppendLine("--------------------------------------------------------------------------------------------------------------");
            sb.AppendLine("REQUEST BEGIN");
            sb.AppendLine("--------------------------------------------------------------------------------------------------------------");

            sb.AppendLine();

            sb.AppendLine("Resource: " + request.Resource);
            sb.AppendLine(String.Format("Method: {0}", request.Method));

            foreach (Parameter parameter in request.Parameters)
            {
                // Non-body parameters print as "[Type] Name", then the value, then a blank line; a
                // QueryString parameter "page" with value 2 gives "[QueryString] page" and "2".
                // The body is wrapped in [BeginBody]/[EndBody] markers instead.
                if (parameter.Type != ParameterType.RequestBody)
                {
                    sb.AppendLine(String.Format("[{0}] {1}", parameter.Type, parameter.Name));
                    sb.AppendLine(String.Format("{0}", parameter.Value));
                    sb.AppendLine();
                }
                else
                {
                    sb.AppendLine("[BeginBody]");
                    sb.AppendLine(String.Format("{0}", parameter.Value));
                    sb.AppendLine("[EndBody]");
                }
            }

            sb.AppendLine();
            sb.AppendLine("--------------------------------------------------------------------------------------------------------------");
            sb.AppendLine("REQUEST END");
            sb.AppendLine("--------------------------------------------------------------------------------------------------------------");
        }

        private static void logResponse(StringBuilder sb, IRestResponse response)
        {
            sb.AppendLine("--------------------------------------------------------------------------------------------------------------");
            sb.AppendLine("RESPONSE BEGIN");
            sb.AppendLine("--------------------------------------------------------------------------------------------------------------");

            sb.AppendLine();

            // Writes one line per header, in the form [HEADER] Name = 'Value'.
            foreach (Parameter parameter in response.Headers)
            {
                sb.AppendLine("[HEADER] " + parameter.Name + " = '" + parameter.Value + "'");
            }
            sb.AppendLine();

            sb.AppendLine(String.Format("ResponseUri: {0}", response.ResponseUri));
            sb.AppendLine(String.Format("StatusCode: {0}", response.StatusCode));
            sb.AppendLine("StatusDescription: " + response.StatusDescription);
            sb.AppendLine("Server: " + response.Server);
            sb.AppendLine(String.Format("IsSuccessful: {0}", response.IsSuccessful));
            sb.AppendLine(String.Format("ResponseStatus: {0}", response.ResponseStatus));
            sb.AppendLine("ErrorMessage: " + response.ErrorMessage);
            sb.AppendLine(String.Format("ProtocolVersion: {0}", response.ProtocolVersion));
            sb.AppendLine();

            // The body section is written only when raw bytes exist, and it is always decoded as
            // UTF-8 whatever the response's charset.
            if (response.RawBytes != null)
            {
                sb.AppendLine("[BeginBody]");
                string s = Encoding.UTF8.GetString(response.RawBytes, 0, response.RawBytes.Length);
                sb.AppendLine(s);
                sb.AppendLine("[EndBody]");
            }

            sb.AppendLine("--------------------------------------------------------------------------------------------------------------");
            sb.AppendLine("RESPONSE END");
            sb.AppendLine("--------------------------------------------------------------------------------------------------------------");
        }

        /// <summary>
        /// Produces the same text as LogRequest but ignores EnableLogging and writes no file. An
        /// exception, such as one from a null request, becomes a returned description.
        /// </summary>
        public static string GetRequestLogString(IRestRequest request)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                logRequest(sb, request);
                return sb.ToString();
            }
            catch (Exception ex)
            {
                return String.Format("Failed to parse request: {0} - {1}", ex.GetType(), ex.Message);
            }
        }

        public static string GetResponseLogString(IRestResponse response)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                logResponse(sb, response);
                return sb.ToString();
            }
            catch (Exception ex)
            {
                return String.Format("Failed to parse response: {0} - {1}", ex.GetType(), ex.Message);
            }
        }

        /// <summary>
        /// Returns null when there is no body or the JSON has no validationErrors member. Returns
        /// that member re-serialized when present, for example the array from
        /// {"validationErrors":[...]}. A non-JSON body or a non-object JSON body returns a "Failed
        /// to parse error json" string instead.
        /// </summary>
        public static string GetResponseErrorJson(IRestResponse response)
        {
            string returnValue = null;

            try
            {
                if (response.RawBytes != null)
                {
                    //  Read the raw response
                    string s = Encoding.UTF8.GetString(response.RawBytes, 0, response.RawBytes.Length);

                    // Try parsing the text as JSON
                    dynamic jsObject = JsonConvert.DeserializeObject(s);
                    // Dynamic member access on a Newtonsoft JObject yields null for a missing
                    // property rather than throwing.
                    if (jsObject.validationErrors != null)
                        returnValue = JsonConvert.SerializeObject(jsObject.validationErrors);
                }
            }
            catch (Exception ex)
            {
                returnValue = String.Format("Failed to parse error json: {0} - {1}", ex.GetType(), ex.Message);
            }

            return returnValue;
        }

        /// <summary>
        /// Deletes every file directly inside the relative Trace folder, leaving subfolders alone.
        /// A missing folder makes GetFiles throw, and the catch silently ignores it.
        /// </summary>
        public static void CleanupLogFolder()
        {
            try
            {
                string path = @"Trace";

                string[] files = Directory.GetFiles(path);
                foreach (string file in files)
                {
                    FileService.DeleteFile(file, false);
                }
            }
            catch { }
        }
    }
}
