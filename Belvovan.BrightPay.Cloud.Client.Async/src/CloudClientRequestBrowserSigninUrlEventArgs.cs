/*
 * Data carried when a browser sign-in URL is requested: the cloud client's output.
 */
using Belvovan.BrightPay.Cloud.Client.Models;

namespace Belvovan.BrightPay.Cloud.Client.Async
{
    public class CloudClientRequestBrowserSigninUrlEventArgs
    {
        public ClientRequestBrowserSigninUrlOutput Output { get; set; }
    }
}
