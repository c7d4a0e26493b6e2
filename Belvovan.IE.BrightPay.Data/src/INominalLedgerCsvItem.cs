/*
 * A ledger item with a settable code and description for CSV.
 */
namespace Belvovan.IE.BrightPay.Data
{
    public interface INominalLedgerCsvItem : INominalLedgerItem
    {
        string CsvCode { get; set; }
        string CsvDescription { get; set; }
    }
}
