/*
 * Edits the AccountsIQ settings of a nominal ledger mapping: the company ID, user key and API
 * region. When the DataContext changes, the BoundDataContext callback sets Mapping, which copies
 * the stored credentials into CompanyID and UserKey and drops the cached client.
 * ApplyTargetOptionDefaults then makes sure a known region is stored. SelectedRegion reads and
 * writes the client's TargetApiOption and raises PropertyChanged so bindings refresh, and
 * SaveSettings writes the credentials back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.AccountsIQ;

namespace Belvovan.UK.BrightPay.UI.Payroll.Journals.AccountsIQ
{
    /// <summary>
    /// One entry in the region list: RegionCode is the value stored on the client, and RegionName
    /// is the text shown.
    /// </summary>
    public class AccountsIQRegionOption
    {
        public string RegionCode { get; set; }
        public string RegionName { get; set; }
    }

    /// <summary>
    /// Interaction logic for AccountsIQJournalSettingsControl.xaml
    /// </summary>
    public partial class AccountsIQJournalSettingsControl : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        protected NominalLedgerMapping Mapping
        {
            get { return _mapping; }
            // Clearing the cached client makes the next Client read build one from the new
            // mapping. Credentials are copied only when the mapping yields an AccountsIQ token
            // client; otherwise CompanyID and UserKey keep their earlier values.
            set
            {
                _mapping = value;
                _client = null;
                if (_mapping != null)
                {
                    AccountsIQTokenAuthClient client = _mapping.CreateTokenAuthClient() as AccountsIQTokenAuthClient;
                    if (client != null)
                    {
                        CompanyID = client.CompanyID;
                        UserKey = client.UserKey;
                    }
                }
            }
        }
        private NominalLedgerMapping _mapping;

        private AccountsIQTokenAuthClient _client;
        /// <summary>
        /// Requires the mapping's token client to be an AccountsIQTokenAuthClient, because the
        /// direct cast throws otherwise. The client is cached until the mapping is set again.
        /// </summary>
        private AccountsIQTokenAuthClient Client { get { return _client ?? (_client = (AccountsIQTokenAuthClient)Mapping.CreateTokenAuthClient()); } }

        private List<AccountsIQRegionOption> _regionOptions;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public static readonly DependencyProperty CompanyIDProperty = DependencyProperty.Register(
            "CompanyID", typeof(string), typeof(AccountsIQJournalSettingsControl));
        public string CompanyID
        {
            get { return (string)GetValue(CompanyIDProperty); }
            set { SetValue(CompanyIDProperty, value); }
        }

        public static readonly DependencyProperty UserKeyProperty = DependencyProperty.Register(
            "UserKey", typeof(string), typeof(AccountsIQJournalSettingsControl));
        public string UserKey
        {
            get { return (string)GetValue(UserKeyProperty); }
            set { SetValue(UserKeyProperty, value); }
        }

        /// <summary>
        /// The constructor binds this to the control's own DataContext, so its callback runs
        /// whenever the DataContext is replaced, whatever its type.
        /// </summary>
        public static readonly DependencyProperty BoundDataContextProperty = DependencyProperty.Register(
            "BoundDataContext", typeof(object), typeof(AccountsIQJournalSettingsControl), new PropertyMetadata(null, OnBoundDataContextChanged));
        private static void OnBoundDataContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AccountsIQJournalSettingsControl element = d as AccountsIQJournalSettingsControl;
            if (element != null)
            {
                // Mapping must be set first because it resets the cached client, so the defaults
                // are applied to the new mapping's client. A DataContext of another type sets
                // Mapping to null.
                element.Mapping = e.NewValue as NominalLedgerMapping;
                element.ApplyTargetOptionDefaults();
            }
        }

        public AccountsIQJournalSettingsControl()
        {
            InitializeComponent();

            // Bind to DataContext for any type
            SetBinding(BoundDataContextProperty, new Binding());
        }

        /// <summary>
        /// Only changes the fields on screen; nothing is stored until SaveSettings.
        /// </summary>
        public void UseTestCredentials(bool value)
        {
            if (value)
            {
                CompanyID = "YOUR_TEST_COMPANY_ID";
                UserKey = "YOUR_TEST_USER_KEY";
            }
            else
            {
                CompanyID = "";
                UserKey = "";
            }
        }

        /// <summary>
        /// Uses a new client from the mapping rather than the cached Client, and saves only
        /// CompanyID and UserKey. Nothing is saved if the mapping's client is not an AccountsIQ
        /// token client.
        /// </summary>
        public void SaveSettings()
        {
            AccountsIQTokenAuthClient client = _mapping.CreateTokenAuthClient() as AccountsIQTokenAuthClient;
            if (client != null) { client.SaveCredentials(CompanyID, UserKey); }
        }

        public List<AccountsIQRegionOption> RegionOptions => _regionOptions ?? (_regionOptions = new List<AccountsIQRegionOption> {
            new AccountsIQRegionOption(){RegionCode = "uk1", RegionName = "UK region 1"},
            new AccountsIQRegionOption(){RegionCode = "eu1", RegionName = "EU region 1"},
            new AccountsIQRegionOption(){RegionCode = "eu2", RegionName = "EU region 2"},
        });

        /// <summary>
        /// The getter can store a default region as a side effect. The setter stores the code and
        /// raises PropertyChanged only when the mapping targets AccountsIQ; otherwise the value is
        /// dropped.
        /// </summary>
        public AccountsIQRegionOption SelectedRegion
        {
            get { return GetRegionOptionFromStore(); }
            set
            {
                if (Mapping.Target == NominalLedgerMappingTarget.AccountsIQ && Client != null)
                {
                    Client.TargetApiOption = value.RegionCode;
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("SelectedRegion"));
                }
            }
        }

        /// <summary>
        /// A stored "eu2" returns the EU region 2 entry. A blank or unknown code such as "xx" falls
        /// back to the first entry and stores "uk1". Returns null when there is no mapping or it
        /// targets another ledger.
        /// </summary>
        private AccountsIQRegionOption GetRegionOptionFromStore()
        {
            AccountsIQRegionOption result = null;
            if (Mapping != null && Mapping.Target == NominalLedgerMappingTarget.AccountsIQ && Client != null)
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

        /// <summary>
        /// Checks only that a non-empty region string is stored; the credentials are not checked.
        /// </summary>
        public bool ValidateSettings(out string message)
        {
            message = null;
            if (string.IsNullOrEmpty(Client?.TargetApiOption as string))
            {
                message = "Please select your AccountsIQ region.";
                return false;
            }
            return true;
        }

        public void ApplyTargetOptionDefaults()
        {
            if (Mapping != null && Mapping.Target == NominalLedgerMappingTarget.AccountsIQ && Client != null)
            {
                // A missing or unknown code selects the first region. A known code is reassigned
                // to its own entry, which writes it back and raises PropertyChanged, so the picker
                // shows the stored value.
                if (!RegionOptions.Any(r => r.RegionCode == Client.TargetApiOption as string))
                {
                    SelectedRegion = RegionOptions.First();
                }
                else
                {
                    SelectedRegion = RegionOptions.FirstOrDefault(r => r.RegionCode == Client.TargetApiOption as string);
                }
            }
        }
    }
}
