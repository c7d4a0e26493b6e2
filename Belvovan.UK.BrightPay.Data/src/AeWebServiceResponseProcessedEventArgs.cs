using System;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Raised by a pension account or contributions submission when a pension provider's web
    /// service has answered one of its requests: the request that started the exchange, and the
    /// one just answered.
    /// </summary>
    public class AeWebServiceResponseProcessedEventArgs : EventArgs
    {
        public AeWebServiceResponseProcessedEventArgs(AeWebServiceRequest originalRequest, AeWebServiceRequest latestRequest)
        {
            OriginalRequest = originalRequest;
            LatestRequest = latestRequest;
        }

        public AeWebServiceRequest OriginalRequest { get; }

        public AeWebServiceRequest LatestRequest { get; }
    }
}
