/*
 * Configures a cloud payment-vendor client for this application and supplies it with logging,
 * proxy and on-disk token storage callbacks. The constructor fills in the callbacks and the
 * application, year and operating-system details the base client reports;
 * GetPaymentVendorConfiguration returns endpoint and limit settings for one supported provider.
 * Tokens are kept per vendor ID in protected files under the user's local application data folder,
 * and every token operation swallows its own exceptions so a storage failure never reaches the
 * base client.
 */
namespace Belvovan.UK.BrightPay.Controls.Payments
{
    using System;
    using System.IO;
    using Belvovan.BrightPay.Cloud.Vendor.Client;
    using Data;
    using UK.Workings;
    using Utilities;

    public class BrightPayPaymentServiceClient : PaymentVendorClient
    {
        /// <summary>
        /// Folder holding one token file per vendor ID; it is created on demand when a token is
        /// stored.
        /// </summary>
        private string TokenFolder;
        /// <summary>
        /// Passed unchanged to both the save and the load of protected token files.
        /// </summary>
        private string _entropyString;

        public BrightPayPaymentServiceClient(VendorServiceClientConfiguration clientConfiguration)
            : base(clientConfiguration)
        {
            TokenFolder = $"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\\Example Vendor Co\\BrightPay\\Tokens";
            _entropyString = "ENTROPY_PLACEHOLDER";

            LogCallback = s => LogItem.Log(s, LogItemLevel.Debug, LogItemFlags.Network);

            ApplyProxySettingsCallback = wr => WebRequestSettings.SetUserProxySettings(wr);

            StoreTokenCallback = storeToken;

            LoadTokenCallback = loadToken;

            DeleteTokenCallback = deleteToken;

            ApplicationName = "BrightPay";
            ApplicationJurisdictionCode = "UK";
            ApplicationVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();

            // Only the calendar year of the start of the following payroll calendar is reported as
            // the year ending.
            var yearEnding = Constants.StartOfFollowingPayrollCalendar;
            YearEnding = yearEnding.Year;

            // Both Unix and MacOSX platform IDs are reported as "Macintosh"; anything else is
            // reported as "Windows".
            OperatingSystemName = Environment.OSVersion.Platform == PlatformID.Unix ||
                       Environment.OSVersion.Platform == PlatformID.MacOSX
                ? "Macintosh"
                : "Windows";

            OperatingSystemVersion = Environment.OSVersion.VersionString;
        }

        public PaymentVendorServiceConfiguration GetPaymentVendorConfiguration(PaymentServiceProvider paymentProvider)
        {
            // Stays null for any provider other than the one handled below, so callers must check
            // for null.
            PaymentVendorServiceConfiguration serviceConfig = null;

            if (paymentProvider == PaymentServiceProvider.Modulr)
            {
                // Built fresh on each call, so the allowed pay-date window moves with the clock:
                // from today's UTC date up to 367 days ahead. The login link switches to a sandbox
                // address when the base URL does not contain the production host name.
                serviceConfig = new PaymentVendorServiceConfiguration
                {
                    TokenUrl = $"{_clientConfig.BaseUrl}/api/v1.0/payments/modulr/token/new",
                    RevokeUrl = $"{_clientConfig.BaseUrl}/api/v1.0/payments/modulr/auth/revoke",
                    AuthRedirectUrl = $"{_clientConfig.BaseUrl}/api/v1.0/payments/modulr/auth/redirect",
                    ApiBaseUrl = $"{_clientConfig.BaseUrl}/api/v1.0/payments/modulr",
                    ClientRedirectUrl = "https://payroll.example/external-api-redirect/modulr",
                    VendorName = "Modulr Finance",
                    VendorID = "modulr",
                    ExternalAuthBrowserHeight = 600,
                    ExternalAuthBrowserWidth = 800,
                    MaxPayDate = DateTime.UtcNow.AddDays(367).Date,
                    MinPayDate = DateTime.UtcNow.Date,
                    MaxPayments = 1000,
                    Comments = "Make payments with Modulr",
                    LoginUrl = _clientConfig.BaseUrl.Contains("vendorapi.payroll.example") ? "https://go.vendor.example/uk/payroll/login/modulr" : "https://go.vendor.example/uk/payroll/login/modulr/sandbox",
                    InfoUrl = "https://go.vendor.example/uk/payroll/modulr"
                };
            }

            return serviceConfig;
        }

        private string TokenFilePath(string vendorID)
        {
            // For example, vendor ID "abc" gives payments_abc.dat inside TokenFolder; the vendor
            // ID is used as given.
            return $"{TokenFolder}\\payments_{vendorID}.dat";
        }

        private void storeToken(string vendorID, string token)
        {
            // Any existing file is removed first, so if the save below fails no earlier token is
            // left behind to be loaded.
            deleteToken(vendorID);

            try
            {
                var path = TokenFilePath(vendorID);

                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(TokenFolder);

                ProtectedStorageUtilities.SaveTextToProtectedFile(path, token, _entropyString);
            }
            catch
            {
            }
        }

        private string loadToken(string vendorID)
        {
            try
            {
                string path = TokenFilePath(vendorID);

                // A missing file, or any exception while reading, yields null rather than an
                // error.
                if (File.Exists(path))
                {
                    return ProtectedStorageUtilities.LoadTextFromProtectedFile(path, _entropyString);
                }
            }
            catch
            {
            }

            return null;
        }

        private void deleteToken(string vendorID)
        {
            try
            {
                string path = TokenFilePath(vendorID);

                // File.Delete does not throw when the file is absent; other failures, such as a
                // missing folder, are swallowed by the catch.
                File.Delete(path);
            }
            catch
            {
            }
        }
    }
}
