/*
 * Lets the user pick the Zoho Books region for a nominal ledger mapping, stored as the journal
 * service client's TargetApiOption. Mapping is read straight from the DataContext. The client is
 * created from it on first use and then kept. SelectedRegion reads and writes the stored option
 * and raises PropertyChanged. ApplyTargetOptionDefaults stores the first region when the stored
 * code matches none, and ValidateSettings reports a missing region.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.JournalService;

namespace Belvovan.UK.BrightPay.UI.Payroll.Journals.ZohoBooks
{
    public class ZohoRegionOption
    {
        public string RegionCode { get; set; }
        public string RegionName { get; set; }
    }

    /// <summary>
    /// Interaction logic for ZohoBooksJournalSettingsControl.xaml
    /// </summary>
    public partial class ZohoBooksJournalSettingsControl : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        protected NominalLedgerMapping Mapping { get { return DataContext as NominalLedgerMapping; } }

        private JournalServiceAuthClient _client;
        /// <summary>
        /// Nothing clears this cache, so a later change of DataContext still uses the first client
        /// created.
        /// </summary>
        private JournalServiceAuthClient Client { get { return _client ?? (_client = Mapping.CreateServiceTokenAuthClient()); } }

        private List<ZohoRegionOption> _regionOptions;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public List<ZohoRegionOption> RegionOptions => _regionOptions ?? (_regionOptions = new List<ZohoRegionOption> {
            new ZohoRegionOption(){RegionCode = "eu", RegionName = "EU (zoho.eu domain)"},
            new ZohoRegionOption(){RegionCode = "com", RegionName = "US (zoho.com domain)"}
        });

        public ZohoBooksJournalSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The setter stores the code and raises PropertyChanged only when the mapping targets Zoho
        /// Books; otherwise the chosen value is dropped.
        /// </summary>
        public ZohoRegionOption SelectedRegion
        {
            get { return GetRegionOptionFromStore(); }
            set
            {
                if (Mapping.Target == NominalLedgerMappingTarget.ZohoBooks && Client != null)
                {
                    Client.TargetApiOption = value.RegionCode;
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("SelectedRegion"));
                }
            }
        }

        /// <summary>
        /// A stored "com" returns the US entry. A blank or unmatched code falls back to the first
        /// entry and stores "eu" on the client, so reading SelectedRegion can change the stored
        /// value. Returns null for other targets.
        /// </summary>
        private ZohoRegionOption GetRegionOptionFromStore()
        {
            ZohoRegionOption result = null;
            if (Mapping.Target == NominalLedgerMappingTarget.ZohoBooks && Client != null)
            {
                string storedRegionCode = Client.TargetApiOption as string;
                if (!string.IsNullOrWhiteSpace(storedRegionCode))
                {
                    result = RegionOptions.FirstOrDefault(o => o.RegionCode == storedRegionCode);
                }

                // Fallback to first region option on null result, set/store value
                if (result == null)
                {
                    result = RegionOptions.First();
                    Client.TargetApiOption = result.RegionCode;
                }
            }
            return result;
        }

        public bool ValidateSettings(out string message)
        {
            message = null;
            if (string.IsNullOrEmpty(Client?.TargetApiOption as string))
            {
                message = "Please select your Zoho Books region.";
                return false;
            }
            return true;
        }

        public void ApplyTargetOptionDefaults()
        {
            if (Mapping.Target == NominalLedgerMappingTarget.ZohoBooks && Client != null)
            {
                // Only an unmatched code is replaced with the first region; a valid stored code is
                // left as it is and raises no change notification.
                if (!RegionOptions.Any(r => r.RegionCode == Client.TargetApiOption as string))
                {
                    SelectedRegion = RegionOptions.First();
                }
            }
        }
    }
}
