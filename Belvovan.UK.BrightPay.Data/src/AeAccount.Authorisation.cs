using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class AeAccount
    {
        /// <summary>
        /// NEST's requests carry the account's login; the other providers' requests in the project carry none.
        /// </summary>
        public AeAccountApiAuthorisationMethod ApiAuthorisationMethod => Type == AeAccountType.NestAe ? AeAccountApiAuthorisationMethod.Credentials : AeAccountApiAuthorisationMethod.None;

        /// <summary>
        /// The OAuth sign-in of the provider. No provider of the project names an authorisation or token address, so
        /// there is none (the sign-in dialog then closes unauthorised).
        /// </summary>
        public OAuth2Client CreateOAuthClient()
        {
            return null;
        }

        /// <summary>
        /// The tokens of the OAuth sign-in, as the client keeps them in the account's attributes.
        /// </summary>
        private Dictionary<string, object> GetOAuthData()
        {
            return !string.IsNullOrEmpty(Attributes) && CollectionUtilities.Deserialise(Attributes).TryGetValue("OAuth", out object data) ? data as Dictionary<string, object> : null;
        }

        private static bool IsExpired(Dictionary<string, object> data)
        {
            return data.TryGetValue("ExpiresAt", out object expiresAt) && expiresAt is DateTime date && date <= DateTime.UtcNow;
        }

        /// <summary>
        /// Whether the account holds an access token that has not expired.
        /// </summary>
        public bool IsAuthorised()
        {
            Dictionary<string, object> data = GetOAuthData();
            return data != null && data.ContainsKey("AccessToken") && !IsExpired(data);
        }

        /// <summary>
        /// Whether the access token has expired (null when the account was never authorised).
        /// </summary>
        public bool? IsAuthorisationExpired()
        {
            Dictionary<string, object> data = GetOAuthData();
            return data == null ? (bool?)null : IsExpired(data);
        }

        /// <summary>
        /// Renews the expired access token with the refresh token in the background; the outcome is reported on the
        /// caller's thread.
        /// </summary>
        public void Reauthorise(Action onSuccess, Action<Exception> onError)
        {
            SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
            OAuth2Client client = CreateOAuthClient();
            Task.Run(() =>
            {
                try
                {
                    if (client == null)
                    {
                        throw new NotSupportedException($"{Name} has no OAuth sign-in.");
                    }

                    client.GetAuthorizationHeader();
                    context.Post(state => onSuccess(), null);
                }
                catch (Exception exception)
                {
                    context.Post(state => onError(exception), null);
                }
            });
        }

        // The project holds no provider's tax relief rules: every account takes either method and prefers none.

        public bool IsTaxReliefAtSourceAllowed => true;

        public bool IsNetPayArrangementAllowed => true;

        public TaxReliefMethod DefaulTaxReliefMethod => TaxReliefMethod.None;
    }
}
