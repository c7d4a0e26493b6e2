/*
 * Five named states; Idle, listed first, is the default (zero) value.
 */
namespace Belvovan.IE.BrightPay.UI;

public enum CertificateHandshakeDialogState
{
    Idle,
    Connecting,
    Success,
    Failed,
    CommunicationError,
}
