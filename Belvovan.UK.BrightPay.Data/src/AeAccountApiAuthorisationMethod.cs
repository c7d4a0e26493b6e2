namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// How a pension provider's web service knows the account: not at all, by the account's login, or by an OAuth
    /// token.
    /// </summary>
    public enum AeAccountApiAuthorisationMethod
    {
        None,
        Credentials,
        OAuth,
    }
}
