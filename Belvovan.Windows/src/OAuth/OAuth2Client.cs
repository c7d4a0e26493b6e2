using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Belvovan.Windows;
using Newtonsoft.Json;

namespace Belvovan.Utilities
{
    /// <summary>
    /// OAuth 2 authorisation-code sign-in. The tokens are kept in the store's attributes under
    /// <see cref="AuthAttributeName"/> as a dictionary with AccessToken, RefreshToken and
    /// ExpiresAt (UTC), plus whatever <see cref="GetAdditionalDataForStore"/> adds.
    /// </summary>
    public abstract class OAuth2Client : OAuthClient
    {
        private readonly string _state = Guid.NewGuid().ToString("N");

        protected OAuth2Client(IWithAttributes store)
        {
            Store = store;
        }

        public IWithAttributes Store { get; private set; }

        public abstract string AuthAttributeName { get; }

        /// <summary>
        /// When false the dialog clears the browser's cookies on closing, so the next sign-in
        /// starts afresh.
        /// </summary>
        public virtual bool KeepBrowserCookies => false;

        protected abstract string AuthorizationUrl { get; }
        protected abstract string TokenUrl { get; }
        protected abstract string RevocationUrl { get; }
        protected abstract string RedirectUrl { get; }
        protected abstract string ClientId { get; }
        protected abstract string ClientSecret { get; }
        protected abstract string Scope { get; }

        protected virtual SecurityProtocolType SecurityProtocolType => SecurityProtocolType.Tls12;

        protected virtual OAuth2ClientRequestFormat RequestFormat => OAuth2ClientRequestFormat.UrlEncodedQueryString;

        public override string InitialUrl => GetInitialUrl();

        public virtual string GetInitialUrl()
        {
            return AuthorizationUrl + (AuthorizationUrl.Contains("?") ? "&" : "?") + ToQueryString(new Dictionary<string, string>
            {
                ["response_type"] = "code",
                ["client_id"] = ClientId,
                ["redirect_uri"] = RedirectUrl,
                ["scope"] = Scope,
                ["state"] = _state
            });
        }

        /// <summary>
        /// Called with the parameters of the authorisation redirect; throwing stops the sign-in.
        /// </summary>
        protected virtual void ProcessAuthorisationResponseData(Dictionary<string, string> dict)
        {
        }

        protected virtual Dictionary<string, object> GetAdditionalDataForStore()
        {
            return null;
        }

        protected virtual bool IsTest()
        {
            return false;
        }

        /// <summary>
        /// Takes the redirect back from the authorisation page: the code it carries is exchanged
        /// for tokens in the background, and ProcessedUri or Error is raised when that ends.
        /// </summary>
        public override bool ProcessUri(Uri uri)
        {
            if (!uri.AbsoluteUri.StartsWith(RedirectUrl, StringComparison.OrdinalIgnoreCase))
                return false;

            Dictionary<string, string> parameters = ParseQueryString(uri.Query.TrimStart('?') + "&" + uri.Fragment.TrimStart('#'));
            OnProcessingUri();
            Task.Run(() =>
            {
                try
                {
                    if (parameters.ContainsKey("error"))
                        throw new Exception(parameters.ContainsKey("error_description") ? parameters["error_description"] : parameters["error"]);
                    if (parameters.ContainsKey("state") && parameters["state"] != _state)
                        throw new Exception("The authorisation response does not match the request.");
                    if (!parameters.ContainsKey("code"))
                        throw new Exception("Parameter 'code' missing in the authorisation response.");
                    ProcessAuthorisationResponseData(parameters);
                    RequestTokens(new Dictionary<string, string>
                    {
                        ["grant_type"] = "authorization_code",
                        ["code"] = parameters["code"],
                        ["redirect_uri"] = RedirectUrl,
                        ["client_id"] = ClientId,
                        ["client_secret"] = ClientSecret
                    });
                    OnProcessedUri();
                }
                catch (Exception exception)
                {
                    OnError(exception);
                }
            });
            return true;
        }

        /// <summary>
        /// "Bearer" and the stored access token, refreshed first when it has expired.
        /// </summary>
        public string GetAuthorizationHeader()
        {
            Dictionary<string, object> data = GetStoredData() ?? throw new InvalidOperationException("Not authorised.");
            if (data.ContainsKey("ExpiresAt") && data["ExpiresAt"] is DateTime expiresAt && expiresAt <= DateTime.UtcNow && data.ContainsKey("RefreshToken"))
            {
                RequestTokens(new Dictionary<string, string>
                {
                    ["grant_type"] = "refresh_token",
                    ["refresh_token"] = Convert.ToString(data["RefreshToken"]),
                    ["client_id"] = ClientId,
                    ["client_secret"] = ClientSecret
                });
                data = GetStoredData();
            }
            return "Bearer " + data["AccessToken"];
        }

        private void RequestTokens(Dictionary<string, string> parameters)
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType;
            HttpContent content = RequestFormat == OAuth2ClientRequestFormat.Json
                ? new StringContent(JsonConvert.SerializeObject(parameters), Encoding.UTF8, "application/json")
                : new FormUrlEncodedContent(parameters);
            string responseBody;
            using (var httpClient = new HttpClient())
            {
                HttpResponseMessage response = httpClient.PostAsync(TokenUrl, content).Result;
                responseBody = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                    throw new Exception("The token request failed (" + (int)response.StatusCode + "): " + responseBody);
            }

            Dictionary<string, string> tokens = RequestFormat == OAuth2ClientRequestFormat.UrlEncodedQueryString
                ? ParseQueryString(responseBody)
                : JsonConvert.DeserializeObject<Dictionary<string, object>>(responseBody).ToDictionary(e => e.Key, e => Convert.ToString(e.Value));
            if (!tokens.ContainsKey("access_token"))
                throw new Exception("The token response holds no access token.");

            var data = new Dictionary<string, object>
            {
                ["AccessToken"] = tokens["access_token"],
                ["RefreshToken"] = tokens.ContainsKey("refresh_token") ? tokens["refresh_token"] : (GetStoredData() is Dictionary<string, object> old && old.ContainsKey("RefreshToken") ? old["RefreshToken"] : null),
                ["ExpiresAt"] = tokens.ContainsKey("expires_in") && int.TryParse(tokens["expires_in"], out int seconds) ? DateTime.UtcNow.AddSeconds(seconds) : DateTime.MaxValue
            };
            Dictionary<string, object> additionalData = GetAdditionalDataForStore();
            if (additionalData != null)
                foreach (KeyValuePair<string, object> pair in additionalData)
                    data[pair.Key] = pair.Value;

            lock (Store)
            {
                if (Store.AttributesDictionary == null)
                    Store.AttributesDictionary = string.IsNullOrEmpty(Store.Attributes) ? new Dictionary<string, object>() : CollectionUtilities.Deserialise(Store.Attributes);
                Store.AttributesDictionary[AuthAttributeName] = data;
                Store.Attributes = CollectionUtilities.Serialise(Store.AttributesDictionary, false);
            }
        }

        private Dictionary<string, object> GetStoredData()
        {
            if (Store.AttributesDictionary == null && !string.IsNullOrEmpty(Store.Attributes))
                Store.AttributesDictionary = CollectionUtilities.Deserialise(Store.Attributes);
            return Store.AttributesDictionary != null && Store.AttributesDictionary.ContainsKey(AuthAttributeName) ? Store.AttributesDictionary[AuthAttributeName] as Dictionary<string, object> : null;
        }

        internal static string ToQueryString(Dictionary<string, string> parameters)
        {
            return string.Join("&", parameters.Where(e => e.Value != null).Select(e => Uri.EscapeDataString(e.Key) + "=" + Uri.EscapeDataString(e.Value)));
        }

        internal static Dictionary<string, string> ParseQueryString(string query)
        {
            var parameters = new Dictionary<string, string>();
            foreach (string[] pair in query.Split('&').Where(e => e.Length > 0).Select(e => e.Split(new[] { '=' }, 2)))
                parameters[Uri.UnescapeDataString(pair[0].Replace('+', ' '))] = pair.Length > 1 ? Uri.UnescapeDataString(pair[1].Replace('+', ' ')) : string.Empty;
            return parameters;
        }
    }
}
