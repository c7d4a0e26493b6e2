/*
 * Dispatches journal API work for this mapping by its Target: the authorization method, the cached
 * API client, the auth clients, and the request lists for nominal accounts, companies, agent
 * authorization and posting journal entries. Each request builder casts ApiClient to the client
 * type that the ApiClient getter creates for the same Target, so the two switches must stay in
 * step. Helper methods build variation items, with departmental fallbacks when tracking, and
 * choose tracking option names from primary departments. RoundDynamicDepartmentalValue carries
 * rounding remainders per key in _currentDelta across calls. Setting NominalAccountOptions runs
 * ResetInvalidItems, which clears or deletes items whose API code is no longer offered.
 */
namespace Belvovan.UK.BrightPay.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Entity.Core;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Xml.Serialization;
    using Belvovan.Utilities;
    using Belvovan.UK.Workings;
    using Belvovan.UK.BrightPay.Data.Sage;
    using Belvovan.UK.BrightPay.Data.FreeAgent;
    using Belvovan.UK.BrightPay.Data.AccountsIQ;
    using Belvovan.UK.BrightPay.Data.KashFlow;
    using Belvovan.UK.BrightPay.Data.Twinfield;

    public partial class NominalLedgerMapping : EntityObject, IHasCollectionTracking, INotifyAfterAdded, INotifyAfterDeleted, IWithAttributes, IWithAttributesProtected, IWithIrrevertableProperties
    {
        /// <summary>
        /// A null collection or entry is silently ignored. Returns the entry.
        /// </summary>
        private static JournalEntry AddEntry(ICollection<JournalEntry> entries, JournalEntry entry)
        {
            // When the collection or the entry is null nothing is added, but the entry is still
            // returned, so a caller can use the result whether or not it was stored.
            if (entries == null || entry == null) return entry;
            entries.Add(entry);
            return entry;
        }

        private NominalLedgerItem GetBasicNominalLedgerItem(NominalLedgerItemType type)
        {
            // The basic item is the first non-variation item of the type, or null when there is
            // none.
            return Items.FirstOrDefault(e => e.Type == type && !e.IsVariation);
        }

        private List<NominalLedgerItem> GetVariationItems(Payslip payslip, NominalLedgerItemType type)
        {            
            // Only variations with a non-empty Code are kept, and they are sorted by Order.
            var items = Items.Where(e => e.Type == type && e.IsVariation && !String.IsNullOrEmpty(e.Code)).OrderBy(e => e.Order).ToList();
            // With tracking on and more than one department association on the payslip, one
            // fallback variation is added for each non-primary association, copying codes and
            // descriptions from the basic item.
            if (IsTracking && payslip.DepartmentAssociations.Count > 1)
            {
                var basic = GetBasicNominalLedgerItem(type);
                // New fallback orders follow the highest existing order: orders 1, 2 and 5 give
                // new items 6, 7 and so on, and an empty list starts at 1.
                var order = items.Count > 0 ? items.Max(e => e.Order) + 1 : 1;
                foreach (var association in payslip.DepartmentAssociations.Where(e => !e.IsPrimary))
                {
                    // The fallback item goes only into the returned list, not into Items. It is
                    // flagged IsFallback and carries the current SubmissionMethod in its detached
                    // property.
                    items.Add(new NominalLedgerItem()
                    {
                        DetachedNominalLedgerMappingSubmissionMethod = SubmissionMethod,
                        Type = type,
                        IsVariation = true,
                        ApiCode = basic.ApiCode,
                        ApiDescription = basic.ApiDescription,
                        CsvCode = basic.CsvCode,
                        CsvDescription = basic.CsvDescription,
                        DepartmentId = association.DepartmentId,
                        Order = order++,
                        IsFallback = true
                    });
                }
            }
            return items;
        }


        private void SetTrackingOptionNameFromItems(String currentTrackingOptionName, IEnumerable<IStatementItemWithDepartmentAssociations> items, ref String variationTrackingOptionName)
        {
            // Nothing changes unless tracking is on and a current tracking option name is given.
            if (IsTracking && !String.IsNullOrEmpty(currentTrackingOptionName))
            {
                var trackingOptionNames = items.Select(e => GetTrackingOptionName(e)).Distinct().ToList();
                // The ref value is overwritten only when every item has the same
                // primary-department name and it differs ordinally from the current one. For
                // example, "Sales" and "Sales" against current "Admin" give "Sales", while "Sales"
                // and "Admin" leave it unchanged. An item with no primary department adds a null
                // name, which counts as a distinct value.
                if (trackingOptionNames.Count == 1 && !String.Equals(trackingOptionNames[0], currentTrackingOptionName, StringComparison.Ordinal))
                {
                    variationTrackingOptionName = trackingOptionNames[0];
                }
            }
        }

        private String GetTrackingOptionName(Payslip payslip)
        {
            // Returns null when tracking is off or when the payslip has no primary department.
            if (!IsTracking) return null;
            return payslip.GetPrimaryDepartment()?.Name;
        }

        private String GetTrackingOptionName(IStatementItemWithDepartmentAssociations item)
        {
            if (!IsTracking) return null;
            return item.GetPrimaryDepartment()?.Name;
        }

        /// <summary>
        /// Returns a department ID of a department that is fully weighted in all items.
        /// </summary>
        /// <returns>A nullable ID value.</returns>
        private Int64? GetSingleFullyWeightedDepartmentId(IEnumerable<IStatementItemWithDepartmentAssociations> items)
        {
            // Gathers every department that has a weighting of exactly 1 in any item, without
            // duplicates. An ID is returned only when exactly one such department exists across
            // the whole set.
            var departmentIds = items.SelectMany(e => e.DepartmentAssociations.Where(f => f.Weighting == Decimal.One)).Select(e => e.DepartmentId).Distinct();
            // The deferred query is enumerated by both Count() and First().
            if (departmentIds.Count() == 1) return departmentIds.First();
            return null;
        }

        /// <summary>
        /// Rounds a value to pennies and keeps the signed remainder under the key, so that later
        /// values with the same key absorb it and their sum stays penny-accurate. For example, if
        /// RoundDownPenny gives 10.00 for 10.004, the first call returns 10.00 and stores 0.004. A
        /// following 5.003 becomes 5.007, which rounds up to 5.01 and stores -0.003.
        /// </summary>
        private decimal RoundDynamicDepartmentalValue(decimal value, string key)
        {
            // The remainder left by the previous call for this key is added before rounding.
            if (_currentDelta != null && _currentDelta.ContainsKey(key))
            {
                value += _currentDelta[key];
            }

            var delta = value - value.RoundDownPenny();

            // For a value already on a penny, an existing remainder is reset to zero. No entry is
            // created for a key that has none.
            if (delta == 0m)
            {
                if (_currentDelta != null && _currentDelta.ContainsKey(key))
                {
                    _currentDelta[key] = 0m;
                }
                return value;
            }

            decimal newValue;

            // A fraction of half a penny or more rounds up; anything smaller rounds down.
            if (delta >= 0.005m)
            {
                newValue = value.RoundUpPenny();
            }
            else
            {
                newValue = value.RoundDownPenny();
            }

            // The remainder dictionary is created at the first value that needs rounding.
            if (_currentDelta == null)
            {
                _currentDelta = new Dictionary<object, decimal>();
            }

            // The remainder is negative after rounding up, so the next value for this key is
            // pulled down.
            _currentDelta[key] = value - newValue;
            return newValue;
        }

        /// <summary>
        /// Maps each Target to the authorization flow that its Create...Client method serves;
        /// targets not listed give None.
        /// </summary>
        public JournalApiAuthorizationMethod JournalApiAuthorizationMethod
        {
            get
            {
                if(Target == NominalLedgerMappingTarget.Quickbooks)
                    return JournalApiAuthorizationMethod.ServiceTokenAuth;
                if (Target == NominalLedgerMappingTarget.Sage) return JournalApiAuthorizationMethod.OAuth2;
                if (Target == NominalLedgerMappingTarget.Xero) return JournalApiAuthorizationMethod.ServiceTokenAuth;
                if (Target == NominalLedgerMappingTarget.FreeAgent) return JournalApiAuthorizationMethod.OAuth2;
                if (Target == NominalLedgerMappingTarget.FreshBooks) return JournalApiAuthorizationMethod.ServiceTokenAuth;
                if (Target == NominalLedgerMappingTarget.QuickFile) return JournalApiAuthorizationMethod.ServiceTokenAuth;
                if (Target == NominalLedgerMappingTarget.ZohoBooks) return JournalApiAuthorizationMethod.ServiceTokenAuth;
                if (Target == NominalLedgerMappingTarget.ClearBooks) return JournalApiAuthorizationMethod.ServiceTokenAuth;
                if (Target == NominalLedgerMappingTarget.AccountsIQ) return JournalApiAuthorizationMethod.TokenAuth;
                if (Target == NominalLedgerMappingTarget.Kashflow) return JournalApiAuthorizationMethod.Credentials;
                if(Target == NominalLedgerMappingTarget.Twinfield) return JournalApiAuthorizationMethod.OAuth2;
                if(Target == NominalLedgerMappingTarget.SurfAccounts) return JournalApiAuthorizationMethod.ServiceTokenAuth;
                return JournalApiAuthorizationMethod.None;
            }
        }

        /// <summary>
        /// Returns null unless the submission method is Api. The client is built on first read for
        /// the Target and reused on later reads. A Target not listed leaves it null, so the build
        /// is tried again on each read.
        /// </summary>
        public JournalApiClient ApiClient
        {
            get
            {
                if(SubmissionMethod != NominalLedgerMappingSubmissionMethod.Api) return null;
                if(_apiClient == null)
                {
                    if (Target == NominalLedgerMappingTarget.Quickbooks)
                        _apiClient = new JournalService.JournalServiceApiClient(this);
                    else if (Target == NominalLedgerMappingTarget.Xero)
                        _apiClient = new JournalService.JournalServiceApiClient(this);
                    else if (Target == NominalLedgerMappingTarget.Sage)
                        _apiClient = new SageOneApiClient(this);
                    else if (Target == NominalLedgerMappingTarget.FreeAgent)
                        _apiClient = new FreeAgentApiClient(this);
                    else if (Target == NominalLedgerMappingTarget.FreshBooks)
                        _apiClient = new JournalService.JournalServiceApiClient(this);
                    else if (Target == NominalLedgerMappingTarget.QuickFile)
                        _apiClient = new JournalService.JournalServiceApiClient(this);
                    else if (Target == NominalLedgerMappingTarget.ZohoBooks)
                        _apiClient = new JournalService.JournalServiceApiClient(this);
                    else if (Target == NominalLedgerMappingTarget.ClearBooks)
                        _apiClient = new JournalService.JournalServiceApiClient(this);
                    else if (Target == NominalLedgerMappingTarget.AccountsIQ)
                        _apiClient = new AccountsIQApiClient(this);
                    else if (Target == NominalLedgerMappingTarget.Kashflow)
                        _apiClient = new KashFlowApiClient(this);
                    else if(Target == NominalLedgerMappingTarget.Twinfield)
                        _apiClient = new TwinfieldApiClient(this);
                    else if (Target == NominalLedgerMappingTarget.SurfAccounts)
                        _apiClient = new JournalService.JournalServiceApiClient(this);
                }
                return _apiClient;
            }
            private set
            {
                _apiClient = value;
            }
            
        }

        /// <summary>
        /// The setter acts only when a different list instance is assigned. Reassigning the same
        /// list does nothing, even if its contents have changed.
        /// </summary>
        public List<NominalAccount> NominalAccountOptions
        {
            get
            {
                return _nominalAccountOptions;
            }

            set
            {
                if (!ReferenceEquals(_nominalAccountOptions, value))
                {
                    this.OnPropertyChanging("NominalAccountOptions");
                    _nominalAccountOptions = value;
                    this.OnPropertyChanged("NominalAccountOptions");
                    // Runs after the change notifications, so items are checked against the new
                    // options.
                    ResetInvalidItems();
                }
            }
        }

        /// <summary>
        /// Created on first access, so callers never receive null.
        /// </summary>
        public Dictionary<String, List<JournalApiDataItem>> ApiDataItemsStore
        {
            get
            {
                if (_apiDataItemsStore == null)
                {
                    _apiDataItemsStore = new Dictionary<string, List<JournalApiDataItem>>();
                }
                return _apiDataItemsStore;
            }
        }

        /// <summary>
        /// Looks up by exact Id match. Returns null when the options are not loaded or no Id
        /// matches.
        /// </summary>
        internal String GetNominalAccountName(String apiCode)
        {
            var options = NominalAccountOptions;
            if(options == null) return null;
            var item = options.FirstOrDefault(e => String.Equals(e.Id, apiCode));
            if (item == null) return null;
            return item.Name;
        }

        public Boolean UseTestWebServiceIfAvailable { get; set; }

        /// <summary>
        /// Covers the targets that JournalApiAuthorizationMethod maps to OAuth2; every other target
        /// gets null.
        /// </summary>
        public OAuth2Client CreateOAuth2Client()
        {
            if (Target == NominalLedgerMappingTarget.Sage) return new SageOneOAuth2Client(this);
            if (Target == NominalLedgerMappingTarget.FreeAgent) return new FreeAgentOAuth2Client(this);
            if (Target == NominalLedgerMappingTarget.Twinfield) return new TwinfieldOAuth2Client(this);
            return null;
        }

        /// <summary>
        /// Returns null for every target.
        /// </summary>
        public OAuth1aClient CreateOAuth1aClient()
        {
            return null;
        }

        /// <summary>
        /// Only AccountsIQ has a token auth client.
        /// </summary>
        public TokenAuthClient CreateTokenAuthClient()
        {
            if (Target == NominalLedgerMappingTarget.AccountsIQ) return new AccountsIQTokenAuthClient(this);            
            return null;
        }

        /// <summary>
        /// Covers the targets that JournalApiAuthorizationMethod maps to ServiceTokenAuth.
        /// </summary>
        public JournalService.JournalServiceAuthClient CreateServiceTokenAuthClient()
        {
            if(Target == NominalLedgerMappingTarget.FreshBooks) return new JournalService.JournalServiceAuthClient(this);
            if (Target == NominalLedgerMappingTarget.QuickFile) return new JournalService.JournalServiceAuthClient(this);
            if (Target == NominalLedgerMappingTarget.ZohoBooks) return new JournalService.JournalServiceAuthClient(this);
            if (Target == NominalLedgerMappingTarget.ClearBooks) return new JournalService.JournalServiceAuthClient(this);
            if (Target == NominalLedgerMappingTarget.Xero) return new JournalService.JournalServiceAuthClient(this);
            if (Target == NominalLedgerMappingTarget.Quickbooks) return new JournalService.JournalServiceAuthClient(this);
            if (Target == NominalLedgerMappingTarget.SurfAccounts) return new JournalService.JournalServiceAuthClient(this);
            return null;
        }

        /// <summary>
        /// Only Kashflow uses a credentials client.
        /// </summary>
        public CredentialsAuthClient CreateCredentialsAuthClient()
        {
            if (Target == NominalLedgerMappingTarget.Kashflow) return new KashFlowCredentialsAuthClient(this);
            return null;
        }

        public List<JournalApiRequest> GetNominalAccountApiRequests()
        {
            // Returns null once options are loaded, so accounts are fetched only while
            // NominalAccountOptions is null. Unsupported targets also return null rather than an
            // empty list.
            if (NominalAccountOptions != null) return null;
            var list = new List<JournalApiRequest>();
            if (Target == NominalLedgerMappingTarget.Quickbooks)
            {
                list.Add(JournalService.JournalServiceNominalAccount.GetRetrieveAccountsRequest((JournalService.JournalServiceApiClient)ApiClient));
            }
            else if(Target == NominalLedgerMappingTarget.Sage)
            {
                list.Add(SageOneNominalAccount.GetRetrieveAccountsRequest((SageOneApiClient)ApiClient));
            }
            else if(Target == NominalLedgerMappingTarget.Xero)
            {
                list.Add(JournalService.JournalServiceNominalAccount.GetRetrieveAccountsRequest((JournalService.JournalServiceApiClient)ApiClient));
            }
            else if (Target == NominalLedgerMappingTarget.FreeAgent)
            {
                // A non-agent mapping requests the current user, while an agent mapping requests
                // the list of users. In both cases this request comes before the accounts request.
                if (!IsAgent) list.Add(FreeAgentNominalAccount.GetCurrentUserRequest((FreeAgentApiClient)ApiClient));
                else list.Add(FreeAgentNominalAccount.GetUsersRequest((FreeAgentApiClient)ApiClient));
                list.Add(FreeAgentNominalAccount.GetRetrieveAccountsRequest((FreeAgentApiClient)ApiClient));
            }
            else if (Target == NominalLedgerMappingTarget.FreshBooks)
            {
                list.Add(JournalService.JournalServiceNominalAccount.GetRetrieveAccountsRequest((JournalService.JournalServiceApiClient)ApiClient));
            }
            else if (Target == NominalLedgerMappingTarget.QuickFile)
            {
                list.Add(JournalService.JournalServiceNominalAccount.GetRetrieveAccountsRequest((JournalService.JournalServiceApiClient)ApiClient));
            }
            else if (Target == NominalLedgerMappingTarget.ZohoBooks)
            {
                list.Add(JournalService.JournalServiceNominalAccount.GetRetrieveAccountsRequest((JournalService.JournalServiceApiClient)ApiClient));
            }
            else if (Target == NominalLedgerMappingTarget.ClearBooks)
            {
                list.Add(JournalService.JournalServiceNominalAccount.GetRetrieveAccountsRequest((JournalService.JournalServiceApiClient)ApiClient));
            }
            else if (Target == NominalLedgerMappingTarget.AccountsIQ)
            {
                list.Add(AccountsIQNominalAccount.GetRetrieveAccountsRequest((AccountsIQApiClient)ApiClient));
            }
            else if (Target == NominalLedgerMappingTarget.Kashflow)
            {
                list.Add(KashFlowNominalAccount.GetRetrieveAccountsRequest((KashFlowApiClient)ApiClient));
                // Kashflow also asks for projects after the accounts.
                list.Add(KashFlowNominalAccount.GetRetrieveProjectsRequest((KashFlowApiClient)ApiClient));
            }
            else if (Target == NominalLedgerMappingTarget.Twinfield)
            {
                // Twinfield makes two account requests with different arguments, followed by a
                // cost centres request.
                list.Add(TwinfieldNominalAccount.GetRetrieveAccountsRequest((TwinfieldApiClient)ApiClient, "PNL", false));
                list.Add(TwinfieldNominalAccount.GetRetrieveAccountsRequest((TwinfieldApiClient)ApiClient, "BAS", true));
                list.Add(TwinfieldNominalAccount.GetRetrieveCostCentresRequest((TwinfieldApiClient)ApiClient));
            }
            else if (Target == NominalLedgerMappingTarget.SurfAccounts)
            {
                list.Add(JournalService.JournalServiceNominalAccount.GetRetrieveAccountsRequest((JournalService.JournalServiceApiClient)ApiClient));
            }
            else
            {
                return null;
            }
            return list;
        }

        /// <summary>
        /// Only the listed targets have a companies request; all others give null.
        /// </summary>
        public JournalApiRequest GetCompaniesApiRequest()
        {
            if (Target == NominalLedgerMappingTarget.Twinfield)
            {
                return TwinfieldNominalAccount.GetRetrieveCompaniesRequest((TwinfieldApiClient)ApiClient);
            }
            if (Target == NominalLedgerMappingTarget.FreshBooks)
            {
                return JournalService.JournalServiceNominalAccount.GetRetrieveCompaniesRequest((JournalService.JournalServiceApiClient)ApiClient);
            }
            if (Target == NominalLedgerMappingTarget.ZohoBooks)
            {
                return JournalService.JournalServiceNominalAccount.GetRetrieveCompaniesRequest((JournalService.JournalServiceApiClient)ApiClient);
            }
            if(Target == NominalLedgerMappingTarget.Xero)
            {
                return JournalService.JournalServiceNominalAccount.GetRetrieveCompaniesRequest((JournalService.JournalServiceApiClient)ApiClient);
            }
            if(Target == NominalLedgerMappingTarget.SurfAccounts)
            {
                return JournalService.JournalServiceNominalAccount.GetRetrieveCompaniesRequest((JournalService.JournalServiceApiClient)ApiClient);
            }
            return null;
        }

        public JournalApiRequest GetAgentAuthorizationApiRequest()
        {
            // Only a FreeAgent agent mapping gets a request; any other mapping returns null.
            if (!IsAgent) return null;
            if (Target == NominalLedgerMappingTarget.FreeAgent && IsAgent)
            {
                return FreeAgentNominalAccount.GetAgentAuthorizationRequest((FreeAgentApiClient)ApiClient);
            }
            return null;
        }

        /// <summary>
        /// Builds the posting requests for the target and casts each to the base request type. An
        /// unlisted target returns null.
        /// </summary>
        public List<JournalApiRequest> GetSendJournalEntriesRequests(IEnumerable<JournalEntry> journalEntries, Dictionary<String,object> settings)
        {
            if(Target == NominalLedgerMappingTarget.Quickbooks)
                return JournalService.JournalServiceJournalEntry.GetPostJournalEntriesRequests((JournalService.JournalServiceApiClient)ApiClient, journalEntries).Cast<JournalApiRequest>().ToList();
            if(Target == NominalLedgerMappingTarget.Xero)
                return JournalService.JournalServiceJournalEntry.GetPostJournalEntriesRequests((JournalService.JournalServiceApiClient)ApiClient, journalEntries).Cast<JournalApiRequest>().ToList();
            if (Target == NominalLedgerMappingTarget.Sage)
                return SageOneJournalEntry.GetPostJournalEntriesRequests((SageOneApiClient)ApiClient, journalEntries).Cast<JournalApiRequest>().ToList();
            if (Target == NominalLedgerMappingTarget.FreeAgent)
                return FreeAgentJournalEntry.GetPostJournalEntriesRequests((FreeAgentApiClient)ApiClient, journalEntries).Cast<JournalApiRequest>().ToList();
            if (Target == NominalLedgerMappingTarget.FreshBooks)
                return JournalService.JournalServiceJournalEntry.GetPostJournalEntriesRequests((JournalService.JournalServiceApiClient)ApiClient, journalEntries).Cast<JournalApiRequest>().ToList();
            if (Target == NominalLedgerMappingTarget.QuickFile)
                return JournalService.JournalServiceJournalEntry.GetPostJournalEntriesRequests((JournalService.JournalServiceApiClient)ApiClient, journalEntries).Cast<JournalApiRequest>().ToList();
            if (Target == NominalLedgerMappingTarget.ZohoBooks)
                return JournalService.JournalServiceJournalEntry.GetPostJournalEntriesRequests((JournalService.JournalServiceApiClient)ApiClient, journalEntries).Cast<JournalApiRequest>().ToList();
            if (Target == NominalLedgerMappingTarget.ClearBooks)
                return JournalService.JournalServiceJournalEntry.GetPostJournalEntriesRequests((JournalService.JournalServiceApiClient)ApiClient, journalEntries).Cast<JournalApiRequest>().ToList();
            if (Target == NominalLedgerMappingTarget.AccountsIQ)
                return AccountsIQJournalEntry.GetPostJournalEntriesRequests((AccountsIQApiClient)ApiClient, journalEntries).Cast<JournalApiRequest>().ToList();
            if(Target == NominalLedgerMappingTarget.Kashflow)
                return KashFlowJournalEntry.GetPostJournalEntriesRequests((KashFlowApiClient)ApiClient, journalEntries).Cast<JournalApiRequest>().ToList();
            if (Target == NominalLedgerMappingTarget.Twinfield)
                return TwinfieldJournalEntry.GetPostJournalEntriesRequests((TwinfieldApiClient)ApiClient, journalEntries).Cast<JournalApiRequest>().ToList();
            if (Target == NominalLedgerMappingTarget.SurfAccounts)
                return JournalService.JournalServiceJournalEntry.GetPostJournalEntriesRequests((JournalService.JournalServiceApiClient)ApiClient, journalEntries).Cast<JournalApiRequest>().ToList();
            return null;
        }

        /// <summary>
        /// Checks every item against the loaded options. A variation whose API code is not offered
        /// is removed and deleted from the context, while a basic item only has its API code and
        /// description cleared. An item with a null ApiCode is treated as not offered unless an
        /// option has a null Id.
        /// </summary>
        private void ResetInvalidItems()
        {
            // Without loaded options nothing is checked, so codes are not cleared before the
            // accounts arrive.
            if(NominalAccountOptions == null) return;
            // The context is fetched only when the first variation is deleted, and the same
            // context is used for later deletes.
            Entities entities = null;
            var codes = NominalAccountOptions.Select(e => e.Id).ToList();
            // The matches are copied to a list first because the loop removes items from Items.
            foreach (var item in Items.Where(e => !codes.Contains(e.ApiCode)).ToList())
            {               
                if(item.IsVariation) {
                    // we'll delete the entire item if it is a variant and its api code is not in the options
                    Items.Remove(item);
                    (entities ?? (entities = Entities.GetContext(this))).DeleteObject(item);
                    continue;
                }                

                item.ApiCode = null;
                item.ApiDescription = null;
            }
        }

        public String JournalFileExtension
        {
            get
            {
                // Quickbooks files use the iif extension; every other target uses csv.
                if (Target == NominalLedgerMappingTarget.Quickbooks) return "iif";
                return "csv";
            }
        }
    }
}
