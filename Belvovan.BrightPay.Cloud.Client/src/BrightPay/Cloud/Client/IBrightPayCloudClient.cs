using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Client.PayrollRequests;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.BrightPay.Cloud.Client
{
    /// <summary>
    /// Signature for listeners told when a payroll request has been processed.
    /// </summary>
    public delegate void RequestProcessedHandler (object sender, PayrollRequestProcessedEventArgs e);

    /// <summary>
    /// Handle an error
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void CloudClientExceptionHandler(object sender, CloudClientExceptionEventArgs e);

    /// <summary>
    /// A list of error contexts for the CloudClientException event
    /// </summary>
    public enum CloudClientExceptionType
    {
        /// <summary>
        /// Tells the exception handler at which stage a request failed: the callback, marking as
        /// viewed, completion or polling.
        /// </summary>
        RequestsCallback,
        MarkRequestAsViewed,
        CompleteRequest,
        PollRequests
    }

    /// <summary>
    /// This is the service that runs in the background of PayrollClient to process requests
    /// </summary>
    public interface IBrightPayCloudClient
    {
        /// <summary>
        /// Triggered when the list of current payroll requests has been modified
        /// </summary>
        event PayrollRequestsUpdatedEventHandler OnPayrollRequestsUpdated;
		
        /// <summary>
        /// Set the client configuration settings
        /// </summary>
        /// <param name="config"></param>
        void SetConfiguration(CloudClientConfiguration config);

        /// <summary>
        /// Make a connection to the BrightPay Cloud website and verify the employer and user exist
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        ClientConnectOutput ConnectClient(ClientConnectInput input);

        /// <summary>
        /// Check that the BrightPay cloud application is valid
        /// </summary>
        /// <returns></returns>
        ValidateApplicationConnectionOutput ValidateApplicationConnection();

        /// <summary>
        /// Retrieve the list of payrolls from BrightPay Cloud database
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        ClientGetPayrollListOutput GetPayrollList(ClientGetPayrollListInput input);
        
        /// <summary>
        /// Get the list of available versions of the specified payroll number
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        ClientGetPayrollVersionsOutput GetPayrollVersions(ClientGetPayrollVersionsInput input);

        /// <summary>
        /// Download the specified payroll from Cloud
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        ClientDownloadPayrollOutput DownloadPayroll(ClientDownloadPayrollInput input);

        /// <summary>
        /// Create the Cloud payroll information file and remember the specified cloud payroll ID for future interactions
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        ClientConnectToPayrollOutput ConnectToPayroll(ClientConnectToPayrollInput input);

        /// <summary>
        /// Delete the Cloud payroll connection file.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        ClientDisconnectPayrollOutput DisconnectPayroll(ClientDisconnectPayrollInput input);

        /// <summary>
        /// Verify the password of the Payroll stored in the BrightPay cloud database.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        ValidatePayrollConnectionOutput ValidatePayrollConnection(ClientValidatePayrollConnectionInput input);

        /// <summary>
        /// Upload the payroll file and initialize the Cloud payroll information file and remember the specified cloud payroll ID for future interactions
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        ClientUploadPayrollOutput UploadPayrollFile(ClientUploadPayrollInput input);

        /// <summary>
        /// Retrieves a list of open pending payroll requests
        /// </summary>
        List<ClientPayrollRequestItem> PayrollRequests { get; }

        /// <summary>
        /// Called by PayrollClient once the pending request has been marked as viewed
        /// </summary>
        /// <param name="sRequestID"></param>
        void MarkPayrollRequestViewed(string sRequestID);

        /// <summary>
        /// Called by PayrollClient once the request has been completed
        /// </summary>
        /// <param name="completeInput"></param>
        void CompletePayrollRequest(ClientCompletePayrollRequestInput completeInput);

        /// <summary>
        /// Starts the background polling for new requests on the connected payrolls.
        /// </summary>
        void StartRequestPolling();

        /// <summary>
        /// Stops the background polling for payroll requests.
        /// </summary>
        void StopRequestPolling();

        /// <summary>
        /// Starting downloading all the payroll requests that are pending for the specified payroll
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        ClientGetPayrollRequestsOutput GetPayrollRequests(ClientGetPayrollRequestsInput input);

        /// <summary>
        /// Upload a client log message to BrightPay Cloud
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        ClientLogOutput LogClientMessage(ClientLogInput input);

        /// <summary>
        /// Verifies that the client's service is running
        /// </summary>
        /// <returns></returns>
        ClientValidationServiceOutput ValidateService();

        /// <summary>
        /// Process the commands issues from the sendcommands payroll request.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        ClientSendCommandsOutput SendCommands(ClientSendCommandsInput input);

        /// <summary>
        /// Initialise the demo payroll, register the employer and user and download the payroll
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        ClientInitialiseDemoPayrollOutput InitialiseDemoPayroll(ClientInitialiseDemoPayrollInput input);

        /// <summary>
        /// Export all the payroll records of the demo payroll and update the user account information
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        ClientCompleteDemoPayrollOutput CompleteDemoPayroll(ClientCompleteDemoPayrollInput input);
		
		/// <summary>
		/// Retrieves the url of the website page on which the user can view and update their Cloud account
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
        ClientGetManageAccountUrlOutput GetManageAccountUrl(ClientGetManageAccountUrlInput input);

        /// <summary>
        /// Retrieve the current availability of employer slots
        /// </summary>
        ClientQueryAvailableEmployerSlotsOutput QueryAvailableEmployerSlots();

        ClientRequestPayrollEditSessionNotificationOutput RequestPayrollEditSessionNotification(ClientRequestPayrollEditSessionNotificationInput input);

        ClientOpenPayrollEditSessionOutput OpenPayrollEditSession(ClientOpenPayrollEditSessionInput input);

        ClientUpdatePayrollEditSessionOutput UpdatePayrollEditSession(ClientUpdatePayrollEditSessionInput input);

        ClientValidatePayrollEditSessionOutput ValidatePayrollEditSession(ClientValidatePayrollEditSessionInput input);

        ClientClosePayrollEditSessionOutput ClosePayrollEditSession(ClientClosePayrollEditSessionInput input);
	}

    /// <summary>
    /// Raised when the list of current payroll requests has been modified
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void PayrollRequestsUpdatedEventHandler(object sender, EventArgs e);
}
