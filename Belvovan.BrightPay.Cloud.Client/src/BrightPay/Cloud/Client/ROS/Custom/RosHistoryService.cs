/*
 * Records each ROS REST call as a database row and reads those rows back. A RosHistoryLog instance
 * owns one RosTransaction: LogRequest inserts it with the request text and status -1, and
 * LogResponse later finds the same row by TransactionID to fill in status, response and time. Both
 * must therefore be called on the same instance, in that order. Request and response text are
 * stored compressed and AES-encrypted. RosTransaction decodes them on read and parses validation
 * errors out of the response body on first use.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.BrightPay.Cloud.Common.Services;
using Belvovan.BrightPay.Cloud.Vendor.Client;
using Belvovan.ROS.Model;

namespace Belvovan.BrightPay.Cloud.Client.ROS.Custom
{
    /// <summary>
    /// Only the byte-array columns are persisted for request and response text; Request and
    /// Response are unmapped wrappers that convert on every access.
    /// </summary>
    [Table("rostransactions")]
    public class RosTransaction
    {
        private Random random = new Random(DateTime.Now.Millisecond);

        public string ID { get; set; }

        public string Resource { get; set; }

        public string Operation { get; set; }

        public string EmployeeID { get; set; }

        public string SubmissionID { get; set; }

        public string PayrollRunReference { get; set; }

        public byte[] RequestEncrypted { get; set; }
        public byte[] ResponseEncrypted { get; set; }

        public int HttpStatusCode { get; set; }

        public DateTime RequestTimestamp { get; set; }

        public DateTime ResponseTimestamp { get; set; }

        public string PayFrequency { get; set; }

        public int PayPeriod { get; set; }

        public bool IsSuccessful { get; set; }

        [NotMapped]
        public string Request
        {
            // Decrypts on every read, and a row with no stored bytes reads as an empty string; the
            // setter encrypts on every write.
            get => RequestEncrypted != null? Decrypt(RequestEncrypted) : string.Empty;
            set => RequestEncrypted = Encrypt(value);
        }

        [NotMapped]
        public string Response
        {
            get => ResponseEncrypted != null ? Decrypt(ResponseEncrypted) : string.Empty;
            set => ResponseEncrypted = Encrypt(value);
        }

        /// <summary>
        /// The first read parses the response and caches Errors. Later changes to Response do not
        /// refresh the count, because parsing is skipped once Errors is set.
        /// </summary>
        public int ErrorCount
        {
            get
            {
                initErrorProperties();
                return Errors != null ? Errors.Count : 0;
            }
        }

        [NotMapped]
        private List<RevenueError> Errors { get; set; }

        /// <summary>
        /// Does not trigger parsing, so read ErrorCount first or Errors may still be null. Indexes
        /// outside 0 to ErrorCount-1 throw.
        /// </summary>
        public RevenueError GetError(int index)
        {
            return Errors[index];
        }

        /// <summary>
        /// Takes the text between the body markers, parses it as dynamic JSON, and converts its
        /// validationErrors array to RevenueError through a serialize/deserialize round trip. Any
        /// exception becomes one synthetic error holding the exception type and message. The
        /// finally block guarantees a non-null list, so a response with no body or no
        /// validationErrors counts 0. A body of {"validationErrors":[{…},{…}]} gives 2.
        /// </summary>
        private void initErrorProperties()
        {
            try
            {
                if (Errors == null)
                {
                    string content = extractBody(this.Response);

                    if (!string.IsNullOrWhiteSpace(content))
                    {
                        dynamic json = JsonConvert.DeserializeObject(content);
                        if (json.validationErrors != null)
                        {
                            string errors = JsonConvert.SerializeObject((dynamic)json.validationErrors);
                            Errors = JsonConvert.DeserializeObject<List<RevenueError>>(errors);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Errors = new List<RevenueError>() { new RevenueError() { Code = string.Empty, Description = string.Format("Error parsing error information: {0} - {1}", ex.GetType(), ex.Message), Path = string.Empty } };
            }
            finally
            {
                if (Errors == null) Errors = new List<RevenueError>();
            }
        }

        /// <summary>
        /// Singleline lets the capture span newlines, and the match ignores case. Because the
        /// capture is greedy, several marker pairs yield everything from the first begin marker to
        /// the last end marker.
        /// </summary>
        private static System.Text.RegularExpressions.Regex bodyRegex = new System.Text.RegularExpressions.Regex(@"\[BeginBody\](.*)\[EndBody\]", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);

        private string extractBody(string data)
        {
            string body = string.Empty;

            // Match never returns null; a failed match has an empty group value, so text without
            // markers yields an empty body.
            var match = bodyRegex.Match(data) ;

            if (match != null)
            {
                body = match.Groups[1].Value;
            }

            return body;
        }

        /// <summary>
        /// The value is compressed first and then encrypted. Decrypt reverses these steps in exact
        /// reverse order, so changing either method or the passphrase makes existing rows
        /// unreadable.
        /// </summary>
        private byte[] Encrypt(string value)
        {
            byte[] bytes = TextService.GetBytes(value);
            byte[] compressedBytes = CompressionService.Compress(bytes);
            AesEncryptor aes = new AesEncryptor("<aes-passphrase>");
            byte[] encrypted = aes.Encrypt(compressedBytes, 0, compressedBytes.Length);
            return encrypted;
        }

        private string Decrypt(byte[] value)
        {
            AesEncryptor aes = new AesEncryptor("<aes-passphrase>");
            byte[] decrypted = aes.Decrypt(value, 0, value.Length);
            byte[] decompressed = CompressionService.DeCompress(decrypted);
            return TextService.GetString(decompressed);
        }
    }

    /// <summary>
    /// A filter is skipped when its value is DateTimeService.NullDate for the dates, zero or less
    /// for PayPeriod, or blank for the strings.
    /// </summary>
    public class RosQueryInput
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int PayPeriod { get; set; }
        public string PayrollRunReference { get; set; }
        public string SubmissionID { get; set; }
        public string Operation { get; set; }
    }

    public class RosHistoryLog
    {
        private RosTransaction rosTransaction;

        public string TransactionID { get; set; }

        public List<string> EmployeeIDs { get; set; }

        public string OperationName { get; set; }

        public string PayrollRunReference { get; set; }

        public string SubmissionID { get; set; }

        public DateTime Timestamp { get; set; }

        public string PayFrequency { get; set; }

        public int PayPeriod { get; set; }


        /// <summary>
        /// Each instance gets a fresh TransactionID that ties the request row to its response.
        /// PayPeriod defaults to -1, so rows logged without a period never match a positive
        /// PayPeriod filter.
        /// </summary>
        public RosHistoryLog()
        {
            TransactionID = IdentityService.NewGuidIdentity;
            Timestamp = DateTime.Now;
            OperationName = string.Empty;
            PayrollRunReference = string.Empty;
            SubmissionID = string.Empty;
            PayFrequency = string.Empty;
            PayPeriod = -1;
        }

        /// <summary>
        /// EmployeeID is stored empty, and a status of -1 with a NullDate response time marks a row
        /// still waiting for its response. Exceptions are raised as events rather than thrown. If
        /// the insert fails, a later LogResponse finds no row and saves nothing.
        /// </summary>
        public void LogRequest(IRestRequest request)
        {
            try
            {
                string content = Client.ROS.Logging.RestLogger.GetRequestLogString(request);
                using (RosHistoryContext context = new RosHistoryContext())
                {
                    rosTransaction = context.RosTransactions.Create();
                    rosTransaction.ID = TransactionID;
                    rosTransaction.Resource = request.Resource;
                    rosTransaction.Operation = OperationName;
                    rosTransaction.EmployeeID = string.Empty;
                    rosTransaction.SubmissionID = string.IsNullOrWhiteSpace(SubmissionID) ? string.Empty : SubmissionID;
                    rosTransaction.PayrollRunReference = string.IsNullOrWhiteSpace(PayrollRunReference) ? string.Empty : PayrollRunReference;
                    rosTransaction.PayFrequency = string.IsNullOrWhiteSpace(PayFrequency) ? string.Empty : PayFrequency;
                    rosTransaction.PayPeriod = PayPeriod;
                    rosTransaction.HttpStatusCode = -1;
                    rosTransaction.Request = content;
                    rosTransaction.RequestTimestamp = DateTime.Now;
                    rosTransaction.ResponseTimestamp = DateTimeService.NullDate;

                    context.RosTransactions.Add(rosTransaction);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "Error calling RosHistoryLog.LogRequest", null);
            }
        }

        public void LogResponse(IRestResponse response)
        {
            try
            {
                string content = Client.ROS.Logging.RestLogger.GetResponseLogString(response);
                string errors = Client.ROS.Logging.RestLogger.GetResponseErrorJson(response);
                using (RosHistoryContext context = new RosHistoryContext())
                {
                    // Looked up again in a new context because the context used by LogRequest has
                    // been disposed. When no row matches, SaveChanges has nothing to write.
                    rosTransaction = context.RosTransactions.Where(t => t.ID == TransactionID).FirstOrDefault();
                    if (rosTransaction != null)
                    {
                        rosTransaction.HttpStatusCode = (int)response.StatusCode;
                        rosTransaction.Response = content;
                        rosTransaction.ResponseTimestamp = DateTime.Now;
                        rosTransaction.IsSuccessful = response.IsSuccessful;
                    }
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "Error calling RosHistoryLog.LogResponse", null);
            }
        }

        /// <summary>
        /// Only the filters whose inputs are set are added, and they combine with AND; both date
        /// bounds are inclusive. For example, FromDate set, PayPeriod 3 and blank strings return
        /// rows requested on or after FromDate with period 3. Unlike the logging methods,
        /// exceptions here reach the caller.
        /// </summary>
        public List<RosTransaction> Query(RosQueryInput input)
        {
            List<RosTransaction> records;

            using (RosHistoryContext context = new RosHistoryContext())
            {
                var query = context.RosTransactions.Select(rec => rec);

                if (input.FromDate != DateTimeService.NullDate)
                {
                    query = query.Where(rec => rec.RequestTimestamp >= input.FromDate);
                }

                if (input.ToDate != DateTimeService.NullDate)
                {
                    query = query.Where(rec => rec.RequestTimestamp <= input.ToDate);
                }

                if (input.PayPeriod > 0)
                {
                    query = query.Where(rec => rec.PayPeriod == input.PayPeriod);
                }

                if (!string.IsNullOrWhiteSpace(input.Operation))
                {
                    query = query.Where(rec => rec.Operation == input.Operation);
                }

                if (!string.IsNullOrWhiteSpace(input.PayrollRunReference))
                {
                    query = query.Where(rec => rec.PayrollRunReference == input.PayrollRunReference);
                }

                if (!string.IsNullOrWhiteSpace(input.SubmissionID))
                {
                    query = query.Where(rec => rec.SubmissionID == input.SubmissionID);
                }

                // Materialized before the context is disposed, so callers use plain objects. Their
                // Request and Response text is decrypted from the loaded bytes when read.
                records = query.ToList();
            }

            return records;
        }
    }
}
