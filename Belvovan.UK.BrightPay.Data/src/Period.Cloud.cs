using System.Collections.Generic;
using System.Linq;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The period as the cloud controls see it: the requests users made for it, and the notice its
    /// timeline button shows while any of them is active (neither cancelled nor completed).
    /// </summary>
    public partial class Period : Belvovan.BrightPay.Cloud.Data.IPeriod
    {
        private readonly List<PeriodUserRequest> _userRequests = new List<PeriodUserRequest>();

        IEnumerable<PeriodUserRequest> Belvovan.BrightPay.Cloud.Data.IPeriod.UserRequests => _userRequests;

        int Belvovan.BrightPay.Cloud.Data.IPeriod.NumberOfActiveUserRequests => _userRequests.Count(e => e.Status != UserRequestStatus.Cancelled && e.Status != UserRequestStatus.Completed);

        bool Belvovan.BrightPay.Cloud.Data.IPeriod.IsNotifyActiveUserRequests()
        {
            return ((Belvovan.BrightPay.Cloud.Data.IPeriod)this).NumberOfActiveUserRequests > 0;
        }
    }
}
