namespace Belvovan.UK.BrightPay.Data
{
    public partial class AeWebServiceThread
    {
        /// <summary>
        /// The request that started the exchange, while it is in memory.
        /// </summary>
        public AeWebServiceRequest StartRequest { get; internal set; }

        /// <summary>
        /// Stops waiting for the provider: the exchange is complete, and the records its first request sent can be
        /// sent again.
        /// </summary>
        internal void Reset()
        {
            StartRequest?.Reset();
            IsComplete = true;
        }
    }
}
