namespace Belvovan.BrightPay.Cloud.Data
{
   /// <summary>
   ///    The state of a user request. NotApplicable is the zero value a new request starts with
   ///    (see UserRequestStatusUtilities.FromWorkflowRequestState for the states the workflow reports).
   /// </summary>
   public enum UserRequestStatus
   {
      NotApplicable = 0,
      Pending,
      Sent,
      WaitingForResponse,
      DataReceived,
      ApprovalReceived,
      RejectionReceived,
      Rejected,
      ReadyForDownload,
      FileDownloaded,
      FileUploaded,
      Completed,
      Failed,
      Cancelled
   }
}
