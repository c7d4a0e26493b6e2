/*
 * Turns an exception from an API call into a user-facing Message, the raw ErrorContent, and a
 * typed Result parsed from that content. It first asks FunctionClient.TranslateRosError; on
 * Success it takes the translated message and, if flagged, the translated content. Otherwise
 * processErrorMessage strips embedded JSON and replaces known connection errors with a default
 * text. Result is then deserialized from whatever ErrorContent holds at the end, falling back to
 * default(T).
 */
using System;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Belvovan.BrightPay.Cloud.Client.ROS.Custom;
using Belvovan.ROS.Client;
namespace Belvovan.BrightPay.Cloud.Client.ROS
{
    public class TranslatedExceptionInfo<T>
    {
        #region properties

        private const string defaultErrorMsg = "An error occurred connecting to Revenue";
        /// <summary>
        /// Appended only when the method name is "CreatePayrollSubmission" and the error matched
        /// one of the connection patterns.
        /// </summary>
        private const string createSubmissonDefaultErrorMessage = "It is possible that the submission has been received by Revenue but no acknowledgement was returned.\n\nIf, on resubmitting, you are told that line items are invalid because of duplicate line item IDs, use Check Revenue Record in the Utilities menu to check the PSR.This will automatically mark line items as sent if appropriate.";

        public string Message { get; set; }
        public string ErrorContent { get; set; }
        public T Result { get; set; }

        #endregion properties

        #region constructor

        public TranslatedExceptionInfo(Exception ex, string apiMethodName, string version)
        {
            // Set first so the raw message survives if translation or cleanup throws.
            Message = ex.Message;

            try
            {
                // Only ApiException carries ErrorContent; for other exceptions it stays null and
                // Result stays default(T).
                if (ex is ApiException)
                    ErrorContent = ((ApiException)ex).ErrorContent;

                TranslateRosErrorOutput translatedErrorInfo = FunctionClient.TranslateRosError(
                    new TranslateRosErrorInput
                    {
                        ApplicationVersion = version,
                        ApiMethodName = apiMethodName,
                        ErrorMessage = Message,
                        ErrorContent = ErrorContent
                    });

                // TranslateRosError reports Failure when the client is disabled, the status is not
                // 200, or the call throws, so each of those cases takes the local cleanup path.
                if (translatedErrorInfo.Result == RosRequestResultCode.Success)
                {
                    Message = translatedErrorInfo.TranslatedErrorMessage;
                    if (translatedErrorInfo.UseTranslatedErrorContent)
                        ErrorContent = translatedErrorInfo.TranslatedErrorContent;
                }
                else
                {
                    // Attempt to strip interal message details and clean up
                    // known errors in error messages before returning the object to the client
                    Message = processErrorMessage(Message, apiMethodName);
                }
            }
            catch { }

            // Attempted to map the error content to the known rejection types
            if (!String.IsNullOrWhiteSpace(ErrorContent))
            {
                // Malformed or mismatched JSON leaves Result at default(T) instead of failing the
                // constructor.
                try
                {
                    Result = JsonConvert.DeserializeObject<T>(ErrorContent);
                }
                catch { Result = default(T); }
            }
        }

        #endregion constructor

        #region private methods

        /// <summary>
        /// Traces as "Error calling X: {...}" → JSON removed → "Error calling X: " → trailing ':'
        /// and ' ' trimmed → "Error calling X". Any exception inside returns the input unchanged.
        /// </summary>
        private string processErrorMessage(string errorMessage, string apiMethodName)
        {
            string s = errorMessage;
            try
            {
                bool isCreateSubmissionMethod = (apiMethodName == "CreatePayrollSubmission");

                // Replace any JSON contents with "Error Content"
                // e.g. "Error calling GetPayrollSubmissions: {"errorCode":9501,"message":"No submissions exist for the requested filtering criteria."}"
                Regex rx = new Regex(@"\{.*\}");
                // The pattern is greedy and '.' does not cross newlines, so it removes everything
                // from the first '{' to the last '}' on a single line.
                if (rx.IsMatch(errorMessage))
                {
                    Match match = rx.Match(errorMessage);
                    s = s.Replace(match.Value, String.Empty);
                    s = s.TrimEnd(':', ' ');
                }

                // Replace internal errors
                var errorMessageLower = errorMessage.ToLower();

                // The match is tested against the original message, lowercased, not the stripped
                // text. Any match replaces the whole result with defaultErrorMsg.
                if (errorMessageLower.Contains("unexpected character") ||
                    errorMessageLower.Contains("timed out") ||
                    errorMessageLower.Contains("the underlying connection was closed"))
                {
                    s = defaultErrorMsg;
                    if (isCreateSubmissionMethod)
                        s += ". " + createSubmissonDefaultErrorMessage;
                }
            }
            catch { }
            return s;
        }

        #endregion private methods
    }
}
