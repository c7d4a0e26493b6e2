namespace Belvovan.IE.BrightPay.UI.Employers
{
    /// <summary>
    /// Where the details of a new employer file come from.
    /// </summary>
    public enum NewEmployerSource
    {
        None,
        /// <summary>
        /// The details are read from a Sage Micropay employer and its P35.
        /// </summary>
        Micropay
    }
}
