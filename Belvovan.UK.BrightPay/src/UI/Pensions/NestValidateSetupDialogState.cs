/*
 * States of a NEST setup validation dialog: loading, polling, loaded or an error.
 */
namespace Belvovan.UK.BrightPay.UI.Pensions
{
    public enum NestValidateSetupDialogState
    {
        Loading,
        Polling,
        Loaded,
        AuthenticationError,
        Error
    }
}
