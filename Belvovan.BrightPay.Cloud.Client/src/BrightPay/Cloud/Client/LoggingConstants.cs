/*
 * Event log source name plus separate event IDs for client entries and cloud-service entries.
 */
namespace Belvovan.BrightPay.Cloud.Client
{
    public class LoggingConstants
    {
        public const string EventLogSourceName = "BrightPay-Cloud";

        public const int BrightPayClientLogEventID = 1001;

        public const int CloudServiceEventID = 1002;
    }
}
