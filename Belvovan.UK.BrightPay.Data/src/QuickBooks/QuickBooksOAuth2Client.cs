using System;
using System.Collections.Generic;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data.QuickBooks
{
    /// <summary>
    /// See <see href="https://developer.intuit.com/app/developer/qbo/docs/develop/authentication-and-authorization"/>.
    /// <para/>
    /// To access your test company, use the Sandbox company that is created when you sign
    /// up for the developer program. And, after you invite other Users to join your developer
    /// account, they can safely use their Sandbox companies as they test their apps.
    /// </summary>
    public sealed class QuickBooksOAuth2Client : OAuth2Client
    {
        /// <summary>
        /// This realm ID comes from the authorisation redirect and is later stored as "RealmId",
        /// which requests use in their URL path.
        /// </summary>
        private string _realmId;

        /// <summary>
        /// The OAuth window width.
        /// </summary>
        public override double UIWidth => 640;
        /// <summary>
        /// The OAuth window height.
        /// </summary>
        public override double UIHeight => 800;

        protected override string AuthorizationUrl =>
            "https://appcenter.intuit.com/connect/oauth2";
        protected override string TokenUrl =>
            "https://oauth.platform.intuit.com/oauth2/v1/tokens/bearer";
        /// <summary>
        /// With no revocation URL, tokens are not revoked at the service.
        /// </summary>
        protected override string RevocationUrl => null;

        /// <summary>
        /// A URL to retrieve the authorisation code.
        /// <para/>
        /// If an error occurs, the url carries an 'error' query parameter, e.g. '?error=access_denied'.
        /// </summary>
        protected override string RedirectUrl =>
                "https://payroll-vendor.example/external-api-redirect/quickbooks";

        /// <summary>
        /// The test setting on the mapping chooses sandbox or live credentials, and this must agree
        /// with the API URL chosen for requests.
        /// </summary>
        protected override string ClientId => IsTest() ? 
            "YOUR_QUICKBOOKS_SANDBOX_CLIENT_ID" : 
            "YOUR_QUICKBOOKS_CLIENT_ID";
        protected override string ClientSecret => IsTest() ? 
            "YOUR_QUICKBOOKS_SANDBOX_CLIENT_SECRET" : 
            "YOUR_QUICKBOOKS_CLIENT_SECRET";

        /// <summary>
        /// The scope to access (resources). This is a space separated list if required.
        /// </summary>
        protected override string Scope => "com.intuit.quickbooks.accounting";
        protected override OAuth2ClientRequestFormat RequestFormat => OAuth2ClientRequestFormat.JsonP;
        /// <summary>
        /// Requests look up the stored tokens under this key, so changing it loses tokens that were
        /// saved before.
        /// </summary>
        public override string AuthAttributeName { get; } = "QuickBooksAuth";

        internal QuickBooksOAuth2Client(NominalLedgerMapping mapping) : base(mapping) { }

        /// <summary>
        /// Called to process additional response data.
        /// <para/>
        /// The keys in the data are the same as the outbound query parameter keys, e.g. 'realmId' and 'code'.
        /// </summary>
        protected override void ProcessAuthorisationResponseData(Dictionary<string, string> dict)
        {
            // The realm ID is required; authorisation fails if it is missing or empty, because it
            // cannot be stored.
            _realmId = dict.ContainsKey("realmId") ? dict["realmId"] : null;
            if (string.IsNullOrEmpty(_realmId))
                throw new Exception("Parameter 'realmId' missing in response from QuickBooks.");
        }

        /// <summary>
        /// Called when storing the obtained authentication information (for later use).
        /// </summary>
        protected override Dictionary<string, object> GetAdditionalDataForStore()
        {
            // When the tokens are refreshed without a new redirect, the realm ID from the earlier
            // stored data is kept, so it is not overwritten with null.
            if (string.IsNullOrEmpty(_realmId))
            {
                var dict = Store?.GetAttribute(AuthAttributeName) as
                    Dictionary<string, object>;
                if (dict != null && dict.ContainsKey("RealmId"))
                    _realmId = dict["RealmId"] as string;
            }
            return new Dictionary<string, object>
            {
                ["RealmId"] = _realmId
            };
        }
        /// <summary>
        /// This assumes Store is a NominalLedgerMapping; any other store makes the cast throw.
        /// </summary>
        protected override bool IsTest() => ((NominalLedgerMapping)Store).
            UseTestWebServiceIfAvailable;
    }
}
