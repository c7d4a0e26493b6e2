/*
 * Names two command types and the lowercase true and false strings that pair with them as text.
 */
namespace Belvovan.BrightPay.Cloud.Common.Constants
{
    public class SendCommandTypes
    {
        public const string EnableSelfService = "enable-self-service";
        public const string SendPayslipAlerts = "send-payslip-alerts";
    }

    public class SendCommandValues
    {
        /// <summary>
        /// Lowercase, unlike bool.ToString(), which gives True and False.
        /// </summary>
        public const string True = "true";
        public const string False = "false";
    }
}
