/*
 * Journal API request states. The numbering skips 4, so Rejected is 5.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public enum JournalApiRequestStatus
    {
        Idle = 0,
        Sending = 1,
        Failure = 2,
        Unauthorised = 3,
        Rejected = 5,
        Accepted = 6
    }
}
