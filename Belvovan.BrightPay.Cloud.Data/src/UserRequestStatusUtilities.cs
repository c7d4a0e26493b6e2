/*
 * Converts an integer workflow request state into the matching UserRequestStatus.
 */
namespace Belvovan.BrightPay.Cloud.Data
{
   public static class UserRequestStatusUtilities
   {
      /// <summary>
      /// For example, 4 gives ReadyForDownload and -1 gives RejectionReceived. Values such as 0 or
      /// 6 match no test and fall through.
      /// </summary>
      public static UserRequestStatus FromWorkflowRequestState(int workflowRequestState)
      {
         if (workflowRequestState == 3)
            return UserRequestStatus.ApprovalReceived;
         if (workflowRequestState == 5) return UserRequestStatus.Completed;
         if (workflowRequestState == -2) return UserRequestStatus.Failed;
         if (workflowRequestState == 1)
            return UserRequestStatus.WaitingForResponse;
         if (workflowRequestState == 4)
            return UserRequestStatus.ReadyForDownload;
         if (workflowRequestState == 2)
            return UserRequestStatus.DataReceived;
         if (workflowRequestState == -1)
            return UserRequestStatus.RejectionReceived;
         // Any state other than -2, -1, 1, 2, 3, 4 or 5 ends here.
         return UserRequestStatus.NotApplicable;
      }
   }
}
