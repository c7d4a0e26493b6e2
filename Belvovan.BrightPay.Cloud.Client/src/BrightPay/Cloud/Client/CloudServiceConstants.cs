/*
 * Holds the 8192 size limit for client error payloads.
 */
namespace Belvovan.BrightPay.Cloud.Client
{
    public class CloudServiceConstants
    {
        public const int MaxClientErrorPayloadSize = 8192;
    }
}
