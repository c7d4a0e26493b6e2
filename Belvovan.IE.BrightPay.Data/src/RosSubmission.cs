/*
 * Sends one submission or query from an IRosSubmissionSource to the ROS PAYE employer REST service
 * and turns the HTTP outcome into observable state. The public SendAndReceive checks the
 * certificate settings. The private overload then waits a short cancellable delay, builds the URL,
 * JSON body, Digest and RSA Signature headers, and sends the request. A 200 body goes to the
 * source; other codes become validation or communication errors. While the source stays Pending
 * the method calls itself again after a growing wait, sharing one stopwatch, send time and poll
 * interval across the chain, until the overall timeout passes or Cancel is called. Status,
 * ValidationErrors, CommunicationErrorDescription and IsWaitingForResponse raise changing and
 * changed events so a UI can follow progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Belvovan.IE.BrightPay.Data.Ros;
using Belvovan.IE.Workings;
using Belvovan.Utilities;
using IAnnotations = Belvovan.IE.BrightPay.Data.Annotations;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// The stopwatch, poll interval, send time and cancellation source are instance fields, so two
    /// overlapping sends on one instance would overwrite each other's state.
    /// </summary>
    public class RosSubmission : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Static members

        /// <summary>
        /// Pit and PitPreviousYear share the same test host; they differ only in the year shift
        /// applied by ConvertDateForEnvironment and DeconvertDateForEnvironment.
        /// </summary>
        private static readonly Dictionary<RosEnvironment, string> Environments = new Dictionary<RosEnvironment, string>
        {
            [RosEnvironment.Live] = "https://www.ros.ie/paye-employers/v1/rest",
            [RosEnvironment.Pit] = "https://softwaretestnextversion.ros.ie/paye-employers/v1/rest",
            [RosEnvironment.PitPreviousYear] = "https://softwaretestnextversion.ros.ie/paye-employers/v1/rest",
            [RosEnvironment.Simulator] = "https://rossimulator.simulator.example/paye/employers/v1/rest"
        };

        /// <summary>
        /// Process-wide: changing it affects the BaseUrl and date conversions of every instance.
        /// </summary>
        public static RosEnvironment Environment { get; set; } = RosEnvironment.Live;

        /// <summary>
        /// The REST base from the "Ros.Url" setting, used instead of the environment's when set.
        /// </summary>
        public static string Url { get; set; } = ConfigurationManager.AppSettings["Ros.Url"];

        #endregion Static members

        #region Context members

        private RosSubmissionStatus _status;

        private List<Ros.RosError> _validationErrors;

        private string _communicationErrorDescription;

        private bool _isWaitingForResponse;

        #endregion Context members

        #region Fields

        private const string SoftwareUsed = "BrightPay";

        /// <summary>
        /// The version string of the executing assembly, sent as softwareVersion on every request.
        /// </summary>
        private static readonly string SoftwareVersion = _softwareVersion ?? (_softwareVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString());

        private static string _softwareVersion;
        private readonly SynchronizationContext _syncContext;
        /// <summary>
        /// Created fresh at the start of every send or poll, so Cancel affects only the call in
        /// progress; disposed and cleared when the chain ends.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Set only on the first, non-poll call and reused by every poll, so ProcessResponse always
        /// receives the time of the original send.
        /// </summary>
        private DateTime _dateTimeSent;
        /// <summary>
        /// Started on the first call and kept across polls, so TimeoutTimeSpan measures the whole
        /// chain; cleared at the end so the next send starts a new measurement.
        /// </summary>
        private Stopwatch _stopwatch;
        /// <summary>
        /// Delay before the next poll; reset to MinPollTimeSpan on each new send and grown after
        /// each poll wait.
        /// </summary>
        private TimeSpan _pollTimeSpan;

        #endregion

        #region Events

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        #region Context properties

        /// <summary>
        /// Like the other context properties, raises PropertyChanging before the store and
        /// PropertyChanged after it, and nothing when the value is unchanged.
        /// </summary>
        public RosSubmissionStatus Status
        {
            get => _status;
            set
            {
                if (_status != value)
                {
                    OnPropertyChanging(nameof(Status));
                    _status = value;
                    OnPropertyChanged(nameof(Status));
                }
            }
        }

        /// <summary>
        /// Compared by reference, so assigning the same list again, or changing its items in place,
        /// raises no events.
        /// </summary>
        public List<RosError> ValidationErrors
        {
            get => _validationErrors;
            set
            {
                if (!ReferenceEquals(_validationErrors, value))
                {
                    OnPropertyChanging(nameof(ValidationErrors));
                    _validationErrors = value;
                    OnPropertyChanged(nameof(ValidationErrors));
                }
            }
        }

        /// <summary>
        /// Cleared at the start of every call and given text only together with a
        /// CommunicationError status.
        /// </summary>
        public string CommunicationErrorDescription
        {
            get => _communicationErrorDescription;
            set
            {
                if (_communicationErrorDescription != value)
                {
                    OnPropertyChanging(nameof(CommunicationErrorDescription));
                    _communicationErrorDescription = value;
                    OnPropertyChanged(nameof(CommunicationErrorDescription));
                }
            }
        }

        /// <summary>
        /// True while the source is Pending; also forced true just before each poll wait.
        /// </summary>
        public bool IsWaitingForResponse
        {
            get => _isWaitingForResponse;
            set
            {
                if (_isWaitingForResponse != value)
                {
                    OnPropertyChanging(nameof(IsWaitingForResponse));
                    _isWaitingForResponse = value;
                    OnPropertyChanged(nameof(IsWaitingForResponse));
                }
            }
        }

        #endregion Context properties

        #region Other properties

        /// <summary>
        /// Evaluated on every request, so changing Environment or Url between calls takes effect on
        /// the next send or poll.
        /// </summary>
        private static string BaseUrl => Url ?? Environments[Environment];

        public IRosSubmissionSource Source { get; }

        /// <summary>
        /// Needs a non-empty FilePath and Password before the public SendAndReceive runs; a
        /// non-empty Tain is added to the URL as agentTain.
        /// </summary>
        public CertificateSettings CertificateSettings { get; set; }

        #endregion Other properties

        public RosSubmission([IAnnotations.NotNull] SynchronizationContext syncContext, [IAnnotations.NotNull] IRosSubmissionSource source)
            : this(syncContext, source, null)
        {
        }

        /// <summary>
        /// Cancellable wait before the first request of a send; zero or negative skips it.
        /// </summary>
        public TimeSpan CancellationTimeSpan { get; set; } = TimeSpan.FromSeconds(2);

        /// <summary>
        /// With the defaults of 1, 1 and 10 seconds, the waits between polls run 1, 2, 3 ... 10
        /// seconds and then stay at 10.
        /// </summary>
        public TimeSpan MinPollTimeSpan { get; set; } = TimeSpan.FromSeconds(1);

        public TimeSpan PollIncrementTimeSpan { get; set; } = TimeSpan.FromSeconds(1);

        public TimeSpan MaxPollTimeSpan { get; set; } = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Measured from the first request across all polls, and checked only after a response
        /// leaves the source Pending, not while a request is running.
        /// </summary>
        public TimeSpan TimeoutTimeSpan { get; set; } = TimeSpan.FromMinutes(2);

        #endregion

        #region Constructors

        /// <summary>
        /// Rejects a null context or source; a missing certificate is caught only when sending.
        /// </summary>
        public RosSubmission([IAnnotations.NotNull] SynchronizationContext syncContext, [IAnnotations.NotNull] IRosSubmissionSource source, CertificateSettings certificateSettings)
        {
            if (syncContext == null)
            {
                throw new ArgumentNullException(nameof(syncContext));
            }
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            _syncContext = syncContext;
            Source = source;
            CertificateSettings = certificateSettings;

            // A source that is already Pending shows as waiting before any send.
            IsWaitingForResponse = source.RosStatus == RosStatus.Pending;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Checks the certificate settings up front because the signing step needs both the file
        /// path and the password.
        /// </summary>
        public async Task SendAndReceive()
        {
            if (string.IsNullOrEmpty(CertificateSettings?.FilePath) || string.IsNullOrEmpty(CertificateSettings?.Password))
            {
                throw new NullReferenceException($"Certificate file path and password cannot be null.");
            }

            await SendAndReceive(false);
        }

        /// <summary>
        /// isPoll is false for a new send, which resets the poll interval, applies the cancellation
        /// delay and records the send time; polls skip all three.
        /// </summary>
        private async Task SendAndReceive(bool isPoll)
        {
            Log log = Log.Default;
            if (log.IsEnabled)
            {
                log.WriteTimestamp();
            }

            CommunicationErrorDescription = null;

            Status = RosSubmissionStatus.Sending;

            _cancellationTokenSource = new CancellationTokenSource();

            if (!isPoll)
            {
                _pollTimeSpan = MinPollTimeSpan;

                // Implement a delay to allow any subsequent changes (e.g. other pending adjustments) that may impact the Rti submission to occur, which would result in cancellation.
                if (CancellationTimeSpan > TimeSpan.Zero)
                {
                    // A Cancel during this wait ends the call as Idle before any request is built;
                    // the exception is swallowed and the token is checked instead.
                    try
                    {
                        await Task.Delay(CancellationTimeSpan, _cancellationTokenSource.Token);
                    }
                    catch (TaskCanceledException)
                    {
                    }

                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        Status = RosSubmissionStatus.Idle;
                        _cancellationTokenSource.Dispose();
                        _cancellationTokenSource = null;
                        return;
                    }
                }

                _dateTimeSent = DateTime.UtcNow;
            }

            // Null only on the first call of a chain, because the end of each chain resets it.
            if (_stopwatch == null)
            {
                _stopwatch = new Stopwatch();
                _stopwatch.Start();
            }

            string path = Source.GetPath();
            // A path "/x?a=1" continues with "&softwareUsed=..." and a path "/x" with
            // "?softwareUsed=..."; agentTain is appended only when a TAIN is set, and every value
            // is escaped with Uri.EscapeDataString.
            string url = BaseUrl + path + (path.IndexOf('?') > -1 ? "&" : "?") + $"softwareUsed={Uri.EscapeDataString(SoftwareUsed)}" + $"&softwareVersion={Uri.EscapeDataString(SoftwareVersion)}" + (!string.IsNullOrEmpty(CertificateSettings?.Tain) ? $"&agentTain={Uri.EscapeDataString(CertificateSettings.Tain)}" : String.Empty);

            string content = Source.GetContent();
            // A null or empty body means a GET with no content, Content-Length or Digest; any
            // other body is sent as a UTF-8 JSON POST.
            byte[] contentBytes = !String.IsNullOrEmpty(content) ? Encoding.UTF8.GetBytes(content) : null;
            HttpMethod method = !string.IsNullOrEmpty(content) ? HttpMethod.Post : HttpMethod.Get;

            HttpRequestMessage requestMessage = new HttpRequestMessage(method, url);
            if (!string.IsNullOrEmpty(content))
            {
                requestMessage.Content = new StringContent(content);
                requestMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                if (contentBytes != null)
                {
                    // Content-Length is the UTF-8 byte count, so a body with non-ASCII characters
                    // has more bytes than characters.
                    requestMessage.Content.Headers.ContentLength = contentBytes.Length;
                }
            }

            Uri uri = new Uri(url);

            HttpResponseMessage responseMessage = null;

            try
            {
                requestMessage.Headers.TryAddWithoutValidation("Accept", "application/json");
                // Host is set explicitly because the signature covers it and is built from these
                // request headers before the request is sent.
                requestMessage.Headers.TryAddWithoutValidation("Host", uri.Host);
                // The time is converted to the "GMT Standard Time" zone (Europe/London where
                // Windows names are unknown) but then formatted with "R", which labels any value
                // as GMT. Outside winter this writes local UK time with a GMT suffix.
                TimeZoneInfo ukTimeZone;
                try
                {
                    ukTimeZone = TimeZoneInfo.FindSystemTimeZoneById("GMT Standard Time");
                }
                catch (TimeZoneNotFoundException)
                {
                    ukTimeZone = TimeZoneInfo.FindSystemTimeZoneById("Europe/London");
                }
                requestMessage.Headers.TryAddWithoutValidation("X-Date", TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, ukTimeZone).ToString("R"));

                if (contentBytes != null)
                {
                    // Bare Base64 SHA-512 of the exact body bytes; it must exist before the
                    // signature is built, since the signature includes it.
                    requestMessage.Headers.TryAddWithoutValidation("Digest", Convert.ToBase64String(SHA512.Create().ComputeHash(contentBytes)));
                }

                // Signs last, after Host, X-Date, Content-Type and Digest are present, because
                // GetSignatureHeader reads them from the message; a certificate that fails to load
                // lands in the catch below.
                requestMessage.Headers.TryAddWithoutValidation("Signature", GetSignatureHeader(method, uri, requestMessage.Headers, requestMessage.Content, Certificate.GetX509Certificate(CertificateSettings.FilePath, CertificateSettings.Password)));
            }
            catch (Exception ex)
            {
                if (log.IsEnabled)
                {
                    log.WriteException(ex);
                }

                Status = RosSubmissionStatus.CommunicationError;
                // Reports the message found two levels down in InnerException, else one level
                // down, else the outer message.
                CommunicationErrorDescription = ex.InnerException?.InnerException?.Message ?? ex.InnerException?.Message ?? ex.Message;
                goto exit;
            }

            // Catches a Cancel that arrived while the headers were being built, before any network
            // traffic.
            if (_cancellationTokenSource.IsCancellationRequested)
            {
                Status = RosSubmissionStatus.Idle;
                goto exit;
            }

            if (log.IsEnabled)
            {
                log.WriteLine();
                log.WriteLine("SENDING [" + Source.GetType().Name + "] to " + url + " via " + method.ToString().ToUpper());
                foreach (KeyValuePair<string, IEnumerable<string>> header in requestMessage.Headers)
                {
                    log.WriteLine(header.Key + ": " + string.Join("; ", header.Value));
                }
                if (requestMessage.Content != null)
                {
                    foreach (KeyValuePair<string, IEnumerable<string>> header in requestMessage.Content.Headers)
                    {
                        log.WriteLine(header.Key + ": " + string.Join("; ", header.Value));
                    }
                }
                if (content != null)
                {
                    log.WriteLine(StringUtilities.ToFormattedJson(content));
                }
            }

            HttpClient client = new HttpClient();
            Task<HttpResponseMessage> task = client.SendAsync(requestMessage, _cancellationTokenSource.Token);

            try
            {
                responseMessage = await task;
            }
            catch (TaskCanceledException)
            {
                // A cancellation not requested through Cancel is taken as the HttpClient timeout;
                // a requested one leaves Status at Sending, so the end of the method turns it into
                // Idle.
                if (!_cancellationTokenSource.IsCancellationRequested)
                {
                    Status = RosSubmissionStatus.CommunicationError;
                    CommunicationErrorDescription = "The request timed out before a response was received.";
                }
                goto exit;
            }
            catch (HttpRequestException ex)
            {
                if (log.IsEnabled)
                {
                    log.WriteException(ex);
                }

                Status = RosSubmissionStatus.CommunicationError;
                CommunicationErrorDescription = ex.InnerException?.InnerException?.Message ?? ex.InnerException?.Message ?? ex.Message;
                goto exit;
            }

            if (log.IsEnabled)
            {
                log.WriteLine();
                log.WriteLine("RECEIVING Response");
                log.WriteLine($"HTTP/{responseMessage.Version} {(int)responseMessage.StatusCode} {responseMessage.ReasonPhrase}");
                foreach (KeyValuePair<string, IEnumerable<string>> header in responseMessage.Headers)
                {
                    log.WriteLine(header.Key + ": " + string.Join("; ", header.Value));
                }
            }

            HttpStatusCode responseStatusCode = responseMessage.StatusCode;

            // Only the status code and the request-id and Date headers, when present, are passed
            // to the source; several values for one header are joined with "; ".
            Dictionary<string, object> responseHeaders = new Dictionary<string, object>
                                                          {
                                                              ["HttpStatusCode"] = (int)responseMessage.StatusCode
                                                          };
            string[] responseHeaderNames =
            {
                "request-id",
                "Date"
            };
            foreach (KeyValuePair<string, IEnumerable<string>> header in responseMessage.Headers.Where(e => responseHeaderNames.Contains(e.Key)))
            {
                responseHeaders[header.Key] = string.Join("; ", header.Value);
            }

            string responseContent = await responseMessage.Content.ReadAsStringAsync();
            // Formatting failures here, such as a body that is not JSON, are swallowed so logging
            // cannot change the outcome.
            if (log.IsEnabled && !string.IsNullOrEmpty(responseContent))
            {
                try
                {
                    log.WriteLine(StringUtilities.ToFormattedJson(responseContent));
                }
                catch (Exception)
                {
                }
            }

            if (responseStatusCode == HttpStatusCode.OK)
            {
                bool responseStatus;
                try
                {
                    // The source parses the body and updates its own RosStatus; a true result
                    // while the source is still Pending leaves Status at Sending, which makes the
                    // end of the method poll again. The stored synchronization context is used
                    // only here, by handing it to the source.
                    responseStatus = Source.ProcessResponse(this._syncContext, _dateTimeSent, (int)responseStatusCode, responseHeaders, responseContent);
                }
                catch (JsonReaderException)
                {
                    // A 200 body that is not valid JSON, such as a page returned by a proxy,
                    // becomes a communication error rather than a rejection.
                    Status = RosSubmissionStatus.CommunicationError;
                    CommunicationErrorDescription = "A unexpected response was received. Please ensure your connection is not being blocked by a firewall or proxy server. Please also check that Revenue are not currently reporting any service issues.";
                    goto exit;
                }

                if (responseStatus)
                {
                    if (Source.RosStatus == RosStatus.Completed)
                    {
                        Status = RosSubmissionStatus.Accepted;
                    }
                }
                else
                {
                    // False means the service rejected the content, and the source supplies the
                    // errors it parsed.
                    Status = RosSubmissionStatus.Rejected;
                    ValidationErrors = Source.GetValidationErrors();
                }
            }
            else if ((int)responseStatusCode >= 400)
            {
                try
                {
                    // Any 4xx or 5xx body is expected to carry validation errors; when it has none
                    // or cannot be parsed, the exception falls to the catch below, which reports a
                    // communication error instead.
                    Http4XXResponse http4XxResponse = JsonConvert.DeserializeObject<Http4XXResponse>(responseContent);
                    if (http4XxResponse?.ValidationErrors == null)
                    {
                        throw new Exception();
                    }

                    // The source may treat particular errors as success; the submission is then
                    // marked Completed and Accepted, and earlier errors are cleared.
                    if (Source.IsIgnoreValidationErrors(responseStatusCode, http4XxResponse.ValidationErrors))
                    {
                        Source.RosStatus = RosStatus.Completed;
                        Status = RosSubmissionStatus.Accepted;
                        ValidationErrors = null;
                        goto exit;
                    }

                    Status = RosSubmissionStatus.Rejected;
                    ValidationErrors = http4XxResponse.ValidationErrors;
                }
                catch (Exception)
                {
                    // Fixed wording for 400, 401, 403, 404 and 405; any other code reads as code
                    // and reason phrase, e.g. "500 Internal Server Error.".
                    Status = RosSubmissionStatus.CommunicationError;

                    if (responseStatusCode == HttpStatusCode.BadRequest)
                    {
                        CommunicationErrorDescription = "400 Bad request. Invalid path, parameter or value supplied.";
                        goto exit;
                    }
                    if (responseStatusCode == HttpStatusCode.Unauthorized)
                    {
                        CommunicationErrorDescription = "401 Authentication is required or has failed.";
                        goto exit;
                    }
                    if (responseStatusCode == HttpStatusCode.Forbidden)
                    {
                        CommunicationErrorDescription = "403 Insufficient permissions to process request.";
                        goto exit;
                    }
                    if (responseStatusCode == HttpStatusCode.NotFound)
                    {
                        CommunicationErrorDescription = "404 Resource not found.";
                        goto exit;
                    }
                    if (responseStatusCode == HttpStatusCode.MethodNotAllowed)
                    {
                        CommunicationErrorDescription = "405 Request method is not supported for the requested resource.";
                        goto exit;
                    }

                    CommunicationErrorDescription = $"{(int)responseStatusCode} {responseMessage.ReasonPhrase}.";
                }
            }
            else
            {
                // Non-200 codes below 400 also count as communication errors, e.g. "204 No
                // Content." using the server's reason phrase.
                Status = RosSubmissionStatus.CommunicationError;
                CommunicationErrorDescription = $"{(int)responseStatusCode} {responseMessage.ReasonPhrase}.";
            }

            // Every path after the request is built joins here, so both messages are disposed and
            // the poll decision is made in one place.
            exit:

            responseMessage?.Dispose();

            requestMessage?.Dispose();

            // Polls only when nothing above set a final status and the source is still waiting on
            // the service.
            if (Status == RosSubmissionStatus.Sending && Source.RosStatus == RosStatus.Pending)
            {
                // Ignoring request time, waits of 1 to 10 seconds add up to 55 s and seven more 10
                // s waits pass 120 s, so with the defaults the chain ends at the seventeenth poll.
                if (_stopwatch.Elapsed > TimeoutTimeSpan)
                {
                    Status = RosSubmissionStatus.CommunicationError;
                    CommunicationErrorDescription = "The server did not respond.";
                }
                else
                {
                    if (Source.RosStatus == RosStatus.Pending)
                    {
                        // Set before waiting so a UI shows the waiting state during the delay.
                        IsWaitingForResponse = true;

                        if (log.IsEnabled)
                        {
                            log.WriteLine();
                            log.WriteLine($"POLLING in {_pollTimeSpan.TotalSeconds:N02} seconds...");
                        }

                        try
                        {
                            // A Cancel during this wait skips the next poll; the exception is
                            // swallowed and the token is checked below.
                            await Task.Delay(_pollTimeSpan, _cancellationTokenSource.Token);
                        }
                        catch (TaskCanceledException)
                        {
                        }
                    }
                    if (!_cancellationTokenSource.IsCancellationRequested)
                    {
                        // The interval grows by PollIncrementTimeSpan and is capped at
                        // MaxPollTimeSpan before the next call.
                        _pollTimeSpan = _pollTimeSpan.Add(PollIncrementTimeSpan);
                        if (_pollTimeSpan > MaxPollTimeSpan)
                        {
                            _pollTimeSpan = MaxPollTimeSpan;
                        }

                        // The poll repeats this whole method as a nested call, and that call's own
                        // end does the cleanup, so this call returns at once.
                        await SendAndReceive(true);
                        return;
                    }
                }
            }

            // A cancelled call, or a 200 that finished nothing, ends as Idle rather than staying
            // at Sending.
            if (Status == RosSubmissionStatus.Sending)
            {
                Status = RosSubmissionStatus.Idle;
            }

            // Recomputed at the end so it reflects the source's final state.
            IsWaitingForResponse = Source.RosStatus == RosStatus.Pending;

            _stopwatch?.Stop();
            _stopwatch = null;

            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = null;
            }
        }

        /// <summary>
        /// Cancels whichever delay or request is in progress; with no call running there is no
        /// source and nothing happens. A cancelled call ends as Idle unless an error was already
        /// recorded.
        /// </summary>
        public void Cancel()
        {
            _cancellationTokenSource?.Cancel();
        }

        #region Helper methods

        /// <summary>
        /// Under PitPreviousYear, a date in or after the year Y of Constants.StartOfPayrollCalendar
        /// moves back one year, so a date in Y+1 becomes Y; other environments and earlier dates
        /// pass unchanged.
        /// </summary>
        internal static DateTime ConvertDateForEnvironment(DateTime date)
        {
            if (Environment == RosEnvironment.PitPreviousYear && date.Year >= Constants.StartOfPayrollCalendar.Year)
            {
                return date.AddYears(-1);
            }

            return date;
        }

        /// <summary>
        /// The reverse shift for dates read back: under PitPreviousYear a date before year Y moves
        /// forward one year, so Y-1 returns to Y.
        /// </summary>
        internal static DateTime DeconvertDateForEnvironment(DateTime date)
        {
            if (Environment == RosEnvironment.PitPreviousYear && date.Year < Constants.StartOfPayrollCalendar.Year)
            {
                return date.AddYears(1);
            }

            return date;
        }

        /// <summary>
        /// The signing string joins lines with "\n": "(request-target): " with the lowercase method
        /// and path with query, then host, x-date, content-type and digest, each only when present
        /// and in that order.
        /// </summary>
        internal static string GetSignatureHeader(HttpMethod method, Uri uri, HttpHeaders headers, HttpContent content, X509Certificate2 certificate)
        {
            string data = "(request-target): " + method.ToString().ToLower() + " " + uri.PathAndQuery +
                          (headers.Contains("Host") ? "\nhost: " + String.Join(String.Empty, headers.GetValues("Host")) : String.Empty) +
                          (headers.Contains("X-Date") ? "\nx-date: " + String.Join(String.Empty, headers.GetValues("X-Date")) : String.Empty) +
                          (content != null && content.Headers.Contains("Content-Type") ? "\ncontent-type: " + String.Join(String.Empty, content.Headers.GetValues("Content-Type")) : String.Empty) +
                          (headers.Contains("Digest") ? "\ndigest: " + String.Join(String.Empty, headers.GetValues("Digest")) : String.Empty);

            byte[] signedBytes;
            // The private key comes from the certificate and is disposed after signing; the
            // logging only describes which key type was found.
            using (RSA rsa = certificate.GetRSAPrivateKey())
            {
                Log log = Log.Default;
                if (log.IsEnabled)
                {
                    if (rsa is RSACng rsaCng)
                    {
                        log.WriteLine();
                        log.WriteLine("SIGNING with [" + rsa.GetType().FullName + "] (Provider = \"" + (rsaCng.Key?.Provider?.Provider ?? "(Unknown)") + "\", Algorithm = \"" + (rsaCng.Key?.Algorithm?.Algorithm ?? "(Unknown)") + "\", Size = \"" + (rsaCng.Key?.KeySize.ToString() ?? "(Unknown)") + "\", Usage = \"" + (rsaCng.Key?.KeyUsage.ToString() ?? "(Unknown)") + "\")");
                    }
                    else if (rsa is RSACryptoServiceProvider rsaCryptoServiceProvider)
                    {
                        log.WriteLine();
                        log.WriteLine("SIGNING with [" + rsa.GetType().FullName + "] (Provider = \"" + (rsaCryptoServiceProvider.CspKeyContainerInfo?.ProviderName ?? "(Unknown)") + "\", Algorithm = \"" + rsaCryptoServiceProvider.SignatureAlgorithm + "\", Size = \"" + rsaCryptoServiceProvider.KeySize.ToString() + "\")");
                    }
                    else
                    {
                        log.WriteLine();
                        log.WriteLine("SIGNING with [" + rsa.GetType().FullName + "]");
                    }
                }

                // RSA with SHA-512 and PKCS#1 v1.5 padding over the UTF-8 bytes of the signing
                // string.
                signedBytes = rsa.SignData(Encoding.UTF8.GetBytes(data), HashAlgorithmName.SHA512, RSASignaturePadding.Pkcs1);
            }

            // keyId carries the whole certificate as Base64 of its raw bytes, and the headers list
            // names the signed fields in the same order as the signing string.
            return "keyId=\"" + Convert.ToBase64String(certificate.RawData) + "\"," +
                   "algorithm=\"rsa-sha512\"," +
                   "headers=\"(request-target) host x-date" + (content != null && content.Headers.Contains("Content-Type") ? " content-type" : String.Empty) + (headers.Contains("Digest") ? " digest" : String.Empty) + "\"," +
                   "signature=\"" + Convert.ToBase64String(signedBytes) + "\"";
        }

        /// <summary>
        /// Both notifiers raise the event synchronously on the calling thread; nothing here posts
        /// to the synchronization context.
        /// </summary>
        private void OnPropertyChanging(string propertyName)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Helper methods
    }
    #endregion

    /// <summary>
    /// Reads JSON so that null, empty and whitespace-only strings become null, and any token whose
    /// value is not a string also yields null. CanWrite is false, so Json.NET writes with its
    /// default handling and does not call WriteJson.
    /// </summary>
    public class JsonEmptyOrWhiteSpaceToNullStringConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            string value = reader.Value as string;
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            return value;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
