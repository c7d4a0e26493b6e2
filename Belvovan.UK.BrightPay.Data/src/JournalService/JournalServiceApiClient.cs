using System;
using System.ComponentModel;
using System.Configuration;
using System.Threading.Tasks;
using Belvovan.BrightPay.Cloud.Vendor.Client;
using Belvovan.Utilities;
using Belvovan.Utilities.WebServiceConsumer;

namespace Belvovan.UK.BrightPay.Data.JournalService
{
    /// <summary>
    /// The vendor's journal service, which passes journals on to the accounting package of the
    /// mapping's target (Xero, QuickBooks, FreshBooks, QuickFile, Zoho Books, ClearBooks, Surf
    /// Accounts). Requests go through its client, 018 JournalVendorClient, to the service at the
    /// "vendor_base_url" setting; the client signs its token requests with the "vendor_journal_secret"
    /// setting, and the vendor token the user signs in with is kept in the mapping's attributes.
    /// </summary>
    public class JournalServiceApiClient : JournalApiClient
    {
        public static string BaseUrl { get; set; } = ConfigurationManager.AppSettings["vendor_base_url"];

        public JournalServiceApiClient(NominalLedgerMapping mapping) : base(mapping)
        {
            ServiceName = mapping.Target.GetDescription();
            AuthClient = mapping.CreateServiceTokenAuthClient();
            string baseUrl = BaseUrl;
            string vendorId = mapping.Target.ToString().ToLowerInvariant();
            string option = AuthClient.TargetApiOption as string;
            VendorClient = new JournalVendorClient(new VendorServiceClientConfiguration
            {
                BaseUrl = baseUrl,
                IdpClientSecret = ConfigurationManager.AppSettings["vendor_journal_secret"],
                AuthenticationType = AuthenticationTypeEnum.BPOP
            })
            {
                ApplicationName = "BrightPay",
                ApplicationJurisdictionCode = "UK",
                ApplicationVersion = typeof(JournalServiceApiClient).Assembly.GetName().Version.ToString(),
                YearEnding = UK.Workings.Constants.StartOfFollowingPayrollCalendar.Year,
                OperatingSystemName = Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX ? "Macintosh" : "Windows",
                OperatingSystemVersion = Environment.OSVersion.VersionString,
                LoadTokenCallback = id => AuthClient.Token,
                StoreTokenCallback = (id, token) => AuthClient.Token = token,
                DeleteTokenCallback = id => AuthClient.Token = null,
                LogCallback = TraceLine
            };
            VendorClient.SetVendorConfiguration(new JournalVendorServiceConfiguration
            {
                VendorID = vendorId,
                VendorName = ServiceName,
                TokenUrl = $"{baseUrl}/api/v1.0/journals/{vendorId}/token/new" + (string.IsNullOrEmpty(option) ? string.Empty : "?option=" + Uri.EscapeDataString(option)),
                RevokeUrl = $"{baseUrl}/api/v1.0/journals/{vendorId}/auth/revoke",
                AuthRedirectUrl = $"{baseUrl}/api/v1.0/journals/{vendorId}/auth/redirect",
                ClientRedirectUrl = "https://payroll.example/external-api-redirect/" + vendorId,
                ExternalAuthBrowserWidth = 800,
                ExternalAuthBrowserHeight = 600
            });
        }

        public JournalServiceAuthClient AuthClient { get; }

        public JournalVendorClient VendorClient { get; }
    }

    /// <summary>
    /// A call of the vendor client: made once the user is signed in to the accounting package
    /// (the vendor client asks for sign-in through its ExternalAuthenticationCallback), its result
    /// kept on the response.
    /// </summary>
    public class JournalServiceApiRequest : JournalApiRequest
    {
        private readonly Func<JournalVendorClient, Task<object>> _call;

        public JournalServiceApiRequest(JournalServiceApiClient client, Func<JournalVendorClient, Task<object>> call) : base(client)
        {
            _call = call;
        }

        public new JournalServiceApiClient Client => (JournalServiceApiClient)ApiClient;

        protected override void DoSend(bool isAsync)
        {
            CreateBackgroundWorker(isAsync);
            BackgroundWorker.DoWork += (sender, args) =>
            {
                if (SendCancelledDuringTimeout(args))
                    return;
                JournalVendorClient vendorClient = Client.VendorClient;
                var response = new JournalServiceApiResponse(this);
                try
                {
                    if (!vendorClient.IsAuthenticated && Task.Run(() => vendorClient.AcquireVendorServiceTokenAsync()).GetAwaiter().GetResult().ExternalAuthRequired)
                    {
                        response.Status = ApiRequestStatus.Unauthorised;
                        response.Error = "Not signed in to " + Client.ServiceName + ".";
                    }
                    else
                    {
                        response.Result = Task.Run(() => _call(vendorClient)).GetAwaiter().GetResult();
                        response.Status = ApiRequestStatus.Accepted;
                    }
                }
                catch (Exception exception)
                {
                    // The service's fault, or the reason no answer came.
                    response.Error = exception.Message;
                }
                args.Result = response;
            };
            BackgroundWorker.RunWorkerCompleted += (sender, args) => DoResponseProcessing(args);
            RunBackgroundWorker();
        }
    }

    public class JournalServiceApiResponse : JournalApiResponse
    {
        public JournalServiceApiResponse(JournalServiceApiRequest request) : base(request, null)
        {
        }

        public object Result { get; set; }
    }
}
