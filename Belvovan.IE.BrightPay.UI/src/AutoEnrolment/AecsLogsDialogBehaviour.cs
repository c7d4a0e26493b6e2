/*
 * Three named options; None, being first, is the default (zero) value.
 */
namespace Belvovan.IE.BrightPay.UI.AutoEnrolment;

public enum AecsLogsDialogBehaviour
{
    None,
    AutoSelectLatestResponseWithRejection,
    AutoSelectLatestResponseWithPayslip,
}
