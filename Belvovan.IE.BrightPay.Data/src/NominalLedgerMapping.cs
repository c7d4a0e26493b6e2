using System.Collections.Generic;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class NominalLedgerMapping
    {
        /// <summary>
        /// The Attributes column read into a dictionary (the accounting service's sign-in tokens are
        /// kept there), kept until the column is written again.
        /// </summary>
        public Dictionary<string, object> AttributesDictionary { get; set; }
    }
}
