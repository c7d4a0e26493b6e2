/*
 * Internal hooks that receive the Entities context before and after a revert.
 */
namespace Belvovan.IE.BrightPay.Data
{
    internal interface IOnReverting
    {
        void OnReverting(Entities entities);
        void OnReverted(Entities entities);
    }
}
