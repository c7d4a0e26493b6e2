/*
 * Holds the connection state reported for the application: connected, maintenance and offline
 * flags, the signed-in user's name and display name, a message and an environment name.
 */
namespace Belvovan.BrightPay.Cloud.Client.TpmConnector
{
    public class ApplicationConnectionStatus
    {
        public bool Connected { get; set; }
        public bool Maintenance { get; set; }
        public string Username { get; set; }
        public string DisplayName { get; set; }
        public string Message { get; set; }
        public bool Offline { get; set; }
        public string EnvironmentName { get; set; }
    }
}
