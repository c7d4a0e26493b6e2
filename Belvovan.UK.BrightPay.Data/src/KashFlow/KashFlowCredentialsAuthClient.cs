/*
 * Credentials client for the accounting service that only passes the mapping to its base.
 */
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data.KashFlow
{
  public sealed class KashFlowCredentialsAuthClient : CredentialsAuthClient
  {
    public KashFlowCredentialsAuthClient(NominalLedgerMapping mapping) : base( mapping)
    {
    }
  }
}
