/*
 * Lets managed objects raise their events straight into native code. Each public static extern
 * method has no managed body; the runtime host supplies it as an internal call.
 * ConfigureStaticEventHandler uses reflection to bind one of those methods, chosen by name, as the
 * handler of a named event on an object or on a type. A caller may first ask ObjectSupportsEvent
 * whether the event exists, then attach with attach set to true and later detach with false. No
 * state is kept here, since each subscription lives in the event's own invocation list, and the
 * OSX symbol defined on this line holds for this file only and must precede all code.
 */
#define OSX
// EventHelper

namespace Allanor.ClientApplication
{
	using Belvovan.Utilities;
	using Belvovan.UK.BrightPay.Data;
	using Belvovan.BrightPay.Cloud.Client.Async;
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;


	/// <summary>
	/// Each extern handler takes a sender and an args value typed for the event it serves: the
	/// cloud-client handlers use specific types such as CloudClientErrorEventArgs or
	/// SignInFailedEventArgs, and most others take plain EventArgs. A handler binds only to an
	/// event whose delegate returns void and takes two parameters, where each of the event's
	/// parameter types equals or derives from the handler's. For example, a handler declared with
	/// EventArgs fits an event whose args derive from EventArgs. Keep every handler name unique: an
	/// overload of any of them makes the by-name lookup in ConfigureStaticEventHandler throw
	/// AmbiguousMatchException for that name.
	/// </summary>
	public class EventHelper: IEventHelper
	{
		// ContextInfo
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void ContextInfo(object context, ContextInfoEventArgs args);

        // ItemAdded
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void ItemAdded(object sender, EventArgs args);

        // ItemRemoved
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void ItemRemoved(object sender, EventArgs args);

		// DateOfBirthChanged
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void DateOfBirthChanged(object sender, EventArgs args);

		// HasPayslipsChanged
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void HasPayslipsChanged(object sender, EventArgs args);

		// CurrentPeriodChanged
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void CurrentPeriodChanged(object sender, EventArgs args);

		// AddedEmployee
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void AddedEmployee(object sender, EventArgs args);

		// DeletedEmployee
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void DeletedEmployee(object sender, EventArgs args);

		// EmployeePaymentScheduleChanged
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void EmployeePaymentScheduleChanged(object sender, EventArgs args);

		// DayAdded
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void DayAdded(object sender, ItemEventArgs<Day> args);

		// FinalisationActivity
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void FinalisationActivity(object sender, ItemEventArgs<OperationActivity> args);

		// ReopenActivity
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void ReopenActivity(object sender, ItemEventArgs<OperationActivity> args);

		// DeactivateActivity
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void DeactivateActivity(object sender, ItemEventArgs<OperationActivity> args);

		// Calculated
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Calculated(object sender, EventArgs args);

		// SettingsChanged
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void SettingsChanged(object sender, EventArgs args);

        // AddedHourlyRate
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void AddedHourlyRate(object sender, EventArgs args);

        // DeletedHourlyRate
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void DeletedHourlyRate(object sender, EventArgs args);

        // AddedDailyRate
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void AddedDailyRate(object sender, EventArgs args);

        // DeletedDailyRate
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void DeletedDailyRate(object sender, EventArgs args);

        // AddedPieceRate
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void AddedPieceRate(object sender, EventArgs args);

        // DeletedPieceRate
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void DeletedPieceRate(object sender, EventArgs args);

        // AddedAdditionType
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void AddedAdditionType(object sender, EventArgs args);

        // DeletedAdditionType
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void DeletedAdditionType(object sender, EventArgs args);

        // AddedDeductionType
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void AddedDeductionType(object sender, EventArgs args);

        // DeletedDeductionType
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void DeletedDeductionType(object sender, EventArgs args);

        // AddedPensionScheme
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void AddedPensionScheme(object sender, EventArgs args);

        // DeletedPensionScheme
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void DeletedPensionScheme(object sender, EventArgs args);

        // AddedAeAccount
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void AddedAeAccount(object sender, EventArgs args);

        // DeletedAeAccount
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void DeletedAeAccount(object sender, EventArgs args);

        // AddedAeQualifyingScheme
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void AddedAeQualifyingScheme(object sender, EventArgs args);

        // DeletedAeQualifyingScheme
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void DeletedAeQualifyingScheme(object sender, EventArgs args);

        // AddedSavingsScheme
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void AddedSavingsScheme(object sender, EventArgs args);

        // DeletedSavingsScheme
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void DeletedSavingsScheme(object sender, EventArgs args);


        // Sending
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void Sending(object sender, EventArgs args);

		// Sent
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Sent(object sender, EventArgs args);

		// Error
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Error(object sender, EventArgs args);

		// Completed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Completed(object sender, EventArgs args);

		// DepartmentAssociationAdded
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void DepartmentAssociationAdded(object sender, EventArgs args);

		// DepartmentAssociationRemoved
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void DepartmentAssociationRemoved(object sender, EventArgs args);

        // SendingGatewaySubmission
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void SendingGatewaySubmission(object sender, EventArgs args);

        // FinishedSendingGatewaySubmission
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void FinishedSendingGatewaySubmission(object sender, EventArgs args);

        // AddedGatewaySubmission
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void AddedGatewaySubmission(object sender, EventArgs args);

        // DeletedGatewaySubmission
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void DeletedGatewaySubmission(object sender, EventArgs args);

		// Invalidated
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Invalidated(object sender, EventArgs args);

		// MessageAdded
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void MessageAdded(object sender, EventArgs args);

		// MessageRemoved
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void MessageRemoved(object sender, EventArgs args);

		// ActivatedPeriodType
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void ActivatedPeriodType(object sender, EventArgs args);

		// DeactivatedPeriodType
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void DeactivatedPeriodType(object sender, EventArgs args);

		// BlockAdded
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void BlockAdded(object sender, EventArgs args);

		// BlockRemoved
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void BlockRemoved(object sender, EventArgs args);

		// AddedSubcontractor
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void AddedSubcontractor(object sender, EventArgs args);
		
		// DeletedSubcontractor
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void DeletedSubcontractor(object sender, EventArgs args);

		// SubcontractorPaymentScheduleChanged
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void SubcontractorPaymentScheduleChanged(object sender, EventArgs args);

		// LoginStatusChanged
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void LoginStatusChanged(object sender, EventArgs args);

		// AddedEmployeeCodingNoticeAction
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void AddedEmployeeCodingNoticeAction(object sender, EventArgs args);

		// DeletedEmployeeCodingNoticeAction
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void DeletedEmployeeCodingNoticeAction(object sender, EventArgs args);
        
        // WorkItemsPending
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern void WorkItemsPending(object sender, EventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SigningIn
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SigningIn(object sender, EventArgs args);
		
		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SignedIn
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SignedIn(object sender, EventArgs args);
		
		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SignInFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SignInFailed(object sender, SignInFailedEventArgs args);
		
		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SignedOut
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SignedOut(object sender, EventArgs args);
		
		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievingEmployers
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievingEmployers(object sender, EventArgs args);
		
		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievedEmployers
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievedEmployers(object sender, EventArgs args);
		
		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrieveEmployersFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrieveEmployersFailed(object sender, CloudClientErrorEventArgs args);
		
		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_CheckingAvailability
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_CheckingAvailability(object sender, CloudClientEventArgs args);
		
		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_CheckedAvailability
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_CheckedAvailability(object sender, CheckedAvailabilityEventArgs args);
		
		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_CheckAvailabilityFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_CheckAvailabilityFailed(object sender, CloudClientErrorEventArgs args);
		
		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ConnectingEmployer
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ConnectingEmployer(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ConnectedEmployer
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ConnectedEmployer(object sender, ConnectedEmployerEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ConnectEmployerFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ConnectEmployerFailed(object sender, ConnectEmployerFailedEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ValidatingEmployer
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ValidatingEmployer(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ValidatedEmployer
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ValidatedEmployer(object sender, ValidateEmployerEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ValidateEmployerFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ValidateEmployerFailed(object sender, ValidateEmployerFailedEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SynchronisingEmployer
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SynchronisingEmployer(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SynchronisedEmployer
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SynchronisedEmployer(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SynchroniseFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SynchroniseFailed(object sender, SynchroniseFailedEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_DisconnectingEmployer
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_DisconnectingEmployer(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_DisconnectedEmployer
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_DisconnectedEmployer(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_DisconnectEmployerFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_DisconnectEmployerFailed(object sender, CloudClientErrorEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievingBackups
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievingBackups(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievedBackups
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievedBackups(object sender, RetrievedBackupsEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrieveBackupsFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrieveBackupsFailed(object sender, CloudClientErrorEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_DownloadingBackup
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_DownloadingBackup(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_DownloadedBackup
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_DownloadedBackup(object sender, DownloadedBackupEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_DownloadBackupFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_DownloadBackupFailed(object sender, CloudClientErrorEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievingManageAccountUrl
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievingManageAccountUrl(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievedManageAccountUrl
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievedManageAccountUrl(object sender, RetrievedManageAccountUrlEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrieveManageAccountUrlFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrieveManageAccountUrlFailed(object sender, CloudClientErrorEventArgs args);


		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_CreatingDemo
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_CreatingDemo(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_CreatedDemo
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_CreatedDemo(object sender, CreatedDemoEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_CreateDemoFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_CreateDemoFailed(object sender, CloudClientErrorEventArgs args);


		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SendingSuppportRequest
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SendingSuppportRequest(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SentSupportRequest
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SentSupportRequest(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SendSupportRequestFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_SendSupportRequestFailed(object sender, CloudClientErrorEventArgs args);


		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievingUserRequests
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievingUserRequests(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievedUserRequests
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievedUserRequests(object sender, RetrievedUserRequestsEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrieveUserRequestsFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrieveUserRequestsFailed(object sender, CloudClientErrorEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievingUserRequestUrls
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievingUserRequestUrls(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievedUserRequestUrls
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievedUserRequestUrls(object sender, RetrievedUserRequestUrlsEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrieveUserRequestUrlsFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrieveUserRequestUrlsFailed(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievingUserRequestUrl
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievingUserRequestUrl(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievedUserRequestUrl
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrievedUserRequestUrl(object sender, RetrievedUserRequestUrlEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrieveUserRequestUrlFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_RetrieveUserRequestUrlFailed(object sender, CloudClientEventArgs args);


		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ProcessingPayrollEntryRequests
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ProcessingPayrollEntryRequests(object sender, CloudClientEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ProcessedPayrollEntryRequests
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ProcessedPayrollEntryRequests(object sender, ProcessedPadRequestsEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ProcessPayrollEntryRequestsFailed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ProcessPayrollEntryRequestsFailed(object sender, ProcessPadRequestsFailedEventArgs args);

		// Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ProcessedEmployeeRequests
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_BrightPay_Cloud_Client_Async_CloudClient_ProcessedEmployeeRequests(object sender, EventArgs args);

		// Belvovan_UK_BrightPay_Data_AeAccount_WebServiceResponseProcessed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_UK_BrightPay_Data_AeAccount_WebServiceResponseProcessed(object sender, AeWebServiceResponseProcessedEventArgs args);

		// Belvovan_Utilities_LogItem_LogNotification
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_Utilities_LogItem_LogNotification(object sender, EventArgs args);

		// Belvovan_Utilities_OAuth2Client_ProcessingUri
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_Utilities_OAuth2Client_ProcessingUri(object sender, EventArgs args);

		// Belvovan_Utilities_OAuth2Client_ProcessedUri
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_Utilities_OAuth2Client_ProcessedUri(object sender, EventArgs args);

		// Belvovan_Utilities_OAuth2Client_Error
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_Utilities_OAuth2Client_Error(object sender, System.IO.ErrorEventArgs args);

		// Belvovan_UK_BrightPay_Data_AeContributionsSubmission_WebServiceResponseProcessed
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void Belvovan_UK_BrightPay_Data_AeContributionsSubmission_WebServiceResponseProcessed(object sender, AeWebServiceResponseProcessedEventArgs args);

		// ManagedEvent_ManagedObject_PropertyChanged
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void ManagedEvent_ManagedObject_PropertyChanged(object sender, EventArgs args);

		// ManagedEvent_ManagedObject_PropertyChanging
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void ManagedEvent_ManagedObject_PropertyChanging(object sender, EventArgs args);

		// ManagedEvent_AppDomain_UnhandledException
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void ManagedEvent_AppDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args);

		// CollectionChanged
		[MethodImpl(MethodImplOptions.InternalCall)]
		public static extern void CollectionChanged(object sender, EventArgs arg);

		/// <summary>
		/// Nested public delegate types whose return and parameter use object, so any method
		/// returning a reference type fits without a more specific delegate; code outside the class
		/// names them as EventHelper.UniversalFuncA1 and EventHelper.UniversalFuncA2.
		/// </summary>
		public delegate object UniversalFuncA1();
		/// <summary>
		/// One-argument form of UniversalFuncA1; as with any delegate type, a method with an object
		/// parameter and a reference-type return can be bound to it, while a method returning a
		/// value type cannot, because return covariance does not box.
		/// </summary>
		public delegate object UniversalFuncA2(object obj);

		/// <summary>
		/// Explicit interface implementation, callable only through an IEventHelper reference; it
		/// forwards to the static method so the lookup logic exists once, and the instance
		/// contributes nothing to the result.
		/// </summary>
		bool IEventHelper.ObjectSupportsEvent(object obj, string objEventName)
		{
			return ObjectSupportsEvent(obj, objEventName);
		}

		/// <summary>
		/// Reports whether the runtime type of obj exposes a public event with exactly this name,
		/// matched case-sensitively, covering instance and static events and public events
		/// inherited from base classes. A null obj throws NullReferenceException and a null name
		/// throws ArgumentNullException before any answer is given. Unlike
		/// ConfigureStaticEventHandler, a Type argument is not unwrapped here, so passing typeof(X)
		/// tests the events of the Type object itself rather than those declared by X.
		/// </summary>
		public static bool ObjectSupportsEvent(object obj, string objEventName)
		{
			// Get event info
			EventInfo eInfo = obj.GetType().GetEvent(objEventName);

			// A missing event comes back as false instead of an exception, so callers can probe
			// with this method before ConfigureStaticEventHandler, which throws for the same case.
			return (eInfo != null);
		}

		/// <summary>
		/// Also explicit, so code that holds only an IEventHelper reaches the same static path; the
		/// instance carries no fields, so any instance behaves identically.
		/// </summary>
		void IEventHelper.ConfigureStaticEventHandler(object obj, string objEventName, string handlerMethodName, bool attach)
		{
			// A Type passed through this interface method reaches static events the same way the
			// static call does, because obj is forwarded unchanged.
			ConfigureStaticEventHandler(obj, objEventName, handlerMethodName, attach);
		}

		/// <summary>
		/// Subscribes (attach true) or unsubscribes (attach false) the public static method named
		/// handlerMethodName on this class to the event named objEventName. obj is either an
		/// instance, whose runtime type is searched and whose accessor runs against it, or a Type,
		/// whose own events are searched. Each failure to find the event or the method, or to build
		/// the delegate, ends in an exception, so a call never silently does nothing. For example,
		/// obj an instance with a public event Sent, objEventName "Sent", handlerMethodName "Sent"
		/// and attach true adds one delegate to the extern Sent to that instance's Sent event.
		/// </summary>
		public static void ConfigureStaticEventHandler(object obj, string objEventName, string handlerMethodName, bool attach)
		{
			// Get the current method type
			Type currMethodType = MethodBase.GetCurrentMethod().DeclaringType;
			
			// The declaring type of the running method is this class, so every handler name is
			// resolved against the extern methods declared here. DeclaringType is null only for
			// module-level global methods, so this check guards a precondition rather than a case
			// the class itself produces.
			if (currMethodType == null)
				throw new Exception(String.Format("Cannot get handler class type"));

			// Get the control type
			Type objType; 

			// A Type argument selects the events of the type it represents rather than those of
			// System.Type, which is how static events are reached. The same obj, still the Type,
			// is later passed as the Invoke target, and a static accessor ignores its target. A
			// null obj throws NullReferenceException here, before any lookup.
			if (obj is Type)
				objType = (Type)obj;
			else
				objType = obj.GetType();

			// Get event info
			EventInfo eInfo = objType.GetEvent(objEventName);

			// GetEvent with only a name matches public events and compares case-sensitively, so a
			// misspelt name, a name differing only in case, or a non-public event all end in this
			// exception.
			if (eInfo == null)
				throw new Exception(String.Format("Cannot locate event: {0} on object of type : {1}", objEventName, obj.GetType().ToString()));

			// Get the handler method info
			MethodInfo mInfo = currMethodType.GetMethod(handlerMethodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);

			// Static, Public and FlattenHierarchy restrict the search to public static methods of
			// this class plus public static methods inherited from base classes, so the explicit
			// interface members are never candidates. The name must match exactly, including case.
			// ObjectSupportsEvent and ConfigureStaticEventHandler are public static too and can be
			// found by name, but their signatures do not fit an event delegate, so binding them
			// fails at the next step.
			if (mInfo == null)
				throw new Exception(String.Format("Cannot get method info for handler : {0}", handlerMethodName));

			// Create the delegate
			Type handlerType = eInfo.EventHandlerType;
			// The delegate type is taken from the event itself, so the result is exactly what the
			// add and remove accessors accept, and the null target makes it a call to a static
			// method with no bound instance. This overload throws ArgumentException when mInfo
			// cannot bind to that type. For instance, a handler declared with
			// SignInFailedEventArgs cannot bind to an event whose delegate passes plain EventArgs,
			// because the event's parameter type would have to derive from the handler's.
			Delegate handler = Delegate.CreateDelegate(handlerType, null, mInfo);

			if (handler == null)
				throw new Exception(String.Format("Cannot create delegate for handler : {0}", handlerMethodName));

			// Now hook up or unhook up
			MethodInfo aInfo = attach ? eInfo.GetAddMethod() : eInfo.GetRemoveMethod();

            // The accessor is called through reflection because the event is known only by its
            // name. Two delegates to the same static method with no target compare equal, so the
            // fresh delegate built for a detach removes one earlier subscription. Attaching twice
            // subscribes twice, so the native handler then runs twice per raise until it is
            // detached twice. GetAddMethod and GetRemoveMethod return public accessors only. An
            // exception thrown inside an accessor reaches the caller wrapped in
            // TargetInvocationException.
            aInfo.Invoke(obj, new object[] { handler });
        }
	}
}
