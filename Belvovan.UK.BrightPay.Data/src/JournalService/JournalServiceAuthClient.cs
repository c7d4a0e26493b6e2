using System.Collections.Generic;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data.JournalService
{
    /// <summary>
    /// The vendor token with which the user signed in to the accounting package through the vendor's
    /// journal service, and the option (such as the region) of the package's API it is for.
    /// </summary>
    public class JournalServiceAuthClient : TokenAuthClient
    {
        public JournalServiceAuthClient(NominalLedgerMapping mapping) : base(mapping)
        {
        }

        public string Token
        {
            get { return GetValue(nameof(Token)) as string; }
            set { SetValues(new Dictionary<string, object> { [nameof(Token)] = value }); }
        }
    }
}
