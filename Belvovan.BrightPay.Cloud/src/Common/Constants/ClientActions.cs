/*
 * Gives each client action the hyphenated lowercase string that identifies it, gathered as
 * constants so callers share one spelling. Because these are const fields, C# copies each value
 * into any assembly that uses it at compile time, so changing a value only takes effect in callers
 * once they are rebuilt. Constant names and their strings do not always match word for word.
 */
namespace Belvovan.BrightPay.Cloud.Common.Constants
{
    public class ClientActions
    {
        /// <summary>
        /// Actions for the application's connection as a whole; payroll-level connection actions
        /// follow further down.
        /// </summary>
        public const string SetupClientConnection = "setup-client-connection";
        public const string ValidateApplicationConnection = "validate-application-connection";
        public const string Authenticate = "authenticate";
        public const string UploadPayrollData = "upload-payroll-data";
        public const string DownloadPayrollData = "download-payroll-data";
        public const string DownloadPayrollDataBinary = "download-payroll-data-binary";
        /// <summary>
        /// Database upload uses two separate actions, one to request it and one to confirm it.
        /// </summary>
        public const string RequestPayrollDbUpload = "request-payroll-db-upload";
        public const string ConfirmPayrollDbUpload = "confirm-payroll-db-upload";
        public const string GetPayrollList = "get-payroll-list";
        public const string GetPayrollVersions = "get-payroll-versions";
        public const string ConnectToPayroll = "connect-to-payroll";
        public const string DisconnectPayroll = "disconnect-payroll";
        public const string ValidatePayrollConnection = "validate-payroll-connection";
        /// <summary>
        /// Batch variant of the payroll connection check above, with its own action string.
        /// </summary>
        public const string ValidatePayrollConnectionBatch = "validate-payroll-connection-batch";
        public const string GetPayrollRequests = "get-payroll-requests";
        /// <summary>
        /// The value drops the words mark and as from the constant name, so match it by value, not
        /// by name.
        /// </summary>
        public const string MarkPayrollRequestAsViewed = "payroll-request-viewed";
        public const string CompletePayrollRequest = "complete-payroll-request";
        public const string GetWorkflowRequestsStatus = "get-workflow-requests-status";
        /// <summary>
        /// These two values differ from each other only by a trailing s.
        /// </summary>
        public const string GetWorkflowRequestUrls = "get-worflow-request-urls";
        public const string GetWorkflowRequestUrl = "get-worflow-request-url";
        public const string GetPadRequestsForProcessing = "get-pad-requests-for-processing";
        public const string GetPadRequests = "get-pad-requests";
        public const string CompletePadRequest = "complete-pad-request";
        public const string CompleteAprRequest = "complete-apr-request";
        public const string MarkPadRequestAsFailed = "mark-pad-request-failed";
        public const string LogClientMessage = "log-client-message";
        public const string ValidateService = "validate-service";
        public const string SendCommands = "send-commands";
        public const string InitialiseDemoPayroll = "initialise-demo-payroll";
        public const string CompleteDemoPayroll = "complete-demo-payroll";
        public const string GetManagePayrollUrl = "get-manage-payroll-url";
        public const string QueryAvailableEmployerSlots = "query-available-employer-slots";
        public const string InitSupportRequest = "init-support-request";
        public const string CompleteSupportRequest = "complete-support-request";

        /// <summary>
        /// Values in this group carry an anon- prefix, unlike most others; the two browser sign-in
        /// values at the end share it.
        /// </summary>
        public const string QueryOnboardingEligibility = "anon-query-onboarding-eligibility";
        public const string ValidateSetupSubscriptionInput = "anon-validate-setup-subscription-input";
        public const string BeginSetupSubscription = "anon-begin-setup-subscription";
        public const string EndSetupSubscription = "anon-end-setup-subscription";

        public const string GetAdHocQueryList = "get-ad-hoc-query-list";

        /// <summary>
        /// Edit-session actions for open, notification request, update, validate and close each
        /// have their own value.
        /// </summary>
        public const string AutomaticSignin = "automatic-sign-in";
        public const string OpenPayrollEditSession = "open-payroll-edit-session";
        public const string RequestPayrollEditSessionNotification = "request-payroll-edit-session-notification";
        public const string UpdatePayrollEditSession = "update-payroll-edit-session";
        public const string ValidatePayrollEditSession = "validate-payroll-edit-session";
        public const string ClosePayrollEditSession = "close-payroll-edit-session";
        /// <summary>
        /// The value does not follow the constant name; it reads as an init-connection action with
        /// the anon- prefix.
        /// </summary>
        public const string RequestBrowserSigninUrl = "anon-init-connection";
        public const string CompleteBrowserSignin = "anon-complete-browser-signin";
    }
}
