namespace Belvovan.IE.BrightPay.UI.Revenue;

/// <summary>
/// Five named states; Idle is listed first, so it is the default.
/// </summary>
public enum ReturnLookupControlState
{
    Idle,
    Retrieving,
    Retrieved,
    RetrieveCommunicationError,
    RetrieveValidationError,
}
