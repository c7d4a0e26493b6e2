namespace Belvovan.BrightPay.Cloud.Client.Models
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches no named member.
    /// </summary>
    public enum PayrollRequestTypeEnum
    {
        ResetPassword = 1,
        EditDetails = 2,
        RequestLeave = 3,
        RevenuePayment = 4,

        // names read by the clients for the types above
        EmployeeResetPassword = ResetPassword,
        EmployeeEditDetails = EditDetails,
        EmployeeLeaveRequest = RequestLeave
    }
}
