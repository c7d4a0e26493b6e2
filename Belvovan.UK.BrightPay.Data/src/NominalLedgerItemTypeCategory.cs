/*
 * Nominal ledger item categories, numbered from Basic = 0: Director is 1 and User is 2.
 */
namespace Belvovan.UK.BrightPay.Data
{
    public enum NominalLedgerItemTypeCategory
    {
        Basic = 0,
        Director,
        User
    }
}
