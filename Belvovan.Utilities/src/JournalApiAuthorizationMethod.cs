/*
 * Journal API authorization schemes. The default value 0 is OAuth1a, not None, which is 5.
 */
namespace Belvovan.Utilities
{
    public enum JournalApiAuthorizationMethod
    {
        OAuth1a,
        OAuth2,
        TokenAuth,
        Credentials,
        ServiceTokenAuth,
        None
    }
}
