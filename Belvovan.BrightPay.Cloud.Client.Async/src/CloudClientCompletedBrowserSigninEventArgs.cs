/*
 * Data carried when a browser sign-in completes: the cloud client's completion output.
 */
using Belvovan.BrightPay.Cloud.Client.Models;

namespace Belvovan.BrightPay.Cloud.Client.Async
{
    public class CloudClientCompletedBrowserSigninEventArgs
    {
        public ClientCompleteBrowserSigninOutput Output { get; set; }
    }
}
