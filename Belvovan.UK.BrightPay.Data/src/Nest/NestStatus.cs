/*
 * Five outcome codes, zero to four; SUCCESS at zero is the default.
 */
namespace Belvovan.UK.BrightPay.Data.Nest
{
    public enum NestStatus
    {
        SUCCESS,
        PARTIAL,
        FAILED,
        ERROR,
        ACCT_LOCKED
    }
}
