/*
 * Creates a BrightPayCloudClient, applies the given configuration to it and returns it as an
 * IBrightPayCloudClient.
 */
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Common.Services;

namespace Belvovan.BrightPay.Cloud.Client
{
    public class CloudClientFactory
    {
        public static IBrightPayCloudClient CreateClient(CloudClientConfiguration cloudConfig)
        {
            var client = new BrightPayCloudClient();
            client.SetConfiguration(cloudConfig);

            return client;
        }
    }
}
