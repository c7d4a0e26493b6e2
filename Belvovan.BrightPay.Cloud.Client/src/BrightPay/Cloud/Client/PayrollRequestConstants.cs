/*
 * Default poll and upload periods for payroll request processing.
 */
namespace Belvovan.BrightPay.Cloud.Client
{
    public class PayrollRequestConstants
    {
        public const int DefaultPollPeriod = 300;
        public const int DefaultUploadPeriod = 15;
    }
}
