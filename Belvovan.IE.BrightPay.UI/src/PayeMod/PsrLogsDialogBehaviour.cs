/*
 * Three options with the same names as AecsLogsDialogBehaviour; None is the default.
 */
namespace Belvovan.IE.BrightPay.UI.PayeMod;

public enum PsrLogsDialogBehaviour
{
    None,
    AutoSelectLatestResponseWithRejection,
    AutoSelectLatestResponseWithPayslip,
}
