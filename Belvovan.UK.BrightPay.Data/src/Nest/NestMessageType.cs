/*
 * Thirteen message kinds numbered zero to twelve, with ErrorResponse at zero as the default; the
 * rest come in groups of three, each a base kind followed by its Retrieve...Status and
 * Retrieve...Response members.
 */
namespace Belvovan.UK.BrightPay.Data.Nest
{
    public enum NestMessageType
    {
        ErrorResponse,
        EnrolWorkers,
        RetrieveEnrolWorkersStatus,
        RetrieveEnrolWorkersResponse,
        UpdateContributions,
        RetrieveUpdateContributionsStatus,
        RetrieveUpdateContributionsResponse,
        CurrentSetupDetails,
        RetrieveCurrentSetupDetailsStatus,
        RetrieveCurrentSetupDetailsResponse,
        ApprovePayment,
        RetrieveApprovePaymentStatus,
        RetrieveApprovePaymentResponse
    }
}
