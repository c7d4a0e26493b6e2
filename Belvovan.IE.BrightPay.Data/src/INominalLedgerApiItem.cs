/*
 * A ledger item with a settable code and description for the API.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public interface INominalLedgerApiItem : INominalLedgerItem
    {
        string ApiCode { get; set; }
        string ApiDescription { get; set; }
    }
}
