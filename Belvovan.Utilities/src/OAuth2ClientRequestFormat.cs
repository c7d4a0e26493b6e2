namespace Belvovan.Utilities
{
    /// <summary>
    /// Selects how an OAuth2 client request body is serialized.
    /// </summary>
    public enum OAuth2ClientRequestFormat 
    { 
        Json,
        UrlEncodedQueryString,
        /// <summary>
        /// The body posted as a form, as UrlEncodedQueryString, with the answer read as JSON.
        /// </summary>
        JsonP
    }
}
