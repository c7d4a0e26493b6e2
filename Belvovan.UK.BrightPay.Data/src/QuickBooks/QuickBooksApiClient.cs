/*
 * Journal API client for a nominal ledger mapping, reporting its service name as QuickBooks
 * Online.
 */
namespace Belvovan.UK.BrightPay.Data.QuickBooks
{
    public class QuickBooksApiClient : JournalApiClient
    {
        public QuickBooksApiClient(NominalLedgerMapping mapping) : base(mapping)
        {
            ServiceName = "QuickBooks Online";
        }
    }
}
