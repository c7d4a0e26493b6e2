// Stands in for the payroll API of the pension auto-enrolment authority (NAERSA) that
// Belvovan.IE.BrightPay.Data.NaersaSubmission talks to, over HTTP on 127.0.0.1 under /payrollapi/v1:
//   POST contributions/updatecontributions/{taxYear}/{employerReg}/{payrollRunReference}/{submissionID}
//        checks the Digest of the body and the request's Signature (RSA-SHA512 over the signed
//        headers, with the certificate given in keyId), checks that the body names the same
//        submission as the path, checks each contribution line, keeps the submission and
//        acknowledges the file;
//   GET  contributions/checkstatus/...   "In-Progress" on the first check of a submission, then its
//        outcome ("Success", "Partial success with errors", "Error");
//   GET  contributions/errordetails/...  the file and line errors found on upload;
//   GET  aepn/downloadpayrollaepn/{employerReg}?batchNumber=  the auto-enrolment pre-notifications (AEPNs)
//        issued to the employer (IssueAepn), 50 a batch, each stamped with its first download time.
// A request it cannot take gets a 4xx reply with "errors" [{code, message}].
namespace NaersaService
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public sealed class Service : IDisposable
    {
        private const string PpsnPattern = "^[0-9]{7,8}[A-Wa-w][A-ITWXZa-itwxz ]?$";
        private const string IdPattern = "^[A-Za-z0-9_\\-]{1,50}$";

        private readonly HttpListener _listener = new HttpListener();

        private class Submission
        {
            public int StatusChecks;
            public readonly List<JObject> ContributionErrors = new List<JObject>();
            public readonly List<JObject> RecordErrors = new List<JObject>();
        }

        /// <summary>
        /// Uploaded submissions by "taxYear/employerReg/payrollRunReference/submissionID".
        /// </summary>
        private readonly Dictionary<string, Submission> _submissions = new Dictionary<string, Submission>();

        /// <summary>
        /// The AEPNs issued, by employer registration number.
        /// </summary>
        private readonly Dictionary<string, List<JObject>> _aepns = new Dictionary<string, List<JObject>>();

        public string Url { get; private set; }

        public string BaseUrl => Url + "payrollapi/v1";

        public int SubmissionCount
        {
            get { lock (_submissions) return _submissions.Count; }
        }

        /// <summary>
        /// Listens on 127.0.0.1 at the given port, or at a free one when port is 0.
        /// </summary>
        public void Start(int port)
        {
            if (port == 0)
            {
                var tcpListener = new TcpListener(IPAddress.Loopback, 0);
                tcpListener.Start();
                port = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
                tcpListener.Stop();
            }

            Url = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }

            _listener.Close();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }

                byte[] body;
                using (var memoryStream = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(memoryStream);
                    body = memoryStream.ToArray();
                }

                int statusCode;
                JObject reply;
                try
                {
                    reply = Answer(context.Request, body, out statusCode);
                }
                catch (Exception exception) when (exception is JsonException || exception is FormatException || exception is CryptographicException || exception is NullReferenceException)
                {
                    statusCode = 400;
                    reply = Errors("BAD_REQUEST", exception.Message);
                }

                var bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                context.Response.StatusCode = statusCode;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Issues an AEPN to enrol an employee of the employer from today, numbered after the employee's earlier
        /// ones, for the employer to download.
        /// </summary>
        public void IssueAepn(string employerReg, string ppsn, string employmentId, string firstName, string familyName, decimal employerContributionRate, decimal employeeContributionRate)
        {
            lock (_aepns)
            {
                if (!_aepns.TryGetValue(employerReg, out var aepns))
                {
                    _aepns[employerReg] = aepns = new List<JObject>();
                }

                aepns.Add(new JObject
                {
                    ["employeePPSN"] = ppsn,
                    ["employmentID"] = employmentId,
                    ["employeeFirstName"] = firstName,
                    ["employeeFamilyName"] = familyName,
                    ["aepnNumber"] = aepns.Count(e => (string)e["employeePPSN"] == ppsn && (string)e["employmentID"] == employmentId) + 1,
                    ["aepnIssueDate"] = DateTime.UtcNow.ToString("yyyy-MM-dd"),
                    ["aepnEnrolmentDate"] = DateTime.UtcNow.ToString("yyyy-MM-dd"),
                    ["enrolmentStatus"] = "Active",
                    ["erContributionRate"] = employerContributionRate,
                    ["eeContributionRate"] = employeeContributionRate
                });
            }
        }

        private JObject Answer(HttpListenerRequest request, byte[] body, out int statusCode)
        {
            var aepnMatch = Regex.Match(request.Url.AbsolutePath, "^/payrollapi/v1/aepn/downloadpayrollaepn/([^/]+)$");
            if (aepnMatch.Success)
            {
                return DownloadAepns(request, body, Uri.UnescapeDataString(aepnMatch.Groups[1].Value), out statusCode);
            }

            var match = Regex.Match(request.Url.AbsolutePath, "^/payrollapi/v1/contributions/(updatecontributions|checkstatus|errordetails)/([0-9]{4})/([^/]+)/([^/]+)/([^/]+)$");
            if (!match.Success)
            {
                statusCode = 404;
                return Errors("NOT_FOUND", "No such resource.");
            }

            string signatureError = CheckSignature(request, body);
            if (signatureError != null)
            {
                statusCode = 401;
                return Errors("UNAUTHORISED", signatureError);
            }

            string operation = match.Groups[1].Value;
            string key = string.Join("/", Enumerable.Range(2, 4).Select(e => Uri.UnescapeDataString(match.Groups[e].Value)));
            string[] keyParts = key.Split('/');
            var inputFields = new JObject { ["taxYear"] = int.Parse(keyParts[0]), ["employerReg"] = keyParts[1], ["payrollRunReference"] = keyParts[2], ["submissionID"] = keyParts[3], ["softwareUsed"] = request.QueryString["softwareUsed"], ["softwareVersion"] = request.QueryString["softwareVersion"] };
            statusCode = 200;

            if (operation == "updatecontributions")
            {
                if (request.HttpMethod != "POST")
                {
                    statusCode = 405;
                    return Errors("METHOD_NOT_ALLOWED", "Contributions are uploaded with POST.");
                }

                var data = (JObject)JObject.Parse(Encoding.UTF8.GetString(body))["data"];
                if ((string)data["taxYear"] != keyParts[0] || (string)data["employerReg"] != keyParts[1] || (string)data["payrollRunReference"] != keyParts[2] || (string)data["submissionID"] != keyParts[3])
                {
                    statusCode = 400;
                    return Errors("INPUT_MISMATCH", "The body does not name the submission of the path.");
                }

                var submission = new Submission();
                var lines = data["contributionRequestBody"]?["contributionDataset"] as JArray;
                var deletions = data["contributionRequestBody"]?["lineItemIDsToDelete"] as JArray;
                if ((lines == null || lines.Count == 0) && (deletions == null || deletions.Count == 0))
                {
                    submission.ContributionErrors.Add(Error("NO_DATA", "The file holds no contribution lines and no line items to delete."));
                }

                foreach (JObject line in lines ?? new JArray())
                {
                    string lineItemId = (string)line["lineItemID"];
                    string error = !Regex.IsMatch(lineItemId ?? string.Empty, IdPattern) ? "The line item ID is missing or not valid."
                        : !Regex.IsMatch((string)line["employeePPSN"] ?? string.Empty, PpsnPattern) ? "The employee PPSN is not valid."
                        : !Regex.IsMatch((string)line["employmentID"] ?? string.Empty, IdPattern) ? "The employment ID is missing or not valid."
                        : (decimal?)line["erContribution"] < 0m || (decimal?)line["eeContribution"] < 0m ? "A contribution is negative."
                        : (int?)line["aepnNumber"] == null || (int)line["aepnNumber"] < 1 || (int)line["aepnNumber"] > 9999 ? "The AEPN number is not valid."
                        : null;
                    if (error != null)
                    {
                        var recordError = Error("INVALID_RECORD", error);
                        recordError["lineItemID"] = lineItemId;
                        submission.RecordErrors.Add(recordError);
                    }
                }

                lock (_submissions)
                {
                    _submissions[key] = submission;
                }

                return Reply(inputFields, new JObject { ["fileAcknowledged"] = true, ["acknowledgementNumber"] = Guid.NewGuid().ToString("N") });
            }

            Submission stored;
            lock (_submissions)
            {
                _submissions.TryGetValue(key, out stored);
            }

            if (stored == null)
            {
                statusCode = 404;
                return Errors("NO_DATA_FOUND", "No upload of this submission was found.");
            }

            if (operation == "checkstatus")
            {
                string status = stored.StatusChecks++ == 0 ? "In-Progress"
                    : stored.ContributionErrors.Count > 0 ? "Error"
                    : stored.RecordErrors.Count > 0 ? "Partial success with errors"
                    : "Success";
                return Reply(inputFields, new JObject { ["contributionUploadStatus"] = status });
            }

            return Reply(inputFields, new JObject
            {
                ["contributionErrors"] = new JArray(stored.ContributionErrors),
                ["contributionWarnings"] = new JArray(),
                ["recordErrors"] = new JArray(stored.RecordErrors),
                ["recordWarnings"] = new JArray()
            });
        }

        private JObject DownloadAepns(HttpListenerRequest request, byte[] body, string employerReg, out int statusCode)
        {
            const int BatchSize = 50;
            string signatureError = CheckSignature(request, body);
            if (signatureError != null || !Regex.IsMatch(employerReg, PpsnPattern))
            {
                statusCode = signatureError != null ? 401 : 400;
                return Errors(signatureError != null ? "UNAUTHORISED" : "INVALID_EMPLOYER_REG", signatureError ?? "The employer registration number is not valid.");
            }

            lock (_aepns)
            {
                _aepns.TryGetValue(employerReg, out var aepns);
                int batchNumber = int.Parse(request.QueryString["batchNumber"] ?? "1");
                int maxBatchNumber = ((aepns?.Count ?? 0) + BatchSize - 1) / BatchSize;
                if (batchNumber < 1 || batchNumber > maxBatchNumber)
                {
                    statusCode = 404;
                    return Errors("NO_DATA_FOUND", maxBatchNumber == 0 ? "No AEPNs have been issued to the employer." : "There is no such batch.");
                }

                var batch = aepns.Skip((batchNumber - 1) * BatchSize).Take(BatchSize).ToList();
                batch.Where(e => e["aepnDownloadDateTime"] == null).ToList().ForEach(e => e["aepnDownloadDateTime"] = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));
                statusCode = 200;
                var inputFields = new JObject { ["employerReg"] = employerReg, ["softwareUsed"] = request.QueryString["softwareUsed"], ["softwareVersion"] = request.QueryString["softwareVersion"] };
                return Reply(inputFields, new JObject { ["requestType"] = "DownloadAepn", ["totalCount"] = aepns.Count, ["batchNumber"] = batchNumber, ["maxBatchNumber"] = maxBatchNumber, ["aepnResponseBody"] = new JObject { ["aepnDataset"] = new JArray(batch.Select(e => e.DeepClone())) } });
            }
        }

        /// <summary>
        /// Checks the Digest (Base64 SHA-512 of the body) and the Signature header: keyId holds the
        /// certificate, headers names the signed headers in order, and signature is the RSA-SHA512
        /// (PKCS#1) signature of the lines "name: value" ("(request-target): method path?query").
        /// Returns what is wrong, or null.
        /// </summary>
        public static string CheckSignature(HttpListenerRequest request, byte[] body)
        {
            if (body.Length > 0)
            {
                string digest = Convert.ToBase64String(SHA512.Create().ComputeHash(body));
                if (request.Headers["Digest"] != digest)
                {
                    return "The Digest does not match the body.";
                }
            }

            string signature = request.Headers["Signature"];
            if (string.IsNullOrEmpty(signature))
            {
                return "The request is not signed.";
            }

            var parameters = Regex.Matches(signature, "([a-zA-Z]+)=\"([^\"]*)\"").Cast<Match>().ToDictionary(e => e.Groups[1].Value, e => e.Groups[2].Value);
            if (!parameters.ContainsKey("keyId") || !parameters.ContainsKey("headers") || !parameters.ContainsKey("signature") || parameters["algorithm"] != "rsa-sha512")
            {
                return "The Signature header is not complete.";
            }

            var lines = new List<string>();
            foreach (string name in parameters["headers"].Split(' '))
            {
                string value = name == "(request-target)" ? request.HttpMethod.ToLowerInvariant() + " " + request.Url.PathAndQuery : request.Headers[name];
                if (value == null)
                {
                    return "The signed header " + name + " is missing.";
                }

                lines.Add(name + ": " + value);
            }

            var certificate = new X509Certificate2(Convert.FromBase64String(parameters["keyId"]));
            using (RSA rsa = certificate.GetRSAPublicKey())
            {
                if (!rsa.VerifyData(Encoding.UTF8.GetBytes(string.Join("\n", lines)), Convert.FromBase64String(parameters["signature"]), HashAlgorithmName.SHA512, RSASignaturePadding.Pkcs1))
                {
                    return "The signature does not verify.";
                }
            }

            return null;
        }

        private static JObject Reply(JObject inputFields, JObject data)
        {
            return new JObject { ["inputFields"] = inputFields, ["data"] = data, ["errors"] = new JArray() };
        }

        private static JObject Error(string code, string message)
        {
            return new JObject { ["code"] = code, ["message"] = message };
        }

        private static JObject Errors(string code, string message)
        {
            return new JObject { ["errors"] = new JArray(Error(code, message)) };
        }
    }
}
