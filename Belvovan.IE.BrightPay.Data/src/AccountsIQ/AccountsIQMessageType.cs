namespace Belvovan.IE.BrightPay.Data.AccountsIQ
{
    /// <summary>
    /// AccountsIQ message type.
    /// </summary>
    enum AccountsIQMessageType
    {
        /// <summary>
        ///     Request to process.
        /// </summary>
        Request = 0
    }
}
