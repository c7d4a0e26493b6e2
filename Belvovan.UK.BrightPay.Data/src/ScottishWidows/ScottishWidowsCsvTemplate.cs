/*
 * Two CSV template choices; AssistMe, value zero, is the default.
 */
namespace Belvovan.UK.BrightPay.Data.ScottishWidows
{
    public enum ScottishWidowsCsvTemplate
    {
        AssistMe,
        Standard
    }
}
