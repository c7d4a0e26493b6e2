using System.Collections.Generic;

namespace Belvovan.BrightPay.Cloud.Data
{
   /// <summary>
   ///    A pay period as the cloud controls see it: the user requests made for it.
   /// </summary>
   public interface IPeriod
   {
      IEnumerable<PeriodUserRequest> UserRequests { get; }

      int NumberOfActiveUserRequests { get; }

      /// <summary>
      ///    Whether the period shows a notice for its active user requests.
      /// </summary>
      bool IsNotifyActiveUserRequests();
   }
}
