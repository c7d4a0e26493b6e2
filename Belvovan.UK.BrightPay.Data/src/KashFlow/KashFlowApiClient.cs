/*
 * Journal client that only sets the accounting service name on its base.
 */
namespace Belvovan.UK.BrightPay.Data.KashFlow
{
  internal class KashFlowApiClient : JournalApiClient
  {
    public KashFlowApiClient(NominalLedgerMapping mapping)
      : base(mapping)
    {
      base.ServiceName = "KashFlow";
    }
  }
}
