/*
 * Three message kinds from zero; Enrolment is the default value.
 */
namespace Belvovan.UK.BrightPay.Data.SmartPension
{
    public enum SmartPensionMessageType
    {
        Enrolment,
        Contributions,
        GetCompany
    }
}
