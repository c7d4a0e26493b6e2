/*
 * Declares the edit session states and the input and result types passed around PAD request
 * processing.
 */
using System.Collections.Generic;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.BrightPay.Cloud.Client
{
    public enum PayrollEditSessionStateEnum
    {
        Valid,
        Offline,
        SessionForciblyClosed
    }

    public class ProcessPadRequestInput
    {
        public ClientPadRequestModel PadRequest { get; set; }
        public IContext Context { get; set; }
    }

    public class ProcessPadRequestOutput : BaseOutput
    {
        public ProcessPadRequestOutput() : base()
        {
        }
    }

    /// <summary>
    /// Holds a batch outcome, with processed and failed requests listed separately on top of the
    /// result fields inherited from BaseOutput.
    /// </summary>
    public class ProcessPadRequestsResult : BaseOutput
    {
        public List<ClientPadRequestModel> ProcessedRequests { get; set; }
        public List<ClientPadRequestModel> FailedRequests { get; set; }
    }
    
}
