using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Belvovan.IE.BrightPay.Data.Naersa;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Drives one contribution submission with NAERSA, the way RosSubmission drives one with
    /// Revenue: the upload (unless it was acknowledged before), then status checks until the file is
    /// processed, then the error details that give the outcome. Every request is signed with the
    /// certificate, as Revenue's are. A download (AEPNs) has no upload and no error details: its
    /// request is sent as the status request, again while it has batches left.
    /// </summary>
    public class NaersaSubmission : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Static members

        /// <summary>
        /// The payroll API of NAERSA, from the "Naersa.Url" setting (the service's test facility when
        /// there is none).
        /// </summary>
        public static string BaseUrl { get; set; } = ConfigurationManager.AppSettings["Naersa.Url"] ?? "https://b2b.myfuturefund-nonprod.ie/payrollapi/v1";

        private const string SoftwareUsed = "BrightPay";

        private static readonly string SoftwareVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);

        #endregion

        private readonly SynchronizationContext _syncContext;
        private readonly Func<INaersaSubmissionSource> _createUploadRequest;
        private readonly Func<INaersaSubmissionSource> _createStatusRequest;
        private readonly Func<INaersaSubmissionSource> _createErrorsRequest;
        private readonly string _traceId = Guid.NewGuid().ToString();
        private CancellationTokenSource _cancellationTokenSource;
        private NaersaSubmissionStatus _status;
        private string _communicationErrorDescription;
        private bool _isWaitingForResponse;

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public NaersaSubmission(SynchronizationContext syncContext, Func<INaersaSubmissionSource> createUploadRequest, Func<INaersaSubmissionSource> createStatusRequest, Func<INaersaSubmissionSource> createErrorsRequest)
        {
            _syncContext = syncContext ?? throw new ArgumentNullException(nameof(syncContext));
            _createUploadRequest = createUploadRequest;
            _createStatusRequest = createStatusRequest;
            _createErrorsRequest = createErrorsRequest;
        }

        #region Properties

        public NaersaSubmissionStatus Status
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
        /// True once the upload is acknowledged: sending again then only checks for the response.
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

        /// <summary>
        /// The reply of the last request sent, with its errors.
        /// </summary>
        public NaersaResponse NaersaResponse { get; private set; }

        public CertificateSettings CertificateSettings { get; set; }

        /// <summary>
        /// Only the wait before the upload (Submitted) can be cancelled.
        /// </summary>
        public bool CanCancel => Status == NaersaSubmissionStatus.Sending && _cancellationTokenSource != null && !IsWaitingForResponse;

        public TimeSpan CancellationTimeSpan { get; set; } = TimeSpan.FromSeconds(2);

        public TimeSpan MinPollTimeSpan { get; set; } = TimeSpan.FromSeconds(1);

        public TimeSpan PollIncrementTimeSpan { get; set; } = TimeSpan.FromSeconds(1);

        public TimeSpan MaxPollTimeSpan { get; set; } = TimeSpan.FromSeconds(10);

        public TimeSpan TimeoutTimeSpan { get; set; } = TimeSpan.FromMinutes(2);

        #endregion

        #region Methods

        public async Task SendAndReceive()
        {
            if (string.IsNullOrEmpty(CertificateSettings?.FilePath) || string.IsNullOrEmpty(CertificateSettings?.Password))
            {
                throw new NullReferenceException($"Certificate file path and password cannot be null.");
            }

            CommunicationErrorDescription = null;
            Status = NaersaSubmissionStatus.Sending;
            _cancellationTokenSource = new CancellationTokenSource();
            try
            {
                if (!IsWaitingForResponse)
                {
                    // A short wait lets the user cancel before anything is sent.
                    if (CancellationTimeSpan > TimeSpan.Zero)
                    {
                        try
                        {
                            await Task.Delay(CancellationTimeSpan, _cancellationTokenSource.Token);
                        }
                        catch (TaskCanceledException)
                        {
                            Status = NaersaSubmissionStatus.Idle;
                            return;
                        }
                    }

                    if (_createUploadRequest != null)
                    {
                        if (!await Send(_createUploadRequest()))
                            return;
                        IsWaitingForResponse = true;
                    }
                }

                var stopwatch = Stopwatch.StartNew();
                var pollTimeSpan = MinPollTimeSpan;
                while (true)
                {
                    var statusRequest = _createStatusRequest();
                    if (!await Send(statusRequest))
                        return;
                    if (statusRequest.StatusAfterSuccess != NaersaSubmissionStatus.Polling)
                        break;
                    if (stopwatch.Elapsed > TimeoutTimeSpan)
                    {
                        Status = NaersaSubmissionStatus.CommunicationError;
                        CommunicationErrorDescription = "The server did not respond.";
                        return;
                    }

                    await Task.Delay(pollTimeSpan);
                    pollTimeSpan = pollTimeSpan + PollIncrementTimeSpan > MaxPollTimeSpan ? MaxPollTimeSpan : pollTimeSpan + PollIncrementTimeSpan;
                }

                if (_createErrorsRequest == null || await Send(_createErrorsRequest()))
                    IsWaitingForResponse = false;
            }
            finally
            {
                _cancellationTokenSource.Dispose();
                _cancellationTokenSource = null;
            }
        }

        public void Cancel()
        {
            _cancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Sends the source's request and hands a 200 reply to it. The status becomes the source's
        /// status after success, Rejected when the source refuses the reply or the service answers
        /// with errors, and CommunicationError when no usable reply comes.
        /// </summary>
        private async Task<bool> Send(INaersaSubmissionSource source)
        {
            Status = source.StatusAfterSuccess == NaersaSubmissionStatus.Polling && IsWaitingForResponse ? NaersaSubmissionStatus.Polling : NaersaSubmissionStatus.Sending;

            string path = source.GetPath();
            string url = BaseUrl.TrimEnd('/') + path + (path.IndexOf('?') > -1 ? "&" : "?") + $"softwareUsed={Uri.EscapeDataString(SoftwareUsed)}&softwareVersion={Uri.EscapeDataString(SoftwareVersion)}" +
                         (!string.IsNullOrEmpty(CertificateSettings.Tain) ? $"&agentTAIN={Uri.EscapeDataString(CertificateSettings.Tain)}" : string.Empty);
            string content = source.GetContent(CertificateSettings);
            HttpMethod method = !string.IsNullOrEmpty(content) ? HttpMethod.Post : HttpMethod.Get;
            DateTime dateTimeSent = DateTime.UtcNow;
            Uri uri = new Uri(url);

            using (HttpRequestMessage requestMessage = new HttpRequestMessage(method, uri))
            {
                try
                {
                    requestMessage.Headers.TryAddWithoutValidation("Accept", "application/json");
                    requestMessage.Headers.TryAddWithoutValidation("Host", uri.Host);
                    requestMessage.Headers.TryAddWithoutValidation("X-Date", $"{dateTimeSent:yyyy-MM-ddTHH:mm:ss.fffZ}");
                    requestMessage.Headers.TryAddWithoutValidation("X-trace-id", _traceId);
                    if (content != null)
                    {
                        byte[] contentBytes = Encoding.UTF8.GetBytes(content);
                        requestMessage.Content = new StringContent(content);
                        requestMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                        requestMessage.Headers.TryAddWithoutValidation("Digest", Convert.ToBase64String(SHA512.Create().ComputeHash(contentBytes)));
                    }

                    requestMessage.Headers.TryAddWithoutValidation("Signature", RosSubmission.GetSignatureHeader(method, uri, requestMessage.Headers, requestMessage.Content, Certificate.GetX509Certificate(CertificateSettings.FilePath, CertificateSettings.Password)));

                    using (HttpClient client = new HttpClient())
                    using (HttpResponseMessage responseMessage = await client.SendAsync(requestMessage))
                    {
                        string json = await responseMessage.Content.ReadAsStringAsync();
                        Dictionary<string, object> headers = new Dictionary<string, object> { ["HttpStatusCode"] = (int)responseMessage.StatusCode };
                        foreach (KeyValuePair<string, IEnumerable<string>> header in responseMessage.Headers.Where(e => e.Key == "X-trace-id" || e.Key == "Date"))
                        {
                            headers[header.Key] = string.Join("; ", header.Value);
                        }

                        if (responseMessage.StatusCode == HttpStatusCode.OK)
                        {
                            bool isProcessed = source.ProcessResponse(_syncContext, dateTimeSent, (int)responseMessage.StatusCode, headers, json);
                            NaersaResponse = source.NaersaResponse;
                            Status = isProcessed ? source.StatusAfterSuccess : NaersaSubmissionStatus.Rejected;
                            return isProcessed;
                        }

                        NaersaResponse errorResponse = null;
                        try
                        {
                            errorResponse = JsonConvert.DeserializeObject<NaersaResponse>(json);
                        }
                        catch (JsonException)
                        {
                        }

                        if (errorResponse?.Errors?.Count > 0)
                        {
                            NaersaResponse = errorResponse;
                            Status = NaersaSubmissionStatus.Rejected;
                        }
                        else
                        {
                            Status = NaersaSubmissionStatus.CommunicationError;
                            CommunicationErrorDescription = $"{(int)responseMessage.StatusCode} {responseMessage.ReasonPhrase}.";
                        }

                        return false;
                    }
                }
                catch (Exception ex) when (ex is HttpRequestException || ex is JsonException || ex is CryptographicException)
                {
                    Status = NaersaSubmissionStatus.CommunicationError;
                    CommunicationErrorDescription = ex.InnerException?.InnerException?.Message ?? ex.InnerException?.Message ?? ex.Message;
                    return false;
                }
            }
        }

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
