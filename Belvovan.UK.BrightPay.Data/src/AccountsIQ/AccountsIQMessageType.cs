/*
 * Declares one internal enum with a single member, Request, valued zero.
 */
namespace Belvovan.UK.BrightPay.Data.AccountsIQ
{
    internal enum AccountsIQMessageType
    {
        Request
    }
}
