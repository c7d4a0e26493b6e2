/*
 * Approval outcome values; an unset field defaults to Pending, which is zero.
 */
namespace Belvovan.BrightPay.Cloud.Client.Models
{
    public enum PayrollRequestApprovalStatus
    {
        Pending = 0,
        Approved = 1,
        Rejected = 2
    }
}
