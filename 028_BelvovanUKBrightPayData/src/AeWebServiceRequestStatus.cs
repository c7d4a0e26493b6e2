namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Tracks a single request's progress, unlike the per-batch submission statuses. Values are not
    /// mapped to those enums one to one.
    /// </summary>
    public enum AeWebServiceRequestStatus
    {
        Idle = 0,
        Sending = 1,
        Failure = 2,
        Unauthorised = 3,
        Polling = 4,
        Rejected = 5,
        Accepted = 6,
    }
}
