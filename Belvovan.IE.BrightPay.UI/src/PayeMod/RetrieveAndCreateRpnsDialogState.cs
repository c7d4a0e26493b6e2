namespace Belvovan.IE.BrightPay.UI.PayeMod;

/// <summary>
/// Seven named states; Retrieving is the zero default, and reordering members changes each one's
/// integer value.
/// </summary>
public enum RetrieveAndCreateRpnsDialogState
{
    Retrieving,
    RetrieveCommunicationError,
    RetrieveValidationError,
    PromptCreate,
    Creating,
    CreateCommunicationError,
    CreateValidationError,
}
