/*
 * Six named states in declared order; Welcome is the zero default.
 */
namespace Belvovan.IE.BrightPay.Controls.Payments;

public enum CreatePaymentsDialogState
{
    Welcome,
    Authenticating,

    Payer,
    Payees,

    Summary,

    SubmitSuccess,
}
