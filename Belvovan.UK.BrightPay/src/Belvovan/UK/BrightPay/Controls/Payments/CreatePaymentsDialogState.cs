namespace Belvovan.UK.BrightPay.Controls.Payments;

/// <summary>
/// The steps of the create payments dialog, in order; Welcome is the default of an unassigned field.
/// </summary>
public enum CreatePaymentsDialogState
{
    Welcome,
    Authenticating,

    Payer,
    Payees,

    Summary,

    SubmitSuccess,
}
