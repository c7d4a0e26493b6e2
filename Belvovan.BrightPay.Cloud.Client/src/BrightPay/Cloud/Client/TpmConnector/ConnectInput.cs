/*
 * Carries the values sent when connecting: username, password and customer ID, plus the two-factor
 * action, code delivery option, verification code and completed stamp.
 */
namespace Belvovan.BrightPay.Cloud.Client.TpmConnector
{
    public class ConnectInput
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string CustomerID { get; set; }
        public string TwoFactorAction { get; set; }
        public string TwoFactorSendCodeOption { get; set; }
        public string TwoFactorVerificationCode { get; set; }
        public string TwoFactorCompletedStamp { get; set; }
    }
}
