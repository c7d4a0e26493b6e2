using Belvovan.BrightPay.Cloud.Client.Models;

namespace Belvovan.BrightPay.Cloud.Client.Async
{
    /// <summary>
    /// Defines the event arguments passed to the CloudClient events raised when a call fails
    /// </summary>
    public class CloudClientErrorEventArgs : CloudClientEventArgs
    {
        /// <summary>
        /// Gets the error reported by the service
        /// </summary>
        public CloudClientError Error { get; private set; }

        /// <summary>Initializes a new instance of the <see cref="CloudClientErrorEventArgs"/> class.</summary>
        /// <param name="output">The response output.</param>
        /// <param name="identity">The client generated identity.</param>
        public CloudClientErrorEventArgs(BaseOutput output, string identity) : base(identity)
        {
            Error = new CloudClientError(output);
        }
    }
}
