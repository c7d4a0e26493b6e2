namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
    public enum AuthenticationTypeEnum
    {
        /// <summary>
        /// Use the BrightPay OAuth authentication server.
        /// </summary>
        BPOP,
        /// <summary>
        /// Use some other authentication provider.
        /// </summary>
        API,
        /// <summary>
        /// Set by the payments dialog; like API, the token comes from the configured identity provider.
        /// </summary>
        AuthorizeCode
    }

    /// <summary>
    /// Tells the trace how to format logged content.
    /// </summary>
    public enum ContentType
    {
        Any,
        Json,
        Xml
    }

    public enum CurrencyCode
    {
        GBP, EUR
    }

    /// <summary>
    /// Rejected is fixed at 5, so 4 is unused and every later value follows from 5. Stored or
    /// compared numbers depend on this, so members must not be reordered.
    /// </summary>
    public enum VendorRequestStatus
    {
        /// <summary>
        /// No request active.
        /// </summary>
        Idle,
        /// <summary>
        /// request being sent to server.
        /// </summary>
        Sending,
        /// <summary>
        /// Uncategorised error.
        /// </summary>
        Failure,
        /// <summary>
        /// Authorisation failed.
        /// </summary>
        Unauthorised,
        /// <summary>
        /// Server rejects request as invalid.
        /// </summary>
        Rejected = 5,
        /// <summary>
        /// HTTP 200 success response.
        /// </summary>
        Accepted,
        /// <summary>
        /// Server response was a HTTP 302 redirect.
        /// </summary>
        Redirected,
        /// <summary>
        /// Processing any response failed. Response not as expected, within our processing.
        /// </summary>
        ProcessError,
        /// <summary>
        /// Error encountered when connecting to the server.
        /// </summary>
        ConnectFailure
    }

    /// <summary>
    /// Polling result for external authorisation. Continue means the check should be repeated.
    /// </summary>
    public enum VendorServiceExternalAuthStateEnum
    {
        /// <summary>
        /// Nothing yet - keep trying.
        /// </summary>
        Continue,
        /// <summary>
        /// Client authorised on external server.
        /// </summary>
        AuthenticationComplete,
        /// <summary>
        /// Authorisation failed on external server.
        /// </summary>
        AutheticationFailed
    }
}
