// Stands in for the BrightPay Connect cloud API that Belvovan.BrightPay.Cloud.Client.BrightPayCloudClient
// talks to, over HTTP on 127.0.0.1, and for the blob store its uploads are put to. Every action is a
// POST with its name in "bp-client-action"; the service checks the body against "bp-payload-hash" and
// the HMAC-SHA256 in "bp-authorization" over the headers named in "bp-signed-headers", with the key of
// "bp-key-id" (a user's password for "setup-client-connection", else an access key it issued), and
// refuses with 401 and "bp-cloud-result" otherwise. Bodies both ways are CompressionService packs of the
// Client... models. It keeps one account in memory: its users, payrolls, their versions (the data files
// uploaded), edit sessions and employee requests. Each linked employer takes a space of the account's paid
// subscription; it holds none (unpaid) until a test adds some (AddEmployerSpaces), and unlinks on disconnect. The file upload is "request-payroll-db-upload", a
// PUT of the gzipped file encrypted with the key it gave (Content-MD5 checked) to the URL it gave,
// then "confirm-payroll-db-upload".
namespace CloudService
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Security.Cryptography;
    using System.Threading;
    using Belvovan.BrightPay.Cloud.Client.Models;
    using Belvovan.BrightPay.Cloud.Common;
    using Belvovan.BrightPay.Cloud.Common.Services;
    using Belvovan.BrightPay.Cloud.Common.Util;

    public sealed class Service : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly object _sync = new object();

        private class User
        {
            public string Name;
            public string Password;
            public string DisplayName;
        }

        private class Payroll
        {
            public ClientGetPayrollDetailsOutput Details;
            public readonly List<ClientPayrollVersionItem> Versions = new List<ClientPayrollVersionItem>();
            public readonly List<ClientPayrollRequestItem> Requests = new List<ClientPayrollRequestItem>();
            public PayrollEditSessionInfo Session;
            public bool Linked;
            public readonly List<PayrollEditSessionWaitingUserInfo> WaitingUsers = new List<PayrollEditSessionWaitingUserInfo>();
        }

        private class Upload
        {
            public string PayrollID;
            public string EncryptKey;
            public ClientUploadPayrollInput Input;
            public byte[] Blob;
            public byte[] File;
        }

        private readonly Dictionary<string, User> _users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
        /// <summary>The access keys issued at sign in: key id, its secret and user.</summary>
        private readonly Dictionary<string, Tuple<string, User>> _keys = new Dictionary<string, Tuple<string, User>>();
        private readonly Dictionary<string, Payroll> _payrolls = new Dictionary<string, Payroll>();
        private readonly Dictionary<string, Upload> _uploads = new Dictionary<string, Upload>();
        /// <summary>The files of the versions, by version id.</summary>
        private readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();
        /// <summary>A session taken over by another, by its id: the session that took it over.</summary>
        private readonly Dictionary<string, PayrollEditSessionInfo> _closedSessions = new Dictionary<string, PayrollEditSessionInfo>();
        private long _requestSequence;
        private int _employerSpaces;

        public string Url { get; private set; }

        /// <summary>The host and port, for the HostName of the cloud host-properties file.</summary>
        public string Host => new Uri(Url).Authority;

        public void AddUser(string name, string password, string displayName)
        {
            lock (_sync)
                _users[name] = new User { Name = name, Password = password, DisplayName = displayName };
        }

        /// <summary>
        /// Adds spaces for linked employers to the account's subscription, which starts with none; only tests call it.
        /// </summary>
        public void AddEmployerSpaces(int count)
        {
            lock (_sync)
                _employerSpaces += count;
        }

        /// <summary>
        /// An employee's request from self service, queued for the payroll's next poll; returns its id.
        /// </summary>
        public string AddRequest(string payrollID, string employeeID, PayrollRequestTypeEnum type, string data)
        {
            lock (_sync)
            {
                var request = new ClientPayrollRequestItem { RequestID = Guid.NewGuid().ToString(), PayrollID = payrollID, EmployeeID = employeeID, Type = type, Status = PayrollRequestStatus.Active, Data = data, Timestamp = DateTime.UtcNow, Sequence = ++_requestSequence };
                _payrolls[payrollID].Requests.Add(request);
                return request.RequestID;
            }
        }

        public ClientPayrollRequestItem GetRequest(string requestID)
        {
            lock (_sync)
                return _payrolls.Values.SelectMany(e => e.Requests).FirstOrDefault(e => e.RequestID == requestID);
        }

        /// <summary>The data file of the payroll's latest version, or null.</summary>
        public byte[] GetLatestFile(string payrollID)
        {
            lock (_sync)
            {
                Payroll payroll;
                ClientPayrollVersionItem version = _payrolls.TryGetValue(payrollID, out payroll) ? payroll.Versions.LastOrDefault() : null;
                return version == null ? null : _files[version.VersionID];
            }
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

                try
                {
                    lock (_sync)
                    {
                        if (context.Request.HttpMethod == "PUT")
                            PutBlob(context, body);
                        else
                            Answer(context, body);
                    }
                }
                catch (Exception exception) when (exception is InvalidOperationException || exception is CryptographicException || exception is InvalidDataException || exception is KeyNotFoundException || exception is NullReferenceException)
                {
                    Refuse(context.Response, 400, CloudResult.ValidationError, exception.Message);
                }
            }
        }

        private void Answer(HttpListenerContext context, byte[] body)
        {
            HttpListenerRequest request = context.Request;
            string action = request.Headers["bp-client-action"];
            if (body.Length > 0 && (request.Headers["bp-payload-hash"] != SignUtil.GetHexCodeString(SignUtil.CalculateSHA256Hash(body, 0, body.Length))
                || !(request.Headers["bp-signed-headers"] ?? string.Empty).Split(';').Contains("bp-payload-hash")))
            {
                Refuse(context.Response, 401, CloudResult.Unauthorized, "The request body does not match its signed payload hash.");
                return;
            }

            // Signing in signs with the user's own name and password; every other action with the key issued then.
            string keyID = request.Headers["bp-key-id"] ?? string.Empty;
            User user;
            string secret;
            Tuple<string, User> key;
            if (action == "setup-client-connection")
            {
                secret = _users.TryGetValue(keyID, out user) && request.Headers["bp-password"] == user.Password ? user.Password : null;
            }
            else
            {
                secret = _keys.TryGetValue(keyID, out key) ? key.Item1 : null;
                user = key?.Item2;
            }

            if (secret == null || request.Headers["bp-authorization"] != SignUtil.GetSignatureString(GetCanonicalRequest(request), TextService.GetBytes(secret)))
            {
                if (action == "setup-client-connection")
                    Refuse(context.Response, 401, CloudResult.InvalidCredentials, "The email address or password you entered is incorrect.");
                else
                    Refuse(context.Response, 401, CloudResult.Unauthorized, "The request is not signed with a valid access key.");
                return;
            }

            Payroll payroll;
            _payrolls.TryGetValue(request.Headers["bp-payroll-id"] ?? string.Empty, out payroll);
            switch (action)
            {
                case "setup-client-connection":
                    string keyName = Guid.NewGuid().ToString("N");
                    _keys[keyName] = Tuple.Create(Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N"), user);
                    Reply(context.Response, new ClientConnectOutput { Result = CloudResult.Success, KeyName = keyName, Secret = _keys[keyName].Item1, CustomerID = "1", Username = user.Name, UserDisplayName = user.DisplayName });
                    return;
                case "validate-application-connection":
                    Reply(context.Response, new ValidateApplicationConnectionOutput { Result = CloudResult.Success, UserName = user.Name, DisplayName = user.DisplayName });
                    return;
                case "validate-service":
                    Reply(context.Response, new ClientValidationServiceOutput { Result = CloudResult.Success, ErrorMessages = new List<string>() });
                    return;
                case "get-payroll-list":
                    var listInput = Unpack<ClientGetPayrollListInput>(body);
                    Reply(context.Response, new ClientGetPayrollListOutput { Result = CloudResult.Success, Payrolls = _payrolls.Values.Select(e => e.Details).Where(e => string.IsNullOrEmpty(listInput.JurisdictionCode) || e.ClientApplication == listInput.JurisdictionCode).ToList() });
                    return;
                case "connect-to-payroll":
                    ConnectToPayroll(context, Unpack<ClientConnectToPayrollInput>(body));
                    return;
            }

            // The payroll actions: the payroll is named in the input, or else by the bp-payroll-id header.
            object input = null;
            switch (action)
            {
                case "upload-payroll-data":
                case "request-payroll-db-upload": input = Unpack<ClientUploadPayrollInput>(body); break;
                case "get-payroll-versions": input = Unpack<ClientGetPayrollVersionsInput>(body); break;
                case "download-payroll-data": input = Unpack<ClientDownloadPayrollInput>(body); break;
                case "validate-payroll-connection": input = body.Length == 0 ? null : Unpack<ClientValidatePayrollConnectionInput>(body); break;
                case "disconnect-payroll": input = Unpack<ClientDisconnectPayrollInput>(body); break;
                case "open-payroll-edit-session": input = Unpack<ClientOpenPayrollEditSessionInput>(body); break;
                case "update-payroll-edit-session": input = Unpack<ClientUpdatePayrollEditSessionInput>(body); break;
                case "validate-payroll-edit-session": input = Unpack<ClientValidatePayrollEditSessionInput>(body); break;
                case "close-payroll-edit-session": input = Unpack<ClientClosePayrollEditSessionInput>(body); break;
                case "request-payroll-edit-session-notification": input = Unpack<ClientRequestPayrollEditSessionNotificationInput>(body); break;
            }

            string payrollID = (string)input?.GetType().GetProperty("CloudPayrollID")?.GetValue(input);
            if (payrollID != null)
                _payrolls.TryGetValue(payrollID, out payroll);
            ClientPayrollVersionItem latest = payroll?.Versions.LastOrDefault();
            switch (action)
            {
                case "confirm-payroll-db-upload":
                    ConfirmUpload(context, user, Unpack<ConfirmPayrollDbUploadInput>(body));
                    return;
                case "log-client-message":
                    Unpack<ClientLogInput>(body);
                    Reply(context.Response, new ClientLogOutput { Result = CloudResult.Success, ClientLogID = Guid.NewGuid().ToString() });
                    return;
                case "payroll-request-viewed":
                case "complete-payroll-request":
                    ClientPayrollRequestItem payrollRequest;
                    if (action == "payroll-request-viewed")
                    {
                        var viewed = Unpack<ClientMarkPayrollRequestAsViewedInput>(body);
                        payrollRequest = _payrolls.Values.SelectMany(e => e.Requests).First(e => e.RequestID == viewed.RequestID);
                        payrollRequest.Viewed = true;
                    }
                    else
                    {
                        var completion = Unpack<ClientCompletePayrollRequestInput>(body);
                        payrollRequest = _payrolls.Values.SelectMany(e => e.Requests).First(e => e.RequestID == completion.RequestID);
                        payrollRequest.Status = completion.Status;
                        payrollRequest.CompletionData = completion.CompletionData;
                    }

                    payrollRequest.Sequence = ++_requestSequence;
                    Reply(context.Response, new BaseOutput { Result = CloudResult.Success });
                    return;
            }

            if (payroll == null)
            {
                Refuse(context.Response, 404, CloudResult.CloudResourceNotFound, "The payroll is not in your BrightPay Connect account.");
                return;
            }

            switch (action)
            {
                case "validate-payroll-connection":
                    Reply(context.Response, new ValidatePayrollConnectionOutput { Result = payroll.Linked ? CloudResult.Success : CloudResult.PayrollNotConnected, CloudPayrollID = payroll.Details.CloudID, LastSyncTime = latest?.Timestamp ?? DateTimeService.NullDate });
                    return;
                case "disconnect-payroll":
                    payroll.Linked = false;
                    Reply(context.Response, new ClientDisconnectPayrollOutput { Result = CloudResult.Success });
                    return;
                case "request-payroll-db-upload":
                    var upload = new Upload { PayrollID = payroll.Details.CloudID, EncryptKey = Guid.NewGuid().ToString("N"), Input = (ClientUploadPayrollInput)input };
                    string fileID = Guid.NewGuid().ToString("N");
                    _uploads[fileID] = upload;
                    Reply(context.Response, new RequestPayrollDbUploadOutput { Result = CloudResult.Success, PutUrl = Url + "blob/payrolls/" + fileID, PayrollDataFileID = fileID, EncryptKey = upload.EncryptKey });
                    return;
                case "upload-payroll-data":
                    ClientPayrollVersionItem uploaded = AddVersion(context, payroll, user, (ClientUploadPayrollInput)input, ((ClientUploadPayrollInput)input).File);
                    Reply(context.Response, new ClientUploadPayrollOutput { Result = CloudResult.Success, VersionID = uploaded.VersionID, LastSyncTime = uploaded.Timestamp });
                    return;
                case "get-payroll-versions":
                    var versions = payroll.Versions.AsEnumerable().Reverse().Take(((ClientGetPayrollVersionsInput)input).LastVersionOnly ? 1 : int.MaxValue).ToList();
                    Reply(context.Response, new ClientGetPayrollVersionsOutput { Result = CloudResult.Success, Versions = versions });
                    return;
                case "download-payroll-data":
                    string versionID = ((ClientDownloadPayrollInput)input).PayrollDataFileID;
                    if (!payroll.Versions.Any(e => e.VersionID == versionID))
                    {
                        Refuse(context.Response, 404, CloudResult.CloudResourceNotFound, "The backup is not held for this payroll.");
                        return;
                    }

                    Reply(context.Response, new ClientDownloadPayrollOutput { Result = CloudResult.Success, PayrollData = _files[versionID], BackupFilename = payroll.Details.PayrollName });
                    return;
                case "get-payroll-requests":
                    var requestsInput = Unpack<ClientGetPayrollRequestsInput>(body);
                    var requests = payroll.Requests.Where(e => e.Sequence > requestsInput.CurrentSequence && (requestsInput.IncludeCompleted || e.Status == PayrollRequestStatus.Active)).OrderBy(e => e.Sequence).ToList();
                    Reply(context.Response, new ClientGetPayrollRequestsOutput { Result = CloudResult.Success, Requests = requests, PollPeriodSeconds = 60, UploadPeriodMinutes = 15, CurrentSequence = payroll.Requests.Select(e => e.Sequence).DefaultIfEmpty(requestsInput.CurrentSequence).Max() });
                    return;
                case "open-payroll-edit-session":
                    OpenSession(context, payroll, user, latest, (ClientOpenPayrollEditSessionInput)input);
                    return;
                case "update-payroll-edit-session":
                case "validate-payroll-edit-session":
                case "close-payroll-edit-session":
                    // A session another user took over (or one closed) is reported closed, with the session now open.
                    string sessionID = (string)input.GetType().GetProperty("SessionID").GetValue(input);
                    PayrollEditSessionInfo current = payroll.Session;
                    bool isOpen = current != null && current.SessionID == sessionID;
                    if (!isOpen && sessionID != null && _closedSessions.ContainsKey(sessionID))
                        current = _closedSessions[sessionID];
                    CloudResult result = isOpen ? CloudResult.Success : CloudResult.PayrollEditSessionClosed;
                    if (action == "update-payroll-edit-session")
                    {
                        if (isOpen)
                        {
                            current.LastUpdatedTime = DateTime.UtcNow;
                            current.LastModifiedTime = ((ClientUpdatePayrollEditSessionInput)input).LastModifiedTime;
                        }

                        Reply(context.Response, new ClientUpdatePayrollEditSessionOutput { Result = result, CurrentSessionInfo = current, WaitingUsers = isOpen ? payroll.WaitingUsers.ToList() : new List<PayrollEditSessionWaitingUserInfo>(), LasySyncTime = latest?.Timestamp ?? DateTimeService.NullDate });
                    }
                    else if (action == "validate-payroll-edit-session")
                    {
                        Reply(context.Response, new ClientValidatePayrollEditSessionOutput { Result = result });
                    }
                    else
                    {
                        if (isOpen)
                        {
                            payroll.Session = null;
                            payroll.WaitingUsers.Clear();
                        }

                        Reply(context.Response, new ClientClosePayrollEditSessionOutput { Result = result, CurrentSessionInfo = isOpen ? null : current });
                    }

                    return;
                case "request-payroll-edit-session-notification":
                    if (payroll.Session == null)
                    {
                        Reply(context.Response, new ClientRequestPayrollEditSessionNotificationOutput { Result = CloudResult.PayrollEditSessionClosed, Message = "Nobody is working on this payroll now." });
                        return;
                    }

                    if (!payroll.WaitingUsers.Any(e => e.Username == user.Name))
                        payroll.WaitingUsers.Add(new PayrollEditSessionWaitingUserInfo { Username = user.Name, DisplayName = user.DisplayName, FirstName = user.DisplayName.Split(' ')[0] });
                    payroll.Session.NotificationRequested = true;
                    Reply(context.Response, new ClientRequestPayrollEditSessionNotificationOutput { Result = CloudResult.Success });
                    return;
            }

            Refuse(context.Response, 400, CloudResult.InvalidCommand, "The action \"" + action + "\" is not known.");
        }

        /// <summary>
        /// The payroll of the same PAYE reference (or registration number, or else name) in the account, for the
        /// tax year of the request; a new one when there is none and the input asks for it. An employer not linked
        /// yet needs a free space of the subscription.
        /// </summary>
        private void ConnectToPayroll(HttpListenerContext context, ClientConnectToPayrollInput input)
        {
            int yearEnding = int.Parse(context.Request.Headers["bp-year-ending"] ?? "0");
            Func<ClientGetPayrollDetailsOutput, bool> matches =
                !string.IsNullOrEmpty(input.PayeReference) ? (Func<ClientGetPayrollDetailsOutput, bool>)(e => e.PayeOfficeNumber == input.PayeOfficeNumber && e.PayeReferenceNumber == input.PayeReference)
                : !string.IsNullOrEmpty(input.EmployerRegistrationNumber) ? e => e.EmployerRegistrationNumber == input.EmployerRegistrationNumber
                : (Func<ClientGetPayrollDetailsOutput, bool>)(e => e.PayrollName == input.PayrollName);
            Payroll payroll = _payrolls.Values.FirstOrDefault(e => e.Details.ClientApplication == input.JurisdictionCode && matches(e.Details));
            bool existing = payroll != null;
            if (!existing && !input.CreateIfNotExist)
            {
                Reply(context.Response, new ClientConnectToPayrollOutput { Result = CloudResult.PayrollDoesNotExist, Message = "There is no employer " + input.PayrollName + " in your BrightPay Connect account." });
                return;
            }

            if (payroll?.Linked != true && _payrolls.Values.Count(e => e.Linked) >= _employerSpaces)
            {
                Reply(context.Response, new ClientConnectToPayrollOutput { Result = CloudResult.SubscriptionError, Message = "Your BrightPay Connect subscription has no space for another employer." });
                return;
            }

            if (!existing)
            {
                payroll = new Payroll { Details = new ClientGetPayrollDetailsOutput { CloudID = Guid.NewGuid().ToString(), ClientApplication = input.JurisdictionCode, PayeOfficeNumber = input.PayeOfficeNumber, PayeReferenceNumber = input.PayeReference, EmployerRegistrationNumber = input.EmployerRegistrationNumber } };
                _payrolls[payroll.Details.CloudID] = payroll;
            }

            payroll.Linked = true;
            payroll.Details.PayrollName = input.PayrollName;
            payroll.Details.Year = Math.Max(payroll.Details.Year, yearEnding);
            Reply(context.Response, new ClientConnectToPayrollOutput { Result = CloudResult.Success, CloudPayrollID = payroll.Details.CloudID, ExistingPayroll = existing });
        }

        /// <summary>
        /// One user at a time works on a payroll: another's open session is reported unless the input forces its
        /// own (the other is then closed), and a stated local version that is not the latest is reported too.
        /// </summary>
        private void OpenSession(HttpListenerContext context, Payroll payroll, User user, ClientPayrollVersionItem latest, ClientOpenPayrollEditSessionInput input)
        {
            if (payroll.Session != null && !input.ForceSession)
            {
                Reply(context.Response, new ClientOpenPayrollEditSessionOutput { Result = CloudResult.PayrollEditSessionInProgress, CurrentSessionInfo = payroll.Session, CurrentVersionInfo = latest });
                return;
            }

            if (!string.IsNullOrEmpty(input.ClientSyncID) && !input.SuppressVersionCheck && latest != null && latest.VersionID != input.ClientSyncID)
            {
                Reply(context.Response, new ClientOpenPayrollEditSessionOutput { Result = CloudResult.LocalPayrollVersionOutOfDate, CurrentVersionInfo = latest });
                return;
            }

            var session = new PayrollEditSessionInfo
            {
                SessionID = Guid.NewGuid().ToString(),
                Username = user.Name,
                UserDisplayName = user.DisplayName,
                UserFirstName = user.DisplayName.Split(' ')[0],
                ComputerName = context.Request.Headers["bp-computer-name"],
                RemoteAddress = context.Request.RemoteEndPoint.Address.ToString(),
                StartTime = DateTime.UtcNow,
                LastUpdatedTime = DateTime.UtcNow,
                LastSyncTime = latest?.Timestamp ?? DateTimeService.NullDate
            };
            if (payroll.Session != null)
            {
                _closedSessions[payroll.Session.SessionID] = session;
                payroll.WaitingUsers.Clear();
            }

            payroll.Session = session;
            Reply(context.Response, new ClientOpenPayrollEditSessionOutput { Result = CloudResult.Success, CurrentSessionInfo = session, CurrentVersionInfo = latest });
        }

        /// <summary>
        /// The blob PUT of an upload: the encrypted, gzipped file with its Content-MD5.
        /// </summary>
        private void PutBlob(HttpListenerContext context, byte[] body)
        {
            Upload upload;
            if (!_uploads.TryGetValue(context.Request.Url.Segments.Last(), out upload) || context.Request.Headers["x-ms-blob-type"] != "BlockBlob")
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }

            string md5 = Convert.ToBase64String(MD5.Create().ComputeHash(body));
            if (context.Request.Headers["Content-MD5"] != md5)
            {
                context.Response.StatusCode = 400;
                context.Response.Close();
                return;
            }

            upload.File = CompressionService.DeCompress(new AesEncryptor(upload.EncryptKey).Decrypt(body, 0, body.Length));
            upload.Blob = body;
            context.Response.StatusCode = 201;
            context.Response.Headers["ETag"] = "\"" + Guid.NewGuid().ToString("N") + "\"";
            context.Response.Headers["Last-Modified"] = DateTime.UtcNow.ToString("R");
            context.Response.Headers["Content-MD5"] = md5;
            context.Response.Close();
        }

        private void ConfirmUpload(HttpListenerContext context, User user, ConfirmPayrollDbUploadInput input)
        {
            Upload upload = _uploads[input.PayrollDataFileID];
            _uploads.Remove(input.PayrollDataFileID);
            if (!input.UploadCompleted)
            {
                Reply(context.Response, new ConfirmPayrollDbUploadOutput { Result = CloudResult.Success });
                return;
            }

            if (upload.Blob == null || input.CompressedLength != upload.Blob.Length || input.ContentMD5 != Convert.ToBase64String(MD5.Create().ComputeHash(upload.Blob)))
            {
                Refuse(context.Response, 400, CloudResult.ValidationError, "The file uploaded does not match the upload confirmed.");
                return;
            }

            ClientPayrollVersionItem version = AddVersion(context, _payrolls[upload.PayrollID], user, upload.Input, upload.File);
            Reply(context.Response, new ConfirmPayrollDbUploadOutput { Result = CloudResult.Success, VersionID = version.VersionID, LastSyncTime = version.Timestamp });
        }

        private ClientPayrollVersionItem AddVersion(HttpListenerContext context, Payroll payroll, User user, ClientUploadPayrollInput input, byte[] file)
        {
            var version = new ClientPayrollVersionItem
            {
                PayrollID = payroll.Details.CloudID,
                VersionID = Guid.NewGuid().ToString(),
                Timestamp = DateTime.UtcNow,
                Username = user.Name,
                UserDisplayName = user.DisplayName,
                ComputerName = context.Request.Headers["bp-computer-name"],
                RemoteAddress = context.Request.RemoteEndPoint.Address.ToString(),
                FinalisedTo = input.FinalisedTo
            };
            version.ClientSyncID = version.VersionID;
            payroll.Versions.Add(version);
            _files[version.VersionID] = file;
            if (!string.IsNullOrEmpty(input.PayrollName))
                payroll.Details.PayrollName = input.PayrollName;
            return version;
        }

        /// <summary>
        /// The string the client signs: method, path, an empty line, then each signed header as "name:value".
        /// </summary>
        private static string GetCanonicalRequest(HttpListenerRequest request)
        {
            string canonical = request.HttpMethod + "\n" + request.Url.LocalPath + "\n\n";
            foreach (string name in (request.Headers["bp-signed-headers"] ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                canonical += name + ":" + request.Headers[name] + "\n";
            return canonical;
        }

        private static T Unpack<T>(byte[] body)
        {
            return CompressionService.UnpackObject<T>(body);
        }

        private static void Reply(HttpListenerResponse response, BaseOutput output)
        {
            byte[] bytes = CompressionService.PackObject(output);
            response.StatusCode = 200;
            response.ContentType = "application/octet-stream";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private static void Refuse(HttpListenerResponse response, int statusCode, CloudResult result, string message)
        {
            response.StatusCode = statusCode;
            response.Headers["bp-cloud-result"] = result.ToString();
            response.Headers["bp-error-message"] = message;
            response.Close();
        }
    }
}
