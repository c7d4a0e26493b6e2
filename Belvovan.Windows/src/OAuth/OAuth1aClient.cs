using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Belvovan.Windows;

namespace Belvovan.Utilities
{
    /// <summary>
    /// OAuth 1.0a sign-in (HMAC-SHA1 signed requests): a request token is fetched first, the user
    /// authorises it in the browser, and the verifier in the callback is exchanged for the access
    /// token, kept in the store's attributes under <see cref="AuthAttributeName"/> as a dictionary
    /// with AccessToken and AccessTokenSecret.
    /// </summary>
    public abstract class OAuth1aClient : OAuthClient
    {
        private string _requestToken;
        private string _requestTokenSecret;

        protected OAuth1aClient(IWithAttributes store)
        {
            Store = store;
        }

        public IWithAttributes Store { get; private set; }

        public abstract string AuthAttributeName { get; }

        protected abstract string RequestTokenUrl { get; }
        protected abstract string AuthorizationUrl { get; }
        protected abstract string AccessTokenUrl { get; }
        protected abstract string CallbackUrl { get; }
        protected abstract string ConsumerKey { get; }
        protected abstract string ConsumerSecret { get; }

        public override string InitialUrl => GetInitialUrl();

        public virtual string GetInitialUrl()
        {
            return AuthorizationUrl + (AuthorizationUrl.Contains("?") ? "&" : "?") + "oauth_token=" + Uri.EscapeDataString(_requestToken);
        }

        /// <summary>
        /// Fetches the request token in the background, then calls onSuccess (or onError) on the
        /// caller's synchronisation context.
        /// </summary>
        public void GetRequestToken(Action onSuccess, Action<Exception> onError)
        {
            TaskScheduler scheduler = System.Threading.SynchronizationContext.Current != null ? TaskScheduler.FromCurrentSynchronizationContext() : TaskScheduler.Current;
            Task.Run(() =>
            {
                Dictionary<string, string> response = Post(RequestTokenUrl, new Dictionary<string, string> { ["oauth_callback"] = CallbackUrl }, null);
                _requestToken = response["oauth_token"];
                _requestTokenSecret = response["oauth_token_secret"];
            }).ContinueWith(task =>
            {
                if (task.IsFaulted) onError(task.Exception.GetBaseException());
                else onSuccess();
            }, scheduler);
        }

        public override bool ProcessUri(Uri uri)
        {
            if (!uri.AbsoluteUri.StartsWith(CallbackUrl, StringComparison.OrdinalIgnoreCase))
                return false;

            Dictionary<string, string> parameters = OAuth2Client.ParseQueryString(uri.Query.TrimStart('?'));
            OnProcessingUri();
            Task.Run(() =>
            {
                try
                {
                    if (!parameters.ContainsKey("oauth_verifier") || !parameters.ContainsKey("oauth_token") || parameters["oauth_token"] != _requestToken)
                        throw new Exception("The authorisation was refused or its response is incomplete.");
                    Dictionary<string, string> response = Post(AccessTokenUrl, new Dictionary<string, string> { ["oauth_token"] = _requestToken, ["oauth_verifier"] = parameters["oauth_verifier"] }, _requestTokenSecret);
                    lock (Store)
                    {
                        if (Store.AttributesDictionary == null)
                            Store.AttributesDictionary = string.IsNullOrEmpty(Store.Attributes) ? new Dictionary<string, object>() : CollectionUtilities.Deserialise(Store.Attributes);
                        Store.AttributesDictionary[AuthAttributeName] = new Dictionary<string, object> { ["AccessToken"] = response["oauth_token"], ["AccessTokenSecret"] = response["oauth_token_secret"] };
                        Store.Attributes = CollectionUtilities.Serialise(Store.AttributesDictionary, false);
                    }
                    OnProcessedUri();
                }
                catch (Exception exception)
                {
                    OnError(exception);
                }
            });
            return true;
        }

        private Dictionary<string, string> Post(string url, Dictionary<string, string> oauthParameters, string tokenSecret)
        {
            oauthParameters["oauth_consumer_key"] = ConsumerKey;
            oauthParameters["oauth_nonce"] = Guid.NewGuid().ToString("N");
            oauthParameters["oauth_signature_method"] = "HMAC-SHA1";
            oauthParameters["oauth_timestamp"] = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString();
            oauthParameters["oauth_version"] = "1.0";
            // The signature base string is the method, URL and sorted parameters, each percent-encoded.
            string parameterString = string.Join("&", oauthParameters.OrderBy(e => e.Key, StringComparer.Ordinal).Select(e => Uri.EscapeDataString(e.Key) + "=" + Uri.EscapeDataString(e.Value)));
            string baseString = "POST&" + Uri.EscapeDataString(url) + "&" + Uri.EscapeDataString(parameterString);
            using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(Uri.EscapeDataString(ConsumerSecret) + "&" + Uri.EscapeDataString(tokenSecret ?? string.Empty))))
                oauthParameters["oauth_signature"] = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString)));

            using (var httpClient = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Headers.TryAddWithoutValidation("Authorization", "OAuth " + string.Join(", ", oauthParameters.Select(e => Uri.EscapeDataString(e.Key) + "=\"" + Uri.EscapeDataString(e.Value) + "\"")));
                HttpResponseMessage response = httpClient.SendAsync(request).Result;
                string body = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                    throw new Exception("The OAuth request failed (" + (int)response.StatusCode + "): " + body);
                return OAuth2Client.ParseQueryString(body);
            }
        }
    }
}
