/*
 * Two CSV template choices; Assessment, value zero, is the default.
 */
namespace Belvovan.UK.BrightPay.Data.Salvus
{
    public enum SalvusCsvTemplate
    {
        Assessment,
        SecureUpload
    }
}
