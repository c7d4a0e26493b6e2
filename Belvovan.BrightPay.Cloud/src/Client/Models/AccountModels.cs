/*
 * Plain data classes for account onboarding, subscription setup, sign-in and payroll edit
 * sessions, holding no logic of their own. Most operations pair an Input class with an Output
 * class derived from BaseOutput. Subscription setup uses a single input class but has separate
 * begin and end outputs. The browser sign-in URL request has no input class. The edit-session
 * types share PayrollEditSessionInfo, and the SessionID it carries is the value that the update,
 * close and validate inputs send back.
 */
using System;
using System.Collections.Generic;

namespace Belvovan.BrightPay.Cloud.Client.Models
{
    public class ClientQueryOnboardingEligibilityInput
    {
        public string LicenseKey { get; set; }
        public string EmployerRegistrationNumber { get; set; }
    }

    public class ClientQueryOnboardingEligibilityOutput : BaseOutput
    {
        public bool IsEligible { get; set; }
    }

    /// <summary>
    /// This is the only setup-subscription input in these models. The begin and end outputs below
    /// add no fields beyond BaseOutput.
    /// </summary>
    public class ClientSetupSubscriptionInput
    {
        public string LicenseKey { get; set; }
        public string EmployerRegistrationNumber { get; set; }
        /// <summary>
        /// YearEnding is an int here, as it is in AutomaticSigninInput.
        /// </summary>
        public int YearEnding { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string EmailAddress { get; set; }
        public string Password { get; set; }
    }

    public class ClientBeginSetupSubscriptionOutput : BaseOutput
    {
    }

    public class ClientEndSetupSubscriptionOutput : BaseOutput
    {
    }

    public class AutomaticSigninInput
    {
        public string AccessKeyID { get; set; }
        public string CustomerID { get; set; }
        public int YearEnding { get; set; }
    }

    /// <summary>
    /// Carries the same five fields as ClientCompleteBrowserSigninOutput, so both sign-in routes
    /// return a KeyName and Secret pair together with the user's identity.
    /// </summary>
    public class AutomaticSigninOutput : BaseOutput
    {
        public string KeyName { get; set; }
        public string Secret { get; set; }
        public string CustomerID { get; set; }
        public string Username { get; set; }
        public string UserDisplayName { get; set; }
    }

    /// <summary>
    /// Entries of this type fill the WaitingUsers list of ClientUpdatePayrollEditSessionOutput.
    /// </summary>
    public class PayrollEditSessionWaitingUserInfo
    {
        public string Username { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
    }

    /// <summary>
    /// Returned by the open, update and close outputs.
    /// </summary>
    public class PayrollEditSessionInfo
    {
        public string Username { get; set; }
        public string UserDisplayName { get; set; }
        public string UserFirstName { get; set; }
        public string RemoteAddress { get; set; }
        public string ComputerName { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime LastUpdatedTime { get; set; }
        public DateTime LastModifiedTime { get; set; }
        public DateTime LastSyncTime { get; set; }
        /// <summary>
        /// SessionID is the identifier that ClientUpdatePayrollEditSessionInput,
        /// ClientClosePayrollEditSessionInput and ClientValidatePayrollEditSessionInput pass back.
        /// </summary>
        public string SessionID { get; set; }
        /// <summary>
        /// NotificationRequested is a plain flag. ClientRequestPayrollEditSessionNotificationInput
        /// carries only the CloudPayrollID.
        /// </summary>
        public bool NotificationRequested { get; set; }
    }

    public class ClientOpenPayrollEditSessionInput
    {
        public string CloudPayrollID { get; set; }
        public string ClientSyncID { get; set; }
        /// <summary>
        /// ForceSession and SuppressVersionCheck are independent booleans that travel with the open
        /// request and default to false.
        /// </summary>
        public bool ForceSession { get; set; }
        public bool SuppressVersionCheck { get; set; }
    }

    public class ClientOpenPayrollEditSessionOutput : BaseOutput
    {
        public PayrollEditSessionInfo CurrentSessionInfo { get; set; }
        /// <summary>
        /// The open output can return both the session holder's details and the payroll version
        /// info in one response.
        /// </summary>
        public ClientPayrollVersionItem CurrentVersionInfo { get; set; }
    }

    public class ClientRequestPayrollEditSessionNotificationInput
    {
        public string CloudPayrollID { get; set; }
    }

    public class ClientRequestPayrollEditSessionNotificationOutput : BaseOutput
    {
    }

    public class ClientUpdatePayrollEditSessionInput
    {
        public string CloudPayrollID { get; set; }
        /// <summary>
        /// LastModifiedTime and SessionID match the PayrollEditSessionInfo fields with the same
        /// names.
        /// </summary>
        public DateTime LastModifiedTime { get; set; }
        public string SessionID { get; set; }
    }

    public class ClientUpdatePayrollEditSessionOutput : BaseOutput
    {
        public PayrollEditSessionInfo CurrentSessionInfo { get; set; }
        public List<PayrollEditSessionWaitingUserInfo> WaitingUsers { get; set; }
        /// <summary>
        /// The property is named LasySyncTime, not LastSyncTime as on PayrollEditSessionInfo, so
        /// code and serialized data must use this exact spelling.
        /// </summary>
        public DateTime LasySyncTime { get; set; }
    }

    public class ClientClosePayrollEditSessionInput
    {
        public string CloudPayrollID { get; set; }
        public string SessionID { get; set; }
    }

    public class ClientClosePayrollEditSessionOutput : BaseOutput
    {
        public PayrollEditSessionInfo CurrentSessionInfo { get; set; }
    }

    public class ClientValidatePayrollEditSessionInput
    {
        public string CloudPayrollID { get; set; }
        public string SessionID { get; set; }
    }

    public class ClientValidatePayrollEditSessionOutput : BaseOutput
    {
    }

    /// <summary>
    /// CompletionToken from this output is the only field of ClientCompleteBrowserSigninInput,
    /// which links the two steps of browser sign-in.
    /// </summary>
    public class ClientRequestBrowserSigninUrlOutput : BaseOutput
    {
        public string CompletionToken { get; set; }
        public string SigninUrl { get; set; }
        /// <summary>
        /// BrowserWidth and BrowserHeight are plain ints with no units stated.
        /// </summary>
        public int BrowserWidth { get; set; }
        public int BrowserHeight { get; set; }
    }

    public class ClientCompleteBrowserSigninInput
    {
        public string CompletionToken { get; set; }
    }

    public class ClientCompleteBrowserSigninOutput : BaseOutput
    {
        public string KeyName { get; set; }
        public string Secret { get; set; }
        public string CustomerID { get; set; }
        public string Username { get; set; }
        public string UserDisplayName { get; set; }
    }
}
