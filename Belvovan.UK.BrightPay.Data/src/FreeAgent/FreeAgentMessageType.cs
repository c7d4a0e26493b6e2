/*
 * Internal enum with one member, Request, whose value is zero.
 */
namespace Belvovan.UK.BrightPay.Data.FreeAgent
{
    internal enum FreeAgentMessageType
    {
        Request
    }
}
