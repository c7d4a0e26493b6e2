using System;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Raised by a pension account or contributions submission when a pension provider's web
    /// service has answered one of its requests. The requests themselves (OriginalRequest,
    /// LatestRequest) belong to the pension web service classes, which are not in this build.
    /// </summary>
    public class AeWebServiceResponseProcessedEventArgs : EventArgs
    {
    }
}
