/*
 * Manages a client session with a vendor service and tracks its state for a host application.
 * Setting the vendor configuration loads any token the host has saved.
 * AcquireVendorServiceTokenAsync then fetches a vendor token if none is held, and checks the
 * vendor's auth-redirect URL; if sign-in is still needed, it hands the sign-in URL to a host
 * callback. Every vendor call goes through processRequestAsync, which sets the busy, status and
 * fault properties that raise change events, and records the active request so AbortRequestAsync
 * can reach it. Bearer tokens come either from an OpenID client-credentials grant or from an
 * HMAC-signed POST, and are cached until shortly before they expire. Trace and error logs are kept
 * in memory, with sensitive header values redacted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using IdentityModel.Client;

namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
    /// <summary>
    /// Raises PropertyChanging and PropertyChanged from its state setters so a bound UI can follow
    /// authentication, busy and fault changes.
    /// </summary>
    public class VendorServiceClient : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for the TokenResponse property; it is assigned only through that property
        /// so TokenResponseExpiry stays in step with it.
        /// </summary>
        private AccessTokenData tokenResponse;

        #region "Properties"
        /// <summary>
        /// Inputs for the client-credentials grant; GetApiAccessToken fills it from the client
        /// configuration, with defaults for a null id or scope.
        /// </summary>
        private class TokenResponseRequest
        {
            public string ClientId { get; set; }
            public string ClientSecret { get; set; }
            public string Scope { get; set; }
        }
        /// <summary>
        /// Serialized as the JSON body for the on-prem token endpoint; its three values, joined by
        /// commas, are also what gets HMAC-signed.
        /// </summary>
        private class AccessTokenRequest
        {
            public string Application { get; set; }
            public string Version { get; set; }
            public string Timestamp { get; set; }
        }
        /// <summary>
        /// Cached bearer token; ExpiresIn is in seconds and is turned into an absolute UTC expiry
        /// when assigned through TokenResponse.
        /// </summary>
        private class AccessTokenData
        {
            public string AccessToken { get; set; }
            public int ExpiresIn { get; set; }
        }

        /// <summary>
        /// Stays null until SetVendorConfiguration runs; the acquire, revoke and
        /// redirect-evaluation paths dereference it, so that call must come first.
        /// </summary>
        protected VendorServiceConfiguration _vendorConfig;
        /// <summary>
        /// Supplied once by the constructor; holds the identity provider, client id, secret, scope,
        /// base URL and authentication type used for bearer tokens.
        /// </summary>
        protected VendorServiceClientConfiguration _clientConfig;
        protected string BaseUrl { get; set; } = "https://localhost:5001";
        /// <summary>
        /// Vendor session token, where null means none is held; it is set by loadToken, by
        /// AcquireVendorServiceTokenAsync or PopulateVendorServiceToken, and cleared by
        /// RevokeVendorServiceTokenAsync and Reset.
        /// </summary>
        public VendorServiceToken VendorServiceToken { get; set; }
        public string VendorName { get; set; }
        public string VendorID { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationJurisdictionCode { get; set; }
        public string ApplicationVersion { get; set; }
        public int YearEnding { get; set; }
        public string OperatingSystemName { get; set; }
        public string OperatingSystemVersion { get; set; }
        public string EmployerIdentifier { get; set; }
        public int OperationDelay { get; set; }
        public EventHandler<VendorServiceTokenResponseEventArgs> VendorServiceTokenResponse;
        private bool _isAuthenticated = false;
        private bool _isBusy = false;
        private bool _isAborting = false;
        private bool _hasFault = false;
        public bool TraceToConsole { get; set; } = false;
        /// <summary>
        /// Each entry already ends in a newline, so Trace can join them with an empty separator.
        /// </summary>
        private readonly List<string> _trace = new List<string>();
        /// <summary>
        /// Filled by TraceResponseErrors and TraceException; these entries are not forwarded to
        /// LogCallback.
        /// </summary>
        private readonly List<string> _traceErrors = new List<string>();
        /// <summary>
        /// The request currently inside processRequestAsync, so AbortRequestAsync can reach it
        /// while the send is awaited; it is null between requests.
        /// </summary>
        private VendorServiceRequest activeRequest = null;
        /// <summary>
        /// The host owns persistence: the store callback receives VendorID and the token's
        /// ClientValue, and each of these callbacks is skipped when null.
        /// </summary>
        public Action<string, string> StoreTokenCallback = null;
        public Func<string, string> LoadTokenCallback = null;
        public Action<string> DeleteTokenCallback = null;
        /// <summary>
        /// Receives every TraceLine output, delimiters and header traces included.
        /// </summary>
        public Action<string> LogCallback = null;
        #endregion

        /// <summary>
        /// Only the client configuration is taken here; vendor operations need
        /// SetVendorConfiguration afterwards.
        /// </summary>
        public VendorServiceClient(VendorServiceClientConfiguration clientConfig)
        {
            _clientConfig = clientConfig;
        }

        #region "Service Methods"
        /// <summary>
        /// VendorID is copied before loadToken runs because the load callback is keyed on it.
        /// </summary>
        public virtual void SetVendorConfiguration(VendorServiceConfiguration config)
        {
            _vendorConfig = config;
            VendorName = _vendorConfig.VendorName;
            VendorID = _vendorConfig.VendorID;
            loadToken();
        }

        /// <summary>
        /// Invoked synchronously with the sign-in URL; the redirect check is repeated as soon as it
        /// returns, so sign-in must be finished by then for that check to report completion.
        /// </summary>
        public Action<string> ExternalAuthenticationCallback { get; set; }

        /// <summary>
        /// The result starts as requiring external auth and is cleared only when a redirect check
        /// reports completion. Stage one fetches a token only if none is held, either loaded or
        /// populated. Stage two runs whenever a token exists and queries the auth-redirect URL.
        /// </summary>
        public async Task<VendorServiceTokenResponse> AcquireVendorServiceTokenAsync()
        {
            VendorServiceTokenResponse output = new VendorServiceTokenResponse { ExternalAuthRequired = true };

            if (VendorServiceToken == null)
            {
                var tokenRequest = new VendorServiceRequest(this, _vendorConfig.TokenUrl, "GET");
                // processRequestAsync throws VendorServiceException when the request yields no
                // response, so such a failure propagates to the caller from here.
                var tokenRepsonse = await processRequestAsync(tokenRequest, $"Establishing a connection to {VendorName}");

                // Any status other than Accepted leaves the token null, so stage two is skipped
                // and the caller gets ExternalAuthRequired with no URL.
                if (tokenRepsonse?.Status == VendorRequestStatus.Accepted)
                {
                    var tokenData = tokenRepsonse.Content.ToString();
                    var token = JsonUtility.Deserialize<VendorServiceToken>(tokenData);
                    VendorServiceToken = token;
                    // Token is filled only for a freshly fetched token; a token loaded from
                    // storage leaves it unset.
                    output.Token = VendorServiceToken.ClientValue;
                }
            }
            if (VendorServiceToken != null)
            {
                var authRedirectRequest = new VendorServiceRequest(this, _vendorConfig.AuthRedirectUrl, "GET");
                var authRedirectResponse = await processRequestAsync(authRedirectRequest, "Validating service credentials");

                // Only a redirect carries the information needed; any other status returns the
                // default result that requires external auth.
                if (authRedirectResponse.Status == VendorRequestStatus.Redirected)
                {
                    output.ExternalAuthUrl = authRedirectResponse.RedirectUrl;

                    // This first evaluation is outside the try block, so a fault in the redirect
                    // query surfaces to the caller as VendorServiceException.
                    var authState = EvaluateExternalAuthUrl(output.ExternalAuthUrl, authRedirectResponse.HttpStatusCode);
                    if (authState == VendorServiceExternalAuthStateEnum.AuthenticationComplete)
                    {
                        output.ExternalAuthRequired = false;
                        IsAuthenticated = true;
                    }
                    else
                    {
                        if (ExternalAuthenticationCallback != null)
                        {
                            try
                            {
                                // IsBusy is set here, so the nested processRequestAsync below sees
                                // itself as already busy and leaves this status text in place
                                // until the finally block.
                                SetBusyStatus($"Signing into {VendorName}");

                                ExternalAuthenticationCallback(output.ExternalAuthUrl);

                                // The same request object is sent again, to see whether the vendor
                                // now redirects to the completed-sign-in URL.
                                authRedirectResponse = await processRequestAsync(authRedirectRequest, $"Validating sign-in");
                                authState = EvaluateExternalAuthUrl(authRedirectResponse.RedirectUrl, authRedirectResponse.HttpStatusCode);
                                if (authState == VendorServiceExternalAuthStateEnum.AuthenticationComplete)
                                {
                                    output.ExternalAuthRequired = false;
                                    IsAuthenticated = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Failures during sign-in, including a fault thrown by the
                                // evaluation, are traced rather than rethrown, so the caller sees
                                // ExternalAuthRequired still true.
                                TraceException(ex, $"Error signing into {VendorName}", true);
                            }
                            finally
                            {
                                UnsetBusyStatus();
                            }
                        }
                    }
                }
            }
            return output;
        }
        /// <summary>
        /// Splits a query string into a dictionary, for example "?auth=true&amp;id=7" becomes
        /// auth→"true" and id→"7". The first occurrence of a repeated key wins, and a value that
        /// fails URL decoding is kept as it was.
        /// </summary>
        private Dictionary<string, string> parseQueryString(string queryString)
        {
            Dictionary<string, string> nvc = new Dictionary<string, string>();

            string[] items = queryString.TrimStart(new[] { '?' }).Split('&');
            foreach (var item in items)
            {
                string[] pair = item.Split('=');
                if (!nvc.ContainsKey(pair[0]))
                {
                    var value = pair[1];
                    try
                    {
                        value = HttpUtility.UrlDecode(value);
                    }
                    catch { }
                    nvc.Add(pair[0], value);
                }
            }

            return nvc;
        }
        /// <summary>
        /// Only URLs that start with the configured client redirect URL (ignoring case) are judged;
        /// anything else returns Continue. An auth=true query means completion, and a fault key
        /// raises VendorServiceException carrying the fault text and the id value.
        /// </summary>
        public virtual VendorServiceExternalAuthStateEnum EvaluateExternalAuthUrl(string url, HttpStatusCode? httpStatusCode = null)
        {
            VendorServiceExternalAuthStateEnum output = VendorServiceExternalAuthStateEnum.Continue;

            if (url.StartsWith(_vendorConfig.ClientRedirectUrl, StringComparison.OrdinalIgnoreCase))
            {
                var uri = new Uri(url);
                if (!string.IsNullOrEmpty(uri.Query))
                {
                    var redirectStatus = parseQueryString(uri.Query);
                    if (redirectStatus.ContainsKey("auth") && redirectStatus["auth"] == "true")
                    {
                        output = VendorServiceExternalAuthStateEnum.AuthenticationComplete;
                        // The token is persisted only once the vendor confirms sign-in, and
                        // storeToken reads VendorServiceToken, so a token must be held here.
                        storeToken();
                        IsAuthenticated = true;
                    }
                    else if (redirectStatus.ContainsKey("fault"))
                    {
                        output = VendorServiceExternalAuthStateEnum.AutheticationFailed;

                        var fault = new VendorServiceFault
                        {
                            Title = redirectStatus["fault"],
                            Detail = redirectStatus["fault"],
                            Instance = redirectStatus["id"]
                        };

                        throw new VendorServiceException(this, fault);
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// The revoke call is made only when a token is held. If it throws, the token and
        /// IsAuthenticated keep their values because they are cleared inside the try, yet the
        /// persisted copy is still deleted below.
        /// </summary>
        public virtual async Task RevokeVendorServiceTokenAsync()
        {
            try
            {
                if (VendorServiceToken != null)
                {
                    var tokenRequest = new VendorServiceRequest(this, _vendorConfig.RevokeUrl, "GET");
                    await processRequestAsync(tokenRequest, $"Disconnecting from {VendorName}");
                }
                VendorServiceToken = null;
                IsAuthenticated = false;
            }
            catch (Exception ex)
            {
                TraceException(ex, $"Error revoking {VendorName} token.", true);
            }
            DeleteToken();
        }

        /// <summary>
        /// Wraps the host delete callback so its failures are traced instead of thrown.
        /// </summary>
        public void DeleteToken()
        {
            try
            {
                deleteToken();
            }
            catch (Exception e)
            {
                TraceException(e, $"Error deleting {VendorName} token.", true);
            }
        }
        #endregion

        #region "Support Methods"
        /// <summary>
        /// PropertyChanging is not part of the implemented interface, but the same setters raise it
        /// just before each change.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanging(string propertyName)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// This setter and the ones below raise events only when the value actually changes, so
        /// assigning the current value is silent.
        /// </summary>
        public bool IsAuthenticated
        {
            get => _isAuthenticated;
            set
            {
                if (_isAuthenticated != value)
                {
                    OnPropertyChanging(nameof(IsAuthenticated));
                    _isAuthenticated = value;
                    OnPropertyChanged(nameof(IsAuthenticated));
                }
            }
        }
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                if (_isBusy != value)
                {
                    OnPropertyChanging(nameof(IsBusy));
                    _isBusy = value;
                    OnPropertyChanged(nameof(IsBusy));
                }
            }
        }
        public bool IsAborting
        {
            get => _isAborting;
            set
            {
                if (_isAborting != value)
                {
                    OnPropertyChanging(nameof(IsAborting));
                    _isAborting = value;
                    OnPropertyChanged(nameof(IsAborting));
                }
            }
        }
        public bool HasFault
        {
            get => _hasFault;
            set
            {
                if (_hasFault != value)
                {
                    OnPropertyChanging(nameof(HasFault));
                    _hasFault = value;
                    OnPropertyChanged(nameof(HasFault));
                }
            }
        }
        /// <summary>
        /// Private auto-property that serves as the backing store for FaultText; _statusText plays
        /// the same role for StatusText.
        /// </summary>
        private string _faultText { get; set; }
        public string FaultText
        {
            get => _faultText;
            set
            {
                if (_faultText != value)
                {
                    OnPropertyChanging(nameof(FaultText));
                    _faultText = value;
                    OnPropertyChanged(nameof(FaultText));
                }
            }
        }

        private string _statusText { get; set; }
        public string StatusText
        {
            get => _statusText;
            set
            {
                if (_statusText != value)
                {
                    OnPropertyChanging(nameof(StatusText));
                    _statusText = value;
                    OnPropertyChanged(nameof(StatusText));
                }
            }
        }
        /// <summary>
        /// Blocks the calling thread for 10 ms before clearing the busy flag and the status text.
        /// </summary>
        public virtual void UnsetBusyStatus()
        {
            Thread.Sleep(10);
            IsBusy = false;
            StatusText = string.Empty;
        }
        private void resetFaultStatus()
        {
            HasFault = false;
            FaultText = string.Empty;
        }
        /// <summary>
        /// Clearing first means an already-busy client still raises IsBusy false then true. It also
        /// resets fault state, so starting an operation hides the previous fault.
        /// </summary>
        public virtual void SetBusyStatus(string statusText)
        {
            UnsetBusyStatus();
            resetFaultStatus();
            IsBusy = true;
            StatusText = statusText;
        }
        /// <summary>
        /// Used for both the fault text and the fault object when no response or fault detail is
        /// available.
        /// </summary>
        public virtual string UnknownFaultDescription => $"An error occurred when attempting to contact {VendorName}";
        /// <summary>
        /// Runs synchronously despite the async signature: it blocks the caller for 500 ms, then
        /// aborts the active request if there is one, and swallows any error. IsAborting is reset
        /// at the start of the next processRequestAsync.
        /// </summary>
        public virtual async Task AbortRequestAsync()
        {
            try
            {
                StatusText = "Canceling ...";
                IsAborting = true;
                System.Threading.Thread.Sleep(500);
                activeRequest?.Abort();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Supports nesting: when the client is already busy, it neither sets nor clears busy
        /// status, so the outer caller keeps ownership of it. A null response sets the fault
        /// properties, raises ServiceFault with no response and throws. The finally block does not
        /// reset fault state, so FaultText survives for the UI.
        /// </summary>
        protected async Task<VendorServiceResponse> processRequestAsync(VendorServiceRequest request, string statusText = "please wait")
        {
            bool alreadyBusy = IsBusy;

            VendorServiceResponse response;
            try
            {
                // Assigned before sending so an abort issued during the await can reach this
                // request; it is cleared in finally whatever the outcome.
                activeRequest = request;
                IsAborting = false;


                if (!alreadyBusy) SetBusyStatus(statusText); 
                await request.SendAsync();
                response = request.Response;
                if (response == null)
                {
                    FaultText = UnknownFaultDescription;
                    HasFault = true;
                    var fault = new VendorServiceFault { Title = UnknownFaultDescription, Detail = UnknownFaultDescription };
                    HandleServiceFault(request, null);
                    throw new VendorServiceException(this, fault);
                }

            }
            finally
            {
                if (!alreadyBusy) UnsetBusyStatus();
                activeRequest = null;
            }
            return response;
        }

        /// <summary>
        /// Reads the whole body and traces it, pretty-printed when the response reports JSON
        /// content, then hands it to ProcessResponseContent. A blank body is neither traced nor
        /// processed.
        /// </summary>
        public virtual async Task<VendorServiceResponse> CreateServiceResponseAsync(VendorServiceRequest request, HttpWebResponse httpWebResponse)
        {
            var vendorServiceResponse = new VendorServiceResponse(this, request, httpWebResponse);
            string content;
            using (Stream responseStream = httpWebResponse.GetResponseStream())
            {
                using (StreamReader sr = new StreamReader(responseStream))
                {
                    content = await sr.ReadToEndAsync();
                }
            }
            if (!string.IsNullOrWhiteSpace(content))
            {
                if (vendorServiceResponse.ContentIsJson)
                {
                    TraceLine(content, contentType: ContentType.Json);
                }
                else
                {
                    TraceLine(content, contentType: ContentType.Any);
                }
            }
            if (!string.IsNullOrWhiteSpace(content))
            {
                vendorServiceResponse.ProcessResponseContent(content);
            }
            return vendorServiceResponse;
        }
        public EventHandler<VendorServiceFaultEventArgs> ServiceFault { get; set; }
        /// <summary>
        /// Does nothing without a subscriber; when the response or its fault is missing, a generic
        /// fault titled with UnknownFaultDescription is supplied so handlers always get one.
        /// </summary>
        public virtual void HandleServiceFault(VendorServiceRequest request, VendorServiceResponse response)
        {
            if (ServiceFault == null) return;
            var args = new VendorServiceFaultEventArgs { Request = request, Response = response, Fault = response?.Fault };
            if (args.Fault == null)
            {
                args.Fault = new VendorServiceFault { Title = UnknownFaultDescription };
            }
            ServiceFault(this, args);
        }

        /// <summary>
        /// Absolute UTC expiry of the cached bearer token; it is null whenever no token is cached.
        /// </summary>
        private DateTime? TokenResponseExpiry { get; set; }

        /// <summary>
        /// Blocks on the library's async calls with Result. For the microsoftonline login host,
        /// endpoint validation also accepts the authority without "/v2.0" and the Graph userinfo
        /// address, so the endpoints in that discovery document pass the policy check. Discovery
        /// and token errors become exceptions that carry the library's error text.
        /// </summary>
        private TokenResponse GetTokenResponse(TokenResponseRequest tokenRequest)
        {
            var http = new HttpClient();
            var idp = _clientConfig.IdentityProvider;
            DiscoveryDocumentResponse disco;
            if (idp.StartsWith("https://login.microsoftonline.com"))
            {
                disco = http.GetDiscoveryDocumentAsync(new DiscoveryDocumentRequest
                {
                    Address = idp,
                    Policy =
                    {
                        ValidateEndpoints = true,
                        ValidateIssuerName = true,
                        AdditionalEndpointBaseAddresses =
                        {
                            idp.Replace("/v2.0", string.Empty),
                            "https://graph.microsoft.com/oidc/userinfo"
                        }
                    }
                }).Result;
            }
            else
            {
                disco = http.GetDiscoveryDocumentAsync(idp).Result;
            }
            if (disco.IsError)
            {
                throw new Exception("Unable to authenticate with Identity Provider Discovery Service. " + disco.Error);
            }

            var tokenResponse = http.RequestClientCredentialsTokenAsync(new ClientCredentialsTokenRequest
            {
                Address = disco.TokenEndpoint,
                ClientId = tokenRequest.ClientId,
                ClientSecret = tokenRequest.ClientSecret,
                Scope = tokenRequest.Scope
            }).Result;

            if (tokenResponse.IsError)
            {
                throw new Exception("Unable to authenticate with Identity Provider Token Endpoint. " + tokenResponse.Error);
            }

            return tokenResponse;
        }

        /// <summary>
        /// Chooses the signed on-prem exchange for the BPOP authentication type and the
        /// client-credentials grant for every other type.
        /// </summary>
        public async Task<string> GetAccessToken()
        {
            if (_clientConfig.AuthenticationType == AuthenticationTypeEnum.BPOP)
            {
                return await GetOnPremApiAccessToken();
            }
            else
            {
                return GetApiAccessToken();
            }
        }

        /// <summary>
        /// Refreshes 30 seconds early: if the token expires at 10:00:00 and it is now 09:59:40,
        /// then now plus 30 s is 10:00:10, which is later than the expiry, so a new token is
        /// fetched.
        /// </summary>
        private string GetApiAccessToken()
        {
            if (TokenResponseExpiry.HasValue && DateTime.UtcNow.AddSeconds(30) > TokenResponseExpiry.GetValueOrDefault())
            {
                TokenResponse = null;
            }

            if (TokenResponse == null)
            {
                // The default id and scope apply only when the configuration value is null; an
                // empty string is passed through unchanged.
                TokenResponseRequest request = new TokenResponseRequest()
                {
                    ClientId = _clientConfig.IdpClientId ?? "brightpay.onprem",
                    ClientSecret = _clientConfig.IdpClientSecret,
                    Scope = _clientConfig.IdpScope ?? "brightpay.cloud.vendor.api"
                };

                var tokenResponse = GetTokenResponse(request);

                // Assigning through the property stamps the expiry; for example an ExpiresIn of
                // 3600 means one hour after the response arrived.
                TokenResponse = new AccessTokenData()
                {
                    AccessToken = tokenResponse.AccessToken,
                    ExpiresIn = tokenResponse.ExpiresIn
                };                
            }
            return TokenResponse.AccessToken;
        }

        /// <summary>
        /// Uses the same 30-second refresh rule as GetApiAccessToken. The request carries a UTC
        /// timestamp with milliseconds and a Z suffix, and the token is posted to the client
        /// configuration's BaseUrl, not this class's BaseUrl property.
        /// </summary>
        private async Task<string> GetOnPremApiAccessToken()
        {
            if (TokenResponseExpiry.HasValue && DateTime.UtcNow.AddSeconds(30) > TokenResponseExpiry.GetValueOrDefault())
            {
                TokenResponse = null;
            }

            if (TokenResponse == null)
            {
                AccessTokenRequest accessTokenRequest = new AccessTokenRequest
                {
                    Application = ApplicationName,
                    Version = ApplicationVersion,
                    Timestamp = DateTime.UtcNow.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'")
                };

                string accessTokenJson = JsonUtility.Serialize(accessTokenRequest);

                // Compute the signature hash
                string signature = GetSignatureString(accessTokenRequest.Application + "," +
                    accessTokenRequest.Version + "," +
                    accessTokenRequest.Timestamp, _clientConfig.IdpClientSecret);

                // The Authorization header carries the lowercase hex HMAC-SHA256 of
                // "Application,Version,Timestamp", keyed with IdpClientSecret, with no scheme
                // prefix. Any non-success status throws with the status code and body.
                using (var client = new HttpClient())
                {
                    using (var request = new HttpRequestMessage
                    {
                        Content = new StringContent(accessTokenJson, Encoding.UTF8, "application/json"),
                        Method = HttpMethod.Post,
                        RequestUri = new Uri(_clientConfig.BaseUrl + "/api/v1.0/token/token")
                    })
                    {
                        // Add the signature hash to the header
                        request.Headers.Add("Authorization", signature);

                        using (var response = await client.SendAsync(request))
                        {
                            string responseContent = await response.Content.ReadAsStringAsync();
                            if (response.IsSuccessStatusCode)
                            {
                                TokenResponse = JsonUtility.Deserialize<AccessTokenData>(responseContent);
                            }
                            else
                            {
                                throw new InvalidOperationException(string.Format("Error requesting access token.  HTTP Response: {0}, {1}", response.StatusCode, responseContent));
                            }
                        }
                    }
                }
            }
            return TokenResponse.AccessToken;
        }

        /// <summary>
        /// The setter keeps TokenResponseExpiry in step with the value: it computes the expiry from
        /// ExpiresIn, or clears it when the value is null.
        /// </summary>
        private AccessTokenData TokenResponse
        {
            get
            {
                return tokenResponse;
            }
            set
            {
                tokenResponse = value;
                if (tokenResponse == null)
                {
                    TokenResponseExpiry = null;
                }
                else
                {
                    TokenResponseExpiry = DateTime.UtcNow.AddSeconds(TokenResponse.ExpiresIn);
                }
            }
        }

        /// <summary>
        /// Only drops the local cache; no server call is made, and the next GetAccessToken fetches
        /// a fresh token.
        /// </summary>
        public void RevokeApiAccessToken()
        {
            TokenResponse = null;
        }

        #endregion

        #region "Persistent data"
        /// <summary>
        /// Reads VendorServiceToken.ClientValue, so a token must be held whenever a store callback
        /// is set.
        /// </summary>
        private void storeToken()
        {
            if (StoreTokenCallback != null) StoreTokenCallback(VendorID, VendorServiceToken.ClientValue);
        }

        /// <summary>
        /// A blank or whitespace result is ignored and any token already held is kept; a loaded
        /// token carries only its ClientValue.
        /// </summary>
        private void loadToken()
        {
            if (LoadTokenCallback != null)
            {
                var tokenString = LoadTokenCallback(VendorID);
                if (!string.IsNullOrWhiteSpace(tokenString))
                {
                    VendorServiceToken = new VendorServiceToken { ClientValue = tokenString };
                }
            }
        }

        private void deleteToken()
        {
            if (DeleteTokenCallback != null)
            {
                DeleteTokenCallback(VendorID);
            }
        }

        /// <summary>
        /// Sets the token in memory only: it does not persist it or change IsAuthenticated.
        /// </summary>
        public void PopulateVendorServiceToken(string tokenClientValue)
        {
            this.VendorServiceToken = new VendorServiceToken { ClientValue = tokenClientValue };
        }
        /// <summary>
        /// Clears in-memory session state only; the persisted token and the cached bearer token are
        /// left as they are.
        /// </summary>
        public virtual void Reset()
        {
            this.VendorServiceToken = null;
            IsAuthenticated = false;
        }
        #endregion

        #region "Logging"
        private void _log(string s)
        {
            if (LogCallback != null) LogCallback(s);
        }

        /// <summary>
        /// Frames the message between dashed rules, timestamped by default, and records it through
        /// TraceLine.
        /// </summary>
        public void TraceDelimiter(string s, bool timestamp = true)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("");
            sb.AppendLine("------------------------------------------------------------------------------------");
            sb.AppendLine(TraceString(s, timestamp, ContentType.Any));
            sb.AppendLine("------------------------------------------------------------------------------------");

            TraceLine(sb.ToString(), contentType: ContentType.Any);
        }

        /// <summary>
        /// The timestamp is UTC and uses a 12-hour hour field with no AM/PM. If JSON formatting
        /// fails, the raw text is kept.
        /// </summary>
        private static string TraceString(string value, bool timestamp = false, ContentType contentType = ContentType.Any)
        {
            string output = string.Empty;
            if (timestamp)
            {
                output = string.Format("{0:dd-MM-yyyy hh:mm:ss} : ", DateTime.UtcNow);
            }
            var s = value;
            try
            {
                switch (contentType)
                {
                    case ContentType.Json:
                        s = JsonUtility.FormatJson(s);
                        break;
                }
            }
            catch (Exception)
            {

            }
            output += s;
            return output;
        }

        /// <summary>
        /// Stored entries gain a trailing newline. Console output happens only with a debugger
        /// attached and TraceToConsole set; the host log callback always receives the entry.
        /// </summary>
        public void TraceLine(string s, bool timestamp = false, ContentType contentType = ContentType.Any)
        {
            var output = TraceString(s, timestamp, contentType);
            output += Environment.NewLine;
            _trace.Add(output);
            if (Debugger.IsAttached && TraceToConsole)
            {
                Console.WriteLine(output);
            }
            _log(output);
        }

        /// <summary>
        /// Needs both the response and its Request; otherwise nothing is recorded. The URL and any
        /// error go to the error trace only.
        /// </summary>
        public void TraceResponseErrors(VendorServiceResponse response, bool timestamp = true)
        {
            if (response?.Request == null) return;
            StringBuilder s = new StringBuilder("URL: " + response.Request.Url + Environment.NewLine);
            if (response.Error != null)
            {
                s.Append("Error: " + response.Error + Environment.NewLine);
            }

            string output = TraceString(s.ToString(), timestamp, ContentType.Any);
            _traceErrors.Add(output);
            if (Debugger.IsAttached && TraceToConsole)
            {
                Console.WriteLine(output);
            }
        }

        /// <summary>
        /// Adds fault details for VendorServiceException and the first inner exception only. The
        /// whole body is wrapped so that tracing itself cannot throw to the caller.
        /// </summary>
        public void TraceException(Exception ex, string message, bool timestamp = true)
        {
            try
            {
                StringBuilder s = new StringBuilder();
                s.AppendLine(message);
                s.AppendLine($"{ex}: {ex.Message}");
                if (ex is VendorServiceException e)
                {
                    if (e.Fault != null)
                    {
                        s.AppendLine($"(Fault) " + e.Fault.Title + ": " + e.Fault.Detail + " " + e.Fault.Instance);
                    }
                }
                if (ex.InnerException != null)
                {
                    s.AppendLine($"(inner) {ex.InnerException}: {ex.InnerException.Message}");
                }
                s.AppendLine();
                string output = TraceString(s.ToString(), timestamp, ContentType.Any);
                _traceErrors.Add(output);
                if (Debugger.IsAttached && TraceToConsole)
                {
                    Console.WriteLine(output);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Every header value passes through redactedHeaderValue before it is traced.
        /// </summary>
        public void TraceRequestHeaders(HttpWebRequest request, bool timestamp = false)
        {
            StringBuilder output = new StringBuilder();
            foreach (string key in request.Headers.AllKeys)
            {
                output.AppendLine(key + ": " + redactedHeaderValue(key, request.Headers[key]));
            }
            TraceLine(output.ToString(), timestamp);
        }

        /// <summary>
        /// Built once when the type initializes and shared by all instances.
        /// </summary>
        private static List<string> _nonRedactedHeaders = initNonRedactedHeaders();

        /// <summary>
        /// Holds the lowercase standard header enum names, for example ContentType becomes
        /// "contenttype". redactedHeaderValue strips hyphens, so "Content-Type" matches that entry.
        /// Distinct removes names that both enums share.
        /// </summary>
        private static List<string> initNonRedactedHeaders()
        {
            List<string> output = new List<string>();
            foreach (var item in Enum.GetValues(typeof(HttpResponseHeader)))
            {
                output.Add(item.ToString().ToLower());
            }
            foreach (var item in Enum.GetValues(typeof(HttpRequestHeader)))
            {
                output.Add(item.ToString().ToLower());
            }
            // These five are taken out so that their values are always redacted.
            output.Remove("authorization");
            output.Remove("proxyauthorization");
            output.Remove("contentmd5");
            output.Remove("setcookie");
            output.Remove("cookie");
            // Custom application headers are added so their values show in traces.
            output.Add("apisupportedversions");
            output.Add("bpapplicationname");
            output.Add("bpapplicationversion");
            output.Add("bpjurisdictioncd");
            output.Add("bpyearending");
            output.Add("bposversion");
            output.Add("bposname");
            output.Add("bpemployeridentifier");
            output = output.Distinct().ToList();
            return output;
        }
        private static string redactedHeaderValue(string header, string value)
        {
            string h = header.ToLower().Replace("-", string.Empty);
            if (_nonRedactedHeaders.Contains(h))
            {
                var v = value.Trim().ToLower();
                if (v.StartsWith("http:") || v.StartsWith("https:"))
                {
                    string host;
                    try
                    {
                        host = (new Uri(v).Host);
                    }
                    catch
                    {
                        host = "unable to parse host";
                    }
                    return $"<url-removed ({host})>";
                }
                else return value;
            }
            else return "<removed>";
        }

        /// <summary>
        /// Starts with the status line, for example "HTTP/1.1 200 OK", followed by each header
        /// after redaction.
        /// </summary>
        public void TraceResponseHeaders(HttpWebResponse response, bool timestamp = false)
        {
            StringBuilder output = new StringBuilder();
            output.AppendLine($"HTTP/{response.ProtocolVersion} {(int)(response.StatusCode)} {response.StatusDescription}");
            foreach (string key in response.Headers.AllKeys)
            {
                output.AppendLine(key + ": " + redactedHeaderValue(key, response.Headers[key]));
            }
            TraceLine(output.ToString(), timestamp);
        }
        public bool HasTrace => _trace.Count > 0;
        /// <summary>
        /// Joins entries in insertion order; false returns them newest first.
        /// </summary>
        public string Trace(bool ascending = true)
        {
            var lines = _trace.ToArray();
            if (!ascending) lines = lines.Reverse().ToArray();
            return string.Join("", lines);
        }
        public bool HasTraceErrors => _traceErrors.Count > 0;

        public string TraceErrors(bool ascending = true)
        {
            var lines = _traceErrors.ToArray();
            if (!ascending) lines = lines.Reverse().ToArray();
            return string.Join("", lines);
        }
        #endregion

        #region "XOR Cypher"
        public static string Xor(string value, string key)
        {
            return Xor(value, key, 0);
        }
        /// <summary>
        /// Applying it twice with the same key and seed gives back the original string. A zero seed
        /// starts at key[0]; otherwise the start is (key length + seed) mod value length, then
        /// reduced mod key length. For example, a key of length 4, seed 3 and a value of length 5
        /// give 7 mod 5 = 2, so the key indexes run 2, 3, 0, 1, 2.
        /// </summary>
        public static string Xor(string value, string key, int seed)
        {
            if (string.IsNullOrEmpty(value)) return value;

            var valueChars = value.ToCharArray();
            int position = 0;
            position = (seed == 0) ? 0 : (key.Length + seed) % valueChars.Length;
            if (position >= key.Length) position = position % key.Length;
            for (int i = 0; i < valueChars.Length; i++)
            {
                valueChars[i] = (char)(valueChars[i] ^ key[position]);
                position = (position + 1) % key.Length;
            }

            return new string(valueChars);
        }
        #endregion

        #region "Cryptography helpers"
        /// <summary>
        /// Encodes the key as UTF-8 and returns the HMAC-SHA256 digest as 64 lowercase hex
        /// characters.
        /// </summary>
        public static string GetSignatureString(string data, string key)
        {
            var keyBytes = Encoding.UTF8.GetBytes(key);
            return GetHexCodeString(GetSignatureBytes(data, keyBytes));
        }

        /// <summary>
        /// BitConverter yields "0A-1B"; removing the hyphens and lowering the case gives "0a1b".
        /// </summary>
        public static string GetHexCodeString(byte[] buffer)
        {
            return BitConverter.ToString(buffer).Replace("-", "").ToLower();
        }

        /// <summary>
        /// Resolves the algorithm by name through KeyedHashAlgorithm.Create and hashes the UTF-8
        /// bytes of the data.
        /// </summary>
        public static byte[] GetSignatureBytes(string data, byte[] key)
        {
            string hmacType = "HmacSHA256";

            var algorithm = KeyedHashAlgorithm.Create(hmacType);
            algorithm.Key = key;

            var dataBytes = Encoding.UTF8.GetBytes(data);
            return algorithm.ComputeHash(dataBytes);
        }
        #endregion

        public Action<HttpWebRequest> ApplyProxySettingsCallback { get; set; }
    }
}
