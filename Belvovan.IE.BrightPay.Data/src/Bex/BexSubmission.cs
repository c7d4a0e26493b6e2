/*
 * Sends one request built by an IBexSubmissionSource to a BEX environment and turns the HTTP
 * outcome into a Status that bound listeners can watch. SendAndReceive first waits
 * CancellationTimeSpan, during which Cancel can abandon the submission before anything is sent. It
 * then builds a GET, or a JSON POST when the source has a body, adds an Authorization header,
 * sends it, and hands a 200 response to the source's ProcessResponse. Each handled outcome after
 * the delay ends at the Exit label, which disposes the messages and token source and stores the
 * log text in CommunicationLog. The token source is the state shared with Cancel, which only has
 * an effect while a send is running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Belvovan.IE.BrightPay.Data.Annotations;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data.Bex
{


    /// <summary>
    /// Status and CommunicationErrorDescription raise changing and changed events, so each
    /// transition (Sending, then Accepted, Rejected, CommunicationError or Idle) is visible to
    /// listeners.
    /// </summary>
    public class BexSubmission : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Fields
        private BexSubmissionStatus _status;
        private string _communicationErrorDescription;
        /// <summary>
        /// Captured at construction and only passed on to Source.ProcessResponse; this class never
        /// posts to it itself.
        /// </summary>
        private readonly SynchronizationContext _syncContext;
        /// <summary>
        /// Created fresh at the start of each SendAndReceive and disposed and nulled when it
        /// finishes, so Cancel on a null source does nothing.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// UTC time taken just before the request is built, passed to ProcessResponse with the
        /// response.
        /// </summary>
        private DateTime _dateTimeSent;
        private Stopwatch _stopwatch;
        #endregion

        #region Events
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region Properties

        public BexSubmissionStatus Status
        {
            get { return _status; }
            // Events fire only when the value really changes, so assigning the current status
            // again raises nothing.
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
        public string CommunicationErrorDescription
        {
            get { return _communicationErrorDescription; }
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
        public IBexSubmissionSource Source { get; }
        /// <summary>
        /// Set from the cached log output whenever SendAndReceive reaches Exit; the early return
        /// after a cancelled delay leaves the previous value.
        /// </summary>
        public string CommunicationLog { get; private set; }

        /// <summary>
        /// Grace period before sending; zero or a negative value skips the delay and the first
        /// cancellation check.
        /// </summary>
        public TimeSpan CancellationTimeSpan { get; set; } = TimeSpan.FromSeconds(2);
        public TimeSpan TimeoutTimeSpan { get; set; } = TimeSpan.FromMinutes(2);
        #endregion

        #region Constructor
        /// <summary>
        /// Both arguments are required; a null throws ArgumentNullException.
        /// </summary>
        public BexSubmission([NotNull] SynchronizationContext syncContext, [NotNull] IBexSubmissionSource source)
        {
            _syncContext = syncContext ?? throw new ArgumentNullException(nameof(syncContext));
            Source = source ?? throw new ArgumentNullException(nameof(source));
        }
        #endregion

        #region Methods
        public async Task SendAndReceive(BexEnvironment environment, IWithAttributes authStore)
        {
            // Timestamped log wrapper whose cached text is flushed into CommunicationLog at Exit.
            var log = Log.Default.Extend(LogMethod.LogTimestamp);

            if (log.IsEnabled)
            {
                log.WriteTimestamp();
            }
            // Clears the previous attempt's message so a stale error does not sit beside the new
            // Sending status.
            CommunicationErrorDescription = null;
            Status = BexSubmissionStatus.Sending;
            // A Cancel that arrives before this line targets an earlier source or nothing, so it
            // does not stop this call.
            _cancellationTokenSource = new CancellationTokenSource();



            if (CancellationTimeSpan > TimeSpan.Zero)
            {
                try
                {
                    // Cancel during the wait makes Task.Delay throw TaskCanceledException,
                    // swallowed here and checked below; with the default 2 seconds, a Cancel after
                    // 1 second returns Idle without contacting the server.
                    await Task.Delay(CancellationTimeSpan, 
                    _cancellationTokenSource.Token);
                }
                catch (TaskCanceledException)
                {
                }

                if (_cancellationTokenSource.IsCancellationRequested)
                {
                    Status = BexSubmissionStatus.Idle;
                    // This return bypasses Exit, so the token source is disposed here instead.
                    _cancellationTokenSource.Dispose();
                    _cancellationTokenSource = null;
                    return;
                }
            }



            const string contentType = "application/json";

            _dateTimeSent = DateTime.UtcNow;

            if (_stopwatch == null)
            {
                _stopwatch = new Stopwatch();
                _stopwatch.Start();
            }

            var path = Source.GetRequestPath();
            // Plain string concatenation, so no separator is inserted between the base URL and the
            // path.
            var uri = environment.GetBaseApiUrl() + path;
            var postParameter = Source.GetRequestContent();
            // The byte array is used only for ContentLength; a null or empty body means a GET with
            // no content, while "{}" gives a POST with length 2.
            var content = !string.IsNullOrEmpty(postParameter) ? Encoding.UTF8.GetBytes(postParameter) : null;
            var httpMethod = !string.IsNullOrEmpty(postParameter) ? HttpMethod.Post : HttpMethod.Get;
            var requestMessage = new HttpRequestMessage(httpMethod, uri);

            if (!string.IsNullOrEmpty(postParameter))
            {
                // StringContent defaults to text/plain with UTF-8; the next line replaces that
                // with application/json, which carries no charset parameter.
                requestMessage.Content = new StringContent(postParameter);
                requestMessage.Content.Headers.ContentType = new MediaTypeHeaderValue(contentType);
                if (content != null)
                {
                    requestMessage.Content.Headers.ContentLength = content.Length;
                }
            }

            // Parsed only to take the host; a malformed URI throws here, outside every try block,
            // so it reaches the caller without the Exit cleanup.
            var url = new Uri(uri);
            HttpResponseMessage responseMessage = null;


            try
            {
                requestMessage.Headers.TryAddWithoutValidation("Accept", contentType);
                requestMessage.Headers.TryAddWithoutValidation("Host", url.Host);
                // Any exception while adding these headers, including from building the
                // authorization value, becomes a CommunicationError.
                requestMessage.Headers.TryAddWithoutValidation("Authorization", new BrightIdOAuth2Client(authStore, environment != default(BexEnvironment)).GetAuthorizationHeader());
            }
            catch (Exception e)
            {
                if (log.IsEnabled)
                {
                    log.WriteException(e);
                }
                Status = BexSubmissionStatus.CommunicationError;
                // Uses the deepest message available, up to two inner levels: an exception
                // wrapping one that wraps a socket error reports the socket error's message.
                CommunicationErrorDescription = e.InnerException?.InnerException?.Message ?? e.InnerException?.Message ?? e.Message;
                goto Exit;
            }



            // Second check: a Cancel that arrives after the delay but before the send yields Idle
            // without a request being made.
            if (_cancellationTokenSource.IsCancellationRequested)
            {
                Status = BexSubmissionStatus.Idle;
                goto Exit;
            }

            if (log.IsEnabled)
            {
                log.WriteLine();
                log.WriteLine($"SENDING [{Source.GetType().Name}] to {uri} via {httpMethod.ToString().ToUpper()}");
                foreach (var headerPair in requestMessage.Headers)
                {
                    // The Authorization value is masked as *** so credentials do not enter the
                    // log.
                    log.WriteLine($"{headerPair.Key}: {(headerPair.Key == "Authorization" ? "***" : string.Join("; ", headerPair.Value))}");
                }
                if (requestMessage.Content != null)
                {
                    foreach (var headerPair in requestMessage.Content.Headers)
                    {
                        log.WriteLine($"{headerPair.Key}: {string.Join("; ", headerPair.Value)}");
                    }
                }
                if (postParameter != null)
                {
                    log.WriteLine(postParameter.ToFormattedJson());
                }
            }


            var client = new HttpClient();

            // A user cancel and HttpClient's own timeout both surface as TaskCanceledException;
            // the catch below tells them apart by IsCancellationRequested.
            var sendRequestTask = client.SendAsync(requestMessage, _cancellationTokenSource.Token);



            try
            {
                responseMessage = await sendRequestTask;
            }
            catch (TaskCanceledException e)
            {
                // After a user cancel Status is still Sending here, so the cleanup at Exit turns a
                // cancelled send into Idle.
                if (!_cancellationTokenSource.IsCancellationRequested)
                {
                    if (log.IsEnabled)
                    {
                        log.WriteException(e);
                    }
                    Status = BexSubmissionStatus.CommunicationError;
                    CommunicationErrorDescription = "The request timed out before a response was received.";
                }
                goto Exit;
            }
            catch (HttpRequestException e)
            {
                if (log.IsEnabled)
                {
                    log.WriteException(e);
                }
                Status = BexSubmissionStatus.CommunicationError;
                CommunicationErrorDescription = e.InnerException?.InnerException?.Message ?? e.InnerException?.Message ?? e.Message;
                goto Exit;
            }

            if (log.IsEnabled)
            {
                log.WriteLine();
                log.WriteLine($"RECEIVING Response");
                log.WriteLine($"HTTP/{responseMessage.Version} {(int)responseMessage.StatusCode} {responseMessage.ReasonPhrase}");
                foreach (var headerPair in responseMessage.Headers)
                {
                    log.WriteLine($"{headerPair.Key}: {string.Join("; ", headerPair.Value)}");
                }
            }


            var responseStatusCode = responseMessage.StatusCode;
            // Passed to ProcessResponse: always holds the integer status under "HttpStatusCode",
            // plus "request-id" and "Date" when present. The name match uses the default
            // case-sensitive string comparison.
            var responseHeaders = new Dictionary<string, object> {["HttpStatusCode"] = (int) responseMessage.StatusCode};
            var responseHeaderNames = new[] {"request-id", "Date"};
            foreach (var headerPair in responseMessage.Headers.Where(e => responseHeaderNames.Contains(e.Key)))
            {
                responseHeaders[headerPair.Key] = string.Join("; ", headerPair.Value);
            }


            // The body is read for every status code so that error responses also appear in the
            // log.
            var content2 = await responseMessage.Content.ReadAsStringAsync();


            if (log.IsEnabled && !string.IsNullOrEmpty(content2))
            {
                // A body that is not valid JSON is logged as raw text instead.
                try
                {
                    log.WriteLine(content2.ToFormattedJson());
                }
                catch
                {
                    log.WriteLine(content2);
                }
            }

            // Only exactly 200 reaches ProcessResponse; 201 or 204 fall to the final else and are
            // reported as CommunicationError.
            if (responseStatusCode == HttpStatusCode.OK)
            {
                bool processQuerySuccess;
                try
                {
                    // The returned flag picks Accepted or Rejected. Only JsonReaderException is
                    // caught here; any other exception from the source propagates without the Exit
                    // cleanup.
                    processQuerySuccess = Source.ProcessResponse(_syncContext, _dateTimeSent, (int)responseStatusCode, responseHeaders, content2);
                }
                catch (Newtonsoft.Json.JsonReaderException)
                {
                    Status = BexSubmissionStatus.CommunicationError;
                    CommunicationErrorDescription = "A unexpected response was received. Please ensure your connection is not being blocked by a firewall or proxy server. If this issue persists, please contact BrightPay support..";
                    goto Exit;
                }


                if (processQuerySuccess)
                {
                    Status = BexSubmissionStatus.Accepted;
                }
                else
                {
                    Status = BexSubmissionStatus.Rejected;
                }

            }
            else if ((int)responseStatusCode >= 400)
            {
                Status = BexSubmissionStatus.CommunicationError;

                if (responseStatusCode == HttpStatusCode.BadRequest)
                {
                    CommunicationErrorDescription = "400 Bad request. Invalid path, parameter or value supplied.";
                }
                else if (responseStatusCode == HttpStatusCode.Unauthorized)
                {
                    CommunicationErrorDescription = "401 Authentication is required or has failed.";
                }
                else if (responseStatusCode == HttpStatusCode.Forbidden)
                {
                    CommunicationErrorDescription = "403 Insufficient permissions to process request.";
                }
                else if (responseStatusCode == HttpStatusCode.NotFound)
                {
                    CommunicationErrorDescription = "404 Resource not found.";
                }
                else if (responseStatusCode == HttpStatusCode.MethodNotAllowed)
                {
                    CommunicationErrorDescription = "405 Request method is not supported for the requested resource.";
                }
                else
                {
                    // Any other 4xx or 5xx code uses the server's reason phrase; for example 500
                    // gives "500 Internal Server Error.".
                    CommunicationErrorDescription = $"{(int)responseStatusCode} {responseMessage.ReasonPhrase}.";
                }

            }
            else
            {
                // Reached for 1xx, 3xx and for 2xx codes other than 200.
                Status = BexSubmissionStatus.CommunicationError;
                CommunicationErrorDescription = $"{(int)responseStatusCode} {responseMessage.ReasonPhrase}.";
            }


        // Shared cleanup for each outcome after the cancellation delay.
        Exit:
            responseMessage?.Dispose();
            requestMessage?.Dispose();


            // Status is still Sending only when no branch recorded a result.
            if (Status == BexSubmissionStatus.Sending)
            {
                Status = BexSubmissionStatus.Idle;
            }

            _stopwatch?.Stop();
            // Cleared so that the next call creates and starts a new stopwatch.
            _stopwatch = null;
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = null;
            }
            CommunicationLog = log.FlushCache();



        }

        /// <summary>
        /// Depending on timing, this ends the pre-send delay, trips the pre-send check or cancels
        /// SendAsync; after the response has arrived, reading and processing continue regardless.
        /// </summary>
        public void Cancel()
        {
            _cancellationTokenSource?.Cancel();
        }
        #endregion

        #region Event Invocation Methods
        /// <summary>
        /// Raised before the field is assigned, so handlers can still read the old value.
        /// </summary>
        private void OnPropertyChanging(string propertyName)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
