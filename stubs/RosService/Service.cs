// Stands in for Revenue's PAYE employer REST service (ROS) that Belvovan.IE.BrightPay.Data.RosSubmission
// talks to, over HTTP on 127.0.0.1 under /paye-employers/v1/rest. A request must name the software
// (softwareUsed, softwareVersion), be signed as stubs/NaersaService checks (Digest of the body, RSA-SHA512
// Signature with the certificate in keyId) and give a valid employer registration number and tax year.
// It answers from what it was sent and holds:
//   GET  handshake/?employerRegistrationNumber=   the connection status;
//   POST rpn/{ern}/{year}   an RPN for each new employee with a PPSN (a single person's standard tax credits,
//                           rate band and USC bands), "no RPN" for one without;
//   GET  rpn/{ern}/{year}   every RPN issued to the employer for the year;
//   POST payroll/{ern}/{year}/{payrollRunReference}/{submissionID}   keeps the payslips, or the line items
//                           to delete, and acknowledges them;
//   GET  payroll/...        PENDING on the first check, then COMPLETED with the payslips that fail its checks
//                           (line item ID, PPSN check letter, pay date in the year, line item to delete
//                           unknown); the others are then accepted, corrections replacing earlier lines;
//   GET  returns_reconciliation/{ern}/?periodStartDate=&periodEndDate=   tax, PRSI, USC and LPT of the
//                           accepted payslips paid in the period, in total and per payroll run (error 3007
//                           when there are none).
// What it refuses gets a 4xx reply with "validationErrors" [{code, description, path}].
namespace RosService
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public sealed class Service : IDisposable
    {
        private const string IdPattern = "^[A-Za-z0-9_\\-]{1,50}$";

        private readonly HttpListener _listener = new HttpListener();
        private readonly object _lock = new object();

        /// <summary>
        /// The RPNs issued, by "employerReg/year".
        /// </summary>
        private readonly Dictionary<string, List<JObject>> _rpns = new Dictionary<string, List<JObject>>();

        /// <summary>
        /// The payroll submissions received, by "employerReg/year/payrollRunReference/submissionID".
        /// </summary>
        private readonly Dictionary<string, Submission> _submissions = new Dictionary<string, Submission>();

        /// <summary>
        /// The accepted payslips of each payroll run ("employerReg/year/payrollRunReference") by line item ID.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, JObject>> _payslips = new Dictionary<string, Dictionary<string, JObject>>();

        private readonly Dictionary<string, DateTime> _lastUpdated = new Dictionary<string, DateTime>();

        private class Submission
        {
            public JObject Request;
            public readonly JArray InvalidPayslips = new JArray();
            public int Checks;
        }

        private class Refusal : Exception
        {
            public int StatusCode;
            public JObject Reply;
        }

        public string Url { get; private set; }

        public string BaseUrl => Url + "paye-employers/v1/rest";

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

                int statusCode = 200;
                JObject reply;
                try
                {
                    reply = Answer(context.Request, body);
                }
                catch (Refusal refusal)
                {
                    statusCode = refusal.StatusCode;
                    reply = refusal.Reply;
                }
                catch (Exception exception) when (exception is JsonException || exception is FormatException || exception is InvalidCastException || exception is CryptographicException || exception is NullReferenceException)
                {
                    statusCode = 400;
                    reply = ValidationErrors("BAD_REQUEST", exception.Message, null);
                }

                var bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                context.Response.StatusCode = statusCode;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.AddHeader("request-id", Guid.NewGuid().ToString());
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private JObject Answer(HttpListenerRequest request, byte[] body)
        {
            var match = Regex.Match(request.Url.AbsolutePath, "^/paye-employers/v1/rest/(handshake|rpn|payroll|returns_reconciliation)/(.*?)/?$");
            Require(match.Success, 404, "NOT_FOUND", "No such resource.", request.Url.AbsolutePath);
            string signatureError = NaersaService.Service.CheckSignature(request, body);
            Require(signatureError == null, 401, "UNAUTHORISED", signatureError, "Signature");
            Require(!string.IsNullOrEmpty(request.QueryString["softwareUsed"]) && !string.IsNullOrEmpty(request.QueryString["softwareVersion"]), 400, "SOFTWARE_NOT_NAMED", "softwareUsed and softwareVersion must be given.", "softwareUsed");

            string resource = match.Groups[1].Value;
            string[] segments = match.Groups[2].Value.Split('/').Select(Uri.UnescapeDataString).ToArray();
            string employerReg = resource == "handshake" ? request.QueryString["employerRegistrationNumber"] : segments[0];
            Require(IsValidReference(employerReg), 400, "INVALID_EMPLOYER_REGISTRATION_NUMBER", "The employer registration number is not valid.", "employerRegistrationNumber");

            if (resource == "handshake")
            {
                return new JObject { ["connectionStatus"] = "OK" };
            }

            if (resource == "returns_reconciliation")
            {
                return ReconcileReturns(employerReg, request.QueryString["periodStartDate"], request.QueryString["periodEndDate"]);
            }

            int year = segments.Length > 1 && int.TryParse(segments[1], out int number) ? number : 0;
            Require(year >= 2019 && year <= DateTime.UtcNow.Year + 1, 400, "INVALID_TAX_YEAR", "The tax year is not valid.", "taxYear");
            if (resource == "rpn")
            {
                return request.HttpMethod == "POST" ? CreateRpns(employerReg, year, JObject.Parse(Encoding.UTF8.GetString(body))) : LookUpRpns(employerReg, year);
            }

            Require(segments.Length == 4 && Regex.IsMatch(segments[2], IdPattern) && Regex.IsMatch(segments[3], IdPattern), 400, "INVALID_SUBMISSION_PATH", "The payroll run reference or submission ID is not valid.", "payrollRunReference");
            string key = string.Join("/", segments);
            return request.HttpMethod == "POST" ? ReceivePayroll(key, year, JObject.Parse(Encoding.UTF8.GetString(body))) : CheckPayroll(key, segments[3]);
        }

        private JObject CreateRpns(string employerReg, int year, JObject request)
        {
            var details = request["newEmployeeDetails"] as JArray;
            Require(details?.Count > 0, 400, "NO_EMPLOYEES", "No new employee details were given.", "newEmployeeDetails");
            for (int i = 0; i < details.Count; i++)
            {
                Require(!string.IsNullOrEmpty((string)details[i]["name"]?["firstName"]) && !string.IsNullOrEmpty((string)details[i]["name"]?["familyName"]), 400, "NAME_MISSING", "The employee's first and family names must be given.", $"newEmployeeDetails[{i}].name");
                string ppsn = (string)details[i]["employeeID"]?["employeePpsn"];
                Require(ppsn == null || IsValidReference(ppsn), 400, "INVALID_PPSN", "The PPSN is not valid.", $"newEmployeeDetails[{i}].employeeID.employeePpsn");
            }

            var rpns = new JArray();
            var noRpns = new JArray();
            lock (_lock)
            {
                string key = employerReg + "/" + year;
                if (!_rpns.TryGetValue(key, out var issued))
                {
                    _rpns[key] = issued = new List<JObject>();
                }

                foreach (JObject employee in details)
                {
                    var employeeId = (JObject)employee["employeeID"] ?? new JObject();
                    if (employeeId["employeePpsn"] == null)
                    {
                        noRpns.Add(employeeId);
                        continue;
                    }

                    // An employee told of before keeps the RPN issued then.
                    var rpn = issued.FirstOrDefault(e => JToken.DeepEquals(e["employeeID"], employeeId));
                    if (rpn == null)
                    {
                        string startDate = (string)employee["employmentStartDate"];
                        string yearStart = year + "-01-01";
                        rpn = new JObject
                        {
                            ["rpnNumber"] = (issued.Count + 1).ToString(CultureInfo.InvariantCulture),
                            ["employeeID"] = employeeId,
                            ["rpnIssueDate"] = DateTime.UtcNow.ToString("yyyy-MM-dd"),
                            ["name"] = employee["name"],
                            ["effectiveDate"] = startDate != null && string.CompareOrdinal(startDate, yearStart) > 0 ? startDate : yearStart,
                            ["endDate"] = year + "-12-31",
                            ["incomeTaxCalculationBasis"] = "CUMULATIVE",
                            ["exclusionOrder"] = false,
                            ["yearlyTaxCredits"] = 4000m,
                            ["taxRates"] = new JArray(new JObject { ["index"] = 1, ["taxRatePercent"] = 20m, ["yearlyRateCutOff"] = 44000m }, new JObject { ["index"] = 2, ["taxRatePercent"] = 40m }),
                            ["payForIncomeTaxToDate"] = 0m,
                            ["incomeTaxDeductedToDate"] = 0m,
                            ["uscStatus"] = "ORDINARY",
                            ["uscRates"] = new JArray(
                                new JObject { ["index"] = 1, ["uscRatePercent"] = 0.5m, ["yearlyUSCRateCutOff"] = 12012m },
                                new JObject { ["index"] = 2, ["uscRatePercent"] = 2m, ["yearlyUSCRateCutOff"] = 28700m },
                                new JObject { ["index"] = 3, ["uscRatePercent"] = 3m, ["yearlyUSCRateCutOff"] = 70044m },
                                new JObject { ["index"] = 4, ["uscRatePercent"] = 8m }),
                            ["payForUSCToDate"] = 0m,
                            ["uscDeductedToDate"] = 0m,
                            ["lptToDeduct"] = 0m,
                            ["prsiExempt"] = false
                        };
                        issued.Add(rpn);
                    }

                    rpns.Add(rpn);
                }
            }

            return new JObject { ["employerRegistrationNumber"] = employerReg, ["dateTimeEffective"] = DateTime.UtcNow, ["rpns"] = rpns, ["noRPNs"] = noRpns };
        }

        private JObject LookUpRpns(string employerReg, int year)
        {
            lock (_lock)
            {
                _rpns.TryGetValue(employerReg + "/" + year, out var issued);
                var rpns = new JArray(issued ?? new List<JObject>());
                return new JObject { ["employerRegistrationNumber"] = employerReg, ["taxYear"] = year, ["totalRPNCount"] = rpns.Count, ["dateTimeEffective"] = DateTime.UtcNow, ["rpns"] = rpns };
            }
        }

        private JObject ReceivePayroll(string key, int year, JObject request)
        {
            var payslips = request["payslips"] as JArray ?? new JArray();
            var deletions = request["lineItemIDsToDelete"] as JArray ?? new JArray();
            Require(payslips.Count + deletions.Count > 0, 400, "NO_PAYSLIPS", "The submission holds no payslips and no line items to delete.", "payslips");
            lock (_lock)
            {
                Require(!_submissions.ContainsKey(key), 400, "DUPLICATE_SUBMISSION", "A submission with this ID has already been received.", "submissionID");
                var submission = new Submission { Request = request };
                for (int i = 0; i < payslips.Count; i++)
                {
                    string ppsn = (string)payslips[i]["employeeID"]?["employeePpsn"];
                    var payDate = (DateTime?)payslips[i]["payDate"];
                    var errors = new JArray();
                    AddErrorIf(errors, !Regex.IsMatch((string)payslips[i]["lineItemID"] ?? string.Empty, IdPattern), "INVALID_LINE_ITEM_ID", "The line item ID is missing or not valid.", $"payslips[{i}].lineItemID");
                    AddErrorIf(errors, ppsn != null && !IsValidReference(ppsn), "INVALID_PPSN", "The PPSN is not valid.", $"payslips[{i}].employeeID.employeePpsn");
                    AddErrorIf(errors, payDate?.Year != year, "PAY_DATE_NOT_IN_YEAR", "The pay date is not in the tax year of the submission.", $"payslips[{i}].payDate");
                    AddInvalidPayslip(submission, (string)payslips[i]["lineItemID"], errors);
                }

                _payslips.TryGetValue(key.Substring(0, key.LastIndexOf('/')), out var accepted);
                for (int i = 0; i < deletions.Count; i++)
                {
                    string lineItemId = (string)deletions[i]["lineItem"];
                    var errors = new JArray();
                    AddErrorIf(errors, accepted == null || lineItemId == null || !accepted.ContainsKey(lineItemId), "LINE_ITEM_NOT_FOUND", "No accepted payslip of this payroll run has this line item ID.", $"lineItemIDsToDelete[{i}].lineItem");
                    AddInvalidPayslip(submission, lineItemId, errors);
                }

                _submissions[key] = submission;
            }

            return new JObject { ["acknowledgementStatus"] = "ACKNOWLEDGED", ["acknowledgementID"] = Guid.NewGuid().ToString("N") };
        }

        private JObject CheckPayroll(string key, string submissionId)
        {
            lock (_lock)
            {
                _submissions.TryGetValue(key, out var submission);
                Require(submission != null, 404, "SUBMISSION_NOT_FOUND", "No submission with this ID has been received.", "submissionID");
                if (submission.Checks++ == 0)
                {
                    return new JObject { ["submissionID"] = submissionId, ["status"] = "PENDING" };
                }

                var invalidLineItemIds = submission.InvalidPayslips.Select(e => (string)e["lineItemID"]).ToList();
                var payslips = (submission.Request["payslips"] as JArray ?? new JArray()).Cast<JObject>().Where(e => !invalidLineItemIds.Contains((string)e["lineItemID"])).ToList();
                var deletions = (submission.Request["lineItemIDsToDelete"] as JArray ?? new JArray()).Select(e => (string)e["lineItem"]).Where(e => !invalidLineItemIds.Contains(e)).ToList();
                if (submission.Checks == 2)
                {
                    string runKey = key.Substring(0, key.LastIndexOf('/'));
                    if (!_payslips.TryGetValue(runKey, out var accepted))
                    {
                        _payslips[runKey] = accepted = new Dictionary<string, JObject>();
                    }

                    foreach (var payslip in payslips)
                    {
                        accepted.Remove((string)payslip["previousLineItemID"] ?? string.Empty);
                        accepted[(string)payslip["lineItemID"]] = payslip;
                    }

                    deletions.ForEach(e => accepted.Remove(e));
                    _lastUpdated[key.Substring(0, key.IndexOf('/'))] = DateTime.UtcNow;
                }

                var summary = Totals(payslips);
                summary["payslipCount"] = payslips.Count;
                summary["payslipToDeleteCount"] = deletions.Count;
                return new JObject { ["submissionID"] = submissionId, ["status"] = "COMPLETED", ["submissionSummary"] = summary, ["invalidPayslips"] = submission.InvalidPayslips, ["payslipWarnings"] = new JArray() };
            }
        }

        private JObject ReconcileReturns(string employerReg, string periodStartDate, string periodEndDate)
        {
            bool isPeriod = DateTime.TryParseExact(periodStartDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate) & DateTime.TryParseExact(periodEndDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var endDate);
            Require(isPeriod && startDate <= endDate, 400, "INVALID_PERIOD", "The period start and end dates are not valid.", "periodStartDate");
            lock (_lock)
            {
                var paid = new List<JObject>();
                var runs = new JArray();
                foreach (var run in _payslips.Where(e => e.Key.StartsWith(employerReg + "/", StringComparison.Ordinal)))
                {
                    var payslips = run.Value.Values.Where(e => (DateTime)e["payDate"] >= startDate && (DateTime)e["payDate"] <= endDate).ToList();
                    if (payslips.Count > 0)
                    {
                        var details = Totals(payslips);
                        details.AddFirst(new JProperty("multiPeriod", payslips.Select(e => (int?)e["payPeriod"]).Distinct().Count() > 1));
                        details.AddFirst(new JProperty("runDate", payslips.Max(e => (DateTime)e["payDate"]).ToString("yyyy-MM-dd")));
                        details.AddFirst(new JProperty("payrollRunReference", run.Key.Split('/')[2]));
                        runs.Add(details);
                        paid.AddRange(payslips);
                    }
                }

                Require(runs.Count > 0, 404, "3007", "No payroll submissions have been received for this period.", "periodStartDate");
                return new JObject
                {
                    ["employerReg"] = employerReg,
                    ["returnPeriod"] = new JObject { ["periodStartDate"] = periodStartDate, ["periodEndDate"] = periodEndDate },
                    ["dateLastUpdated"] = _lastUpdated[employerReg],
                    ["version"] = "1",
                    ["periodSummary"] = Totals(paid),
                    ["payrollRunDetails"] = runs
                };
            }
        }

        private static JObject Totals(List<JObject> payslips)
        {
            return new JObject
            {
                ["taxOnIncome"] = payslips.Sum(e => (decimal?)e["incomeTaxPaid"] ?? 0m),
                ["prsi"] = payslips.Sum(e => ((decimal?)e["employeePRSIPaid"] ?? 0m) + ((decimal?)e["employerPRSIPaid"] ?? 0m)),
                ["usc"] = payslips.Sum(e => (decimal?)e["uscPaid"] ?? 0m),
                ["lpt"] = payslips.Sum(e => (decimal?)e["lptDeducted"] ?? 0m)
            };
        }

        /// <summary>
        /// A PPSN or employer registration number: seven digits, a check letter and at times a second letter; the
        /// check letter is the weighted sum (8 to 2 for the digits, 9 for the second letter) modulo 23, W for 0.
        /// An old second letter T, W or X is not counted.
        /// </summary>
        private static bool IsValidReference(string value)
        {
            if (value == null || !Regex.IsMatch(value, "^[0-9]{7}[A-W][A-Z]?$"))
            {
                return false;
            }

            Func<int, bool> isCheckLetter = secondLetterValue => "WABCDEFGHIJKLMNOPQRSTUV"[(Enumerable.Range(0, 7).Sum(i => (value[i] - '0') * (8 - i)) + secondLetterValue * 9) % 23] == value[7];
            return value.Length == 8 ? isCheckLetter(0) : isCheckLetter(value[8] - 'A' + 1) || "TWX".IndexOf(value[8]) >= 0 && isCheckLetter(0);
        }

        private static void AddErrorIf(JArray errors, bool condition, string code, string description, string path)
        {
            if (condition)
            {
                errors.Add(new JObject { ["code"] = code, ["description"] = description, ["path"] = path });
            }
        }

        private static void AddInvalidPayslip(Submission submission, string lineItemId, JArray errors)
        {
            if (errors.Count > 0)
            {
                submission.InvalidPayslips.Add(new JObject { ["lineItemID"] = lineItemId, ["errors"] = errors, ["warnings"] = new JArray() });
            }
        }

        private static void Require(bool condition, int statusCode, string code, string description, string path)
        {
            if (!condition)
            {
                throw new Refusal { StatusCode = statusCode, Reply = ValidationErrors(code, description, path) };
            }
        }

        private static JObject ValidationErrors(string code, string description, string path)
        {
            return new JObject { ["validationErrors"] = new JArray(new JObject { ["code"] = code, ["description"] = description, ["path"] = path }) };
        }
    }
}
