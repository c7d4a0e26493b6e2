/*
 * Declares three choices; Auto is listed first, so it is zero and the default of any unset value.
 */
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
    public enum ClosePayslipsDialogFpsAction
    {
        Auto,
        Include,
        Exclude
    }
}
