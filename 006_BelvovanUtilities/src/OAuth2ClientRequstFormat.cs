namespace Belvovan.Utilities
{
    /// <summary>
    /// Selects how an OAuth2 client request body is serialized.
    /// </summary>
    public enum OAuth2ClientRequstFormat 
    { 
        Json,
        UrlEncodedQueryString
    }
}
