using System;
using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The state of a mapping while a journal is made and sent: the service's client and what it
    /// listed, the custom lines of this journal, the rounding carried between department shares.
    /// </summary>
    public partial class NominalLedgerMapping
    {
        private JournalApiClient _apiClient;

        private List<NominalAccount> _nominalAccountOptions;

        private Dictionary<String, List<JournalApiDataItem>> _apiDataItemsStore;

        private Dictionary<object, decimal> _currentDelta;

        public List<NominalLedgerCustomItem> CustomItems { get; } = new List<NominalLedgerCustomItem>();

        /// <summary>
        /// True once entries have been made from the mapping.
        /// </summary>
        public bool IsUsed { get; set; }

        /// <summary>
        /// The Attributes column read into a dictionary (the service's sign-in details are kept there).
        /// </summary>
        public Dictionary<string, object> AttributesDictionary { get; set; }

        /// <summary>
        /// Sign-in details stand when other changes are reverted: the service has issued them.
        /// </summary>
        public string[] GetIrrevertablePropertyNames()
        {
            return new[] { nameof(Attributes) };
        }

        void IHasCollectionTracking.InitializeCollectionTracking()
        {
        }
    }
}
