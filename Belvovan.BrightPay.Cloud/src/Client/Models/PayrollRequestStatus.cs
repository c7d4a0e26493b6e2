namespace Belvovan.BrightPay.Cloud.Client.Models
{
    /// <summary>
    /// Failed is 1 here but -1 in PadEmployeeState, so never cast between the two.
    /// </summary>
    public enum PayrollRequestStatus
    {
        Active = 0,
        Failed = 1,
        Completed = 2,
        Canceled = 3,
        Delete = 4,
        Rejected = 5,

        // names read by the clients for the states above
        Pending = Active,
        Complete = Completed,
        CompleteWithError = Failed
    }
}
