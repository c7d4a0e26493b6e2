/*
 * Tracks the state of an AE web service request; Unknown (0) is the default value.
 */
namespace Belvovan.UK.BrightPay.Data
{
    public enum AeWebServiceRequestStatus
    {
        Unknown = 0,
        Sent = 1,
        Failed = 2,
        Unauthorized = 3,
        Polling = 4,
        Rejected = 5,
        Accepted = 6,
        Acknowledged = 7,
        Success = 8,
        Exception = 9,
    }
}
