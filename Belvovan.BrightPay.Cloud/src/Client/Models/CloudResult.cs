/*
 * Lists the result codes a cloud client operation can end with, from success through sign-in,
 * subscription, payroll and upload failures. Several later members are second names for earlier
 * ones and share their numeric values.
 */
namespace Belvovan.BrightPay.Cloud.Client.Models
{
    public enum CloudResult
    {
        /// <summary>
        /// Undefined is -1, so an unset CloudResult field defaults to Success (0), not Undefined.
        /// </summary>
        Undefined = -1,
        Success = 0,
        SelectCustomer = 1,
        UseDirectPayrollUpload = 2,
        InvalidCredentials = 3,
        UserNotAuthorizedForPayroll = 4,
        UserNotAuthorizedToCreateNewPayrollInCloud = 5,
        PayrollDoesNotExist = 6,
        NoNetworkConnection = 7,
        ApplicationNotConnected = 8,
        PayrollNotConnected = 9,
        SubscriptionError = 10,
        ServiceError = 11,  
        ClientError = 12,
        AzureError = 13,
        ValidationError = 14,
        Maintenance = 15,
        InvalidCommand = 16,
        DuplicatePayrollDataFile = 17,
        RestoreCredentialsDoNotMatchConnectionCredentials = 18,
        PayrollConnectionReset = 19,
        InvalidOrderCode = 20,
        OrderCodeAlreadyUsed = 21,
        WorkflowRequestNotFound = 22,
        ClientUpdateRequired = 23,

        // onboarding process
        SubscriptionSetupInvalid = 24,
        SubscriptionSetupNotPossible = 25,
        SubscriptionSetupFailed = 26, 

        // browser-based sign in
        UserNotFound = 27, 
        PasswordMismatch = 28,
        TwoFactorVerificationRequired = 29,
        TwoFactorVerificationEnterCode = 30,
        TwoFactorVerificationFailed = 31,

        LocalPayrollVersionOutOfDate = 32,
        PayrollEditSessionInProgress = 33,
        PayrollEditSessionClosed = 34,

        // names read by the clients for the codes above
        MaintenanceMode = Maintenance,
        MultipleCustomers = SelectCustomer,
        SetupSubscriptionNotPossible = SubscriptionSetupNotPossible,
        NotAuthorized = UserNotAuthorizedForPayroll,
        ConnectionError = NoNetworkConnection,
        BadVersion = LocalPayrollVersionOutOfDate,

        /// <summary>
        /// Numbering resumes at 35 after the aliases; a new member needs the next unused number, 58
        /// here, or it silently becomes another alias.
        /// </summary>
        ApplicationNotRegistered = 35,
        AttemptExceeded = 36,
        BadVerificationCode = 37,
        ClientException = 38,
        CloudIdentifierMismatch = 39,
        CloudIdentifierNotValid = 40,
        CloudResourceNotFound = 41,
        CredentialsMismatch = 42,
        CustomerUnsupplied = 43,
        Failed = 44,
        FileTooLarge = 45,
        Indeterminate = 46,
        InternalError = 47,
        InvalidEmployerRegistrationNumberOrYearEnding = 48,
        NoUploadRequired = 49,
        /// <summary>
        /// None is 50, not zero, so it is not the default value of this enum.
        /// </summary>
        None = 50,
        OfflineMode = 51,
        PartialSuccess = 52,
        PayrollNotFound = 53,
        SecondFactorAppRequired = 54,
        ServerError = 55,
        Unauthorized = 56,
        UploadError = 57
    }
}
