using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Belvovan.BrightPay.Cloud.Vendor.Client;
using Belvovan.UK.BrightPay.Controls.Payments;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.JournalService;
using Belvovan.UK.BrightPay.UI.Payroll.Journals.AccountsIQ;
using Belvovan.UK.BrightPay.UI.Payroll.Journals.FreeAgent;
using Belvovan.UK.BrightPay.UI.Payroll.Journals.KashFlow;
using Belvovan.UK.BrightPay.UI.Payroll.Journals.Twinfield;
using Belvovan.UK.BrightPay.UI.Payroll.Journals.Xero;
using Belvovan.UK.BrightPay.UI.Payroll.Journals.ZohoBooks;
using Belvovan.Utilities.WebServiceConsumer;

namespace Belvovan.UK.BrightPay.UI.Payroll.Journals
{
    /// <summary>
    /// Makes the journal of the closed payslips paid between FromDate and ToDate from a nominal
    /// ledger mapping (the mapping's accounts for each item, and other lines of this journal) and
    /// sends it to the mapping's accounting package: Connect signs in with the target's settings,
    /// lets the user choose the company where there are several and lists the package's accounts;
    /// Send posts the journal, one per pay date.
    /// </summary>
    public partial class CreateJournalDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        public static readonly DependencyProperty FromDateProperty = DependencyProperty.Register(nameof(FromDate), typeof(DateTime), typeof(CreateJournalDialog));

        public static readonly DependencyProperty ToDateProperty = DependencyProperty.Register(nameof(ToDate), typeof(DateTime), typeof(CreateJournalDialog));

        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register(nameof(Status), typeof(string), typeof(CreateJournalDialog));

        public CreateJournalDialog(NominalLedgerMapping mapping, DateTime fromDate, DateTime toDate)
        {
            // The journal takes one line of each item type at least, so a new mapping gets an item of each.
            foreach (NominalLedgerItemType type in Enum.GetValues(typeof(NominalLedgerItemType)))
            {
                if (!mapping.Items.Any(e => e.Type == type && !e.IsVariation))
                    mapping.Items.Add(new NominalLedgerItem { Type = type });
            }
            BasicItems = mapping.Items.Where(e => !e.IsVariation).OrderBy(e => e.Type).ToList();
            VariationItems = mapping.Items.Where(e => e.IsVariation).OrderBy(e => e.Type).ThenBy(e => e.Order).ToList();
            DataContext = mapping;
            FromDate = fromDate;
            ToDate = toDate;

            InitializeComponent();

            _settingsContent.Content = CreateSettingsControl(mapping.Target);
            _connectionGroupBox.Visibility = IsApi ? Visibility.Visible : Visibility.Collapsed;
        }

        public NominalLedgerMapping Mapping => DataContext as NominalLedgerMapping;

        public List<NominalLedgerItem> BasicItems { get; }

        /// <summary>
        /// The mapping's items for one kind of payslip item, each shown with the kind it maps.
        /// </summary>
        public List<NominalLedgerItem> VariationItems { get; }

        public bool IsApi => Mapping.SubmissionMethod == NominalLedgerMappingSubmissionMethod.Api;

        public bool IsFile => !IsApi;

        public DateTime FromDate
        {
            get { return (DateTime)GetValue(FromDateProperty); }
            set { SetValue(FromDateProperty, value); }
        }

        public DateTime ToDate
        {
            get { return (DateTime)GetValue(ToDateProperty); }
            set { SetValue(ToDateProperty, value); }
        }

        public string Status
        {
            get { return (string)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }

        private static FrameworkElement CreateSettingsControl(NominalLedgerMappingTarget target)
        {
            switch (target)
            {
                case NominalLedgerMappingTarget.Kashflow: return new KashFlowJournalSettingsControl();
                case NominalLedgerMappingTarget.AccountsIQ: return new AccountsIQJournalSettingsControl();
                case NominalLedgerMappingTarget.ZohoBooks: return new ZohoBooksJournalSettingsControl();
                case NominalLedgerMappingTarget.Xero: return new XeroJournalSettingsControl();
                case NominalLedgerMappingTarget.FreeAgent: return new FreeAgentJournalSettingsControl();
                case NominalLedgerMappingTarget.Twinfield: return new TwinfieldJournalSettingsControl();
                default: return null;
            }
        }

        /// <summary>
        /// Stores what the target's settings control holds; false (with the reason shown) when it is not valid.
        /// </summary>
        private bool SaveSettings()
        {
            string message = null;
            switch (_settingsContent.Content)
            {
                case KashFlowJournalSettingsControl kashFlow:
                    if (!kashFlow.ValidateSettings(out message)) break;
                    kashFlow.SaveSettings();
                    return true;
                case AccountsIQJournalSettingsControl accountsIQ:
                    if (!accountsIQ.ValidateSettings(out message)) break;
                    accountsIQ.SaveSettings();
                    return true;
                case ZohoBooksJournalSettingsControl zohoBooks:
                    if (!zohoBooks.ValidateSettings(out message)) break;
                    return true;
                default:
                    return true;
            }
            Status = message;
            return false;
        }

        /// <summary>
        /// The vendor's journal service asks the user to sign in to the package in a browser window.
        /// </summary>
        private void PrepareClient()
        {
            if (!(Mapping.ApiClient is JournalServiceApiClient client)) return;
            client.VendorClient.EmployerIdentifier = Entities?.Employer?.Guid;
            client.VendorClient.ExternalAuthenticationCallback = url => Dispatcher.Invoke(() =>
            {
                VendorServiceAuthDialog authDialog = null;
                bool isEnded = false;
                Action<string> evaluate = address =>
                {
                    try
                    {
                        if (isEnded || client.VendorClient.EvaluateExternalAuthUrl(address) != VendorServiceExternalAuthStateEnum.AuthenticationComplete) return;
                    }
                    catch (VendorServiceException exception)
                    {
                        Status = exception.Message;
                    }
                    isEnded = true;
                    authDialog.Close();
                };
                authDialog = new VendorServiceAuthDialog(url, client.VendorClient.Config.ExternalAuthBrowserWidth, client.VendorClient.Config.ExternalAuthBrowserHeight, evaluate, evaluate, client.TraceLine) { Owner = this };
                authDialog.ShowDialog();
            });
        }

        private void Connect_Click(object sender, RoutedEventArgs args)
        {
            if (!SaveSettings()) return;
            PrepareClient();
            JournalApiRequest companiesRequest = Mapping.GetCompaniesApiRequest();
            Send(new[] { companiesRequest }, () =>
            {
                if (companiesRequest != null && new JournalApiOptionsDialog(Mapping) { Owner = this }.ShowDialog() != true) return;
                // The accounts are those of the company chosen, listed again on each connection.
                Mapping.NominalAccountOptions = null;
                Send(Mapping.GetNominalAccountApiRequests(), () => Status = string.Format("{0} accounts listed.", Mapping.NominalAccountOptions?.Count ?? 0));
            });
        }

        private void Preview_Click(object sender, RoutedEventArgs args)
        {
            List<JournalEntry> entries = Mapping.GetJournalEntries(Entities, FromDate, ToDate);
            _previewGrid.ItemsSource = entries;
            Status = string.Format("{0} lines: debits {1:N2}, credits {2:N2}.", entries.Count, entries.Where(e => !e.IsCredit).Sum(e => e.Amount), entries.Where(e => e.IsCredit).Sum(e => e.Amount));
        }

        private void Send_Click(object sender, RoutedEventArgs args)
        {
            if (!SaveSettings()) return;
            PrepareClient();
            List<JournalEntry> entries = Mapping.GetJournalEntries(Entities, FromDate, ToDate);
            _previewGrid.ItemsSource = entries;
            List<JournalApiRequest> requests = Mapping.GetSendJournalEntriesRequests(entries, null);
            if (requests == null || requests.Count == 0 || requests.Any(e => e == null))
            {
                Status = entries.Count == 0 ? "There are no closed payslips paid in these dates." : "The journal cannot be sent: check the connection settings.";
                return;
            }
            Send(requests, () => Status = "The journal has been sent.");
        }

        /// <summary>
        /// Sends the requests one after another through the mapping's client (nulls, which a builder
        /// gives when it cannot make its request, are left out); after the last is accepted, done runs.
        /// A request that fails stops the rest and shows its error.
        /// </summary>
        private void Send(IEnumerable<JournalApiRequest> requests, Action done)
        {
            JournalApiClient client = Mapping.ApiClient;
            if (client == null) return;
            client.Requests.Clear();
            client.Requests.AddRange((requests ?? Enumerable.Empty<JournalApiRequest>()).Where(e => e != null));
            SendNext(client, done);
        }

        private void SendNext(JournalApiClient client, Action done)
        {
            if (client.Requests.Count == 0)
            {
                done();
                return;
            }
            JournalApiRequest request = client.Requests[0];
            client.Requests.RemoveAt(0);
            Status = request.Description;
            request.Completed += (sender, args) =>
            {
                ApiResponse response = ((ApiRequest)request).Response;
                if (response?.Status != ApiRequestStatus.Accepted || response.Error != null)
                {
                    client.Requests.Clear();
                    Status = response?.Error ?? "The request failed.";
                    return;
                }
                SendNext(client, done);
            };
            request.Send(true);
        }
    }
}
