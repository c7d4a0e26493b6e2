/*
 * Three named states; Retrieving is listed first, so it is the default.
 */
namespace Belvovan.IE.BrightPay.UI.AutoEnrolment;

public enum RetrieveAepnsDialogState
{
    Retrieving,
    RetrieveCommunicationError,
    RetrieveValidationError,
}
