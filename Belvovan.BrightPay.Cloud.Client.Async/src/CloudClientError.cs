using Belvovan.BrightPay.Cloud.Client.Models;

namespace Belvovan.BrightPay.Cloud.Client.Async
{
    /// <summary>
    /// The outcome of a failed cloud call, as shown to the user
    /// </summary>
    public class CloudClientError
    {
        public CloudResult Result { get; private set; }

        public string Message { get; private set; }

        /// <summary>
        /// The service's log entry for the failure, quoted to support
        /// </summary>
        public string ErrorLogID { get; private set; }

        public CloudClientError(BaseOutput output)
        {
            Result = output.Result;
            Message = output.Message;
            ErrorLogID = output.ErrorLogID;
        }
    }
}
