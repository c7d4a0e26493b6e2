/*
 * Names where a new employer's details come from: `None` or `P35`.
 */
namespace Belvovan.UK.BrightPay.UI.Employers
{
    internal enum NewEmployerSource
    {
        None,
        P35
    }
}
