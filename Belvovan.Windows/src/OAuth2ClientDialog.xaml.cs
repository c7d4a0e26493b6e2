/*
 * Runs an OAuth 2 sign-in inside a WebView2 browser. After loading, the browser opens the client's
 * initial URL directly. Every navigation start is offered to the client's ProcessUri. A claimed
 * URI detaches the browser handlers and shows a waiting page. The client's ProcessingUri,
 * ProcessedUri and Error events are queued onto the UI thread, where they update the busy flag and
 * close the dialog with a true or false result. Closing unsubscribes from the client, clears
 * cookies unless the client asks to keep them, and stops the browser.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Belvovan.Utilities;

namespace Belvovan.Windows
{
    public partial class OAuth2ClientDialog : System.Windows.Window
    {
        /// <summary>
        /// Dependency property backing IsNavigating, so bound UI is notified when it changes.
        /// </summary>
        public static readonly DependencyProperty IsNavigatingProperty = DependencyProperty.Register(nameof(IsNavigating), typeof(bool), typeof(OAuth2ClientDialog));

        /// <summary>
        /// Set to true during page loads and client processing, and back to false when they finish;
        /// only UI-thread code writes it.
        /// </summary>
        public bool IsNavigating
        {
            get => (bool)GetValue(IsNavigatingProperty);

            set => SetValue(IsNavigatingProperty, value);
        }

        /// <summary>
        /// Gates a single subscription to NewWindowRequested after the first navigation completes
        /// and CoreWebView2 is available.
        /// </summary>
        private bool _isFirstNavigation = true;

        private readonly Belvovan.Utilities.OAuth2Client _client;

        /// <summary>
        /// Hooks client events and takes the window size from the client before the XAML is built;
        /// a null client is handled later, on load.
        /// </summary>
        public OAuth2ClientDialog(Belvovan.Utilities.OAuth2Client client)
        {
            _client = client;

            if (_client != null)
            {
                _client.ProcessingUri += Client_ProcessingUri;
                _client.ProcessedUri += Client_ProcessedUri;
                _client.Error += Client_Error;

                Width = client.UIWidth;
                Height = client.UIHeight;
            }

            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Detaching keeps navigation to the initial URL from being started again if Loaded
            // fires more than once.
            Loaded -= Window_Loaded;

            if (_client == null)
            {
                DialogResult = false;
                Close();
                return;
            }

            // With no WebView2 runtime, the dialog closes at once with false.
            if (Utilities.CheckWebView2RuntimeAvailability(Dispatcher) == false)
            {
                DialogResult = false;
                Close();
                return;
            }

            // Must precede the first Source assignment, because that assignment creates the core
            // with these properties.
            _webView2.CreationProperties = Utilities.GetDefaultWebView2CreationProperties();

            // No token step is needed before opening the authorization page.
            _webView2.Source = new Uri(_client.GetInitialUrl());
        }

        private void Window_Closed(object sender, EventArgs args)
        {
            if (_client != null)
            {
                _client.ProcessingUri -= Client_ProcessingUri;
                _client.ProcessedUri -= Client_ProcessedUri;
                _client.Error -= Client_Error;
            }

            if (_webView2.CoreWebView2 != null)
            {
                // Cookies are cleared when there is no client or when KeepBrowserCookies is false;
                // this lets a caller keep a browser login for later sign-ins.
                if(_client == null || _client.KeepBrowserCookies == false)
                {
                    try
                    {
                        _webView2.CoreWebView2.CallDevToolsProtocolMethodAsync("Network.clearBrowserCookies", "{}");
                    }
                    catch { }
                }

                _webView2.CoreWebView2.NewWindowRequested -= WebView2_NewWindowRequested;
            }

            _webView2.NavigationStarting -= WebView2_NavigationStarting;
            _webView2.NavigationCompleted -= WebView2_NavigationCompleted;

            try
            {
                // Stop errors are logged so that closing does not throw.
                _webView2.Stop();
            }
            catch (Exception ex)
            {
                LogItem.Log("Exception closing OAuth dialog : " + ex.Message, LogItemLevel.Error);
            }
        }

        private void WebView2_NavigationStarting(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs args)
        {
            if (_client == null || args.Uri == null) return;

            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine("OAuth2ClientDialog - navigating to:");
                Console.WriteLine(args.Uri);
            }

            // When the client claims the URI, both navigation handlers are removed before the
            // placeholder is loaded, so that page never reaches ProcessUri.
            if (_client.ProcessUri(new Uri(args.Uri)))
            {
                if (_webView2.CoreWebView2 != null)
                {
                    _webView2.CoreWebView2.NewWindowRequested -= WebView2_NewWindowRequested;
                }

                _webView2.NavigationStarting -= WebView2_NavigationStarting;
                _webView2.NavigationCompleted -= WebView2_NavigationCompleted;

                _webView2.NavigateToString("<html><body><p style=\"padding-top:75px;font-family:'Segoe UI',sans-serif;text-align:center;color:#7f7f7f;font-size:10pt;\">Please wait...</p></body></html>");
            }
            else
            {
                // Any unclaimed URI is a normal load; the flag stays set until
                // NavigationCompleted.
                IsNavigating = true;
            }
        }

        private void WebView2_NavigationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs args)
        {
            IsNavigating = false;

            if (_isFirstNavigation == true)
            {
                _isFirstNavigation = false;
                _webView2.CoreWebView2.NewWindowRequested += WebView2_NewWindowRequested;
            }
        }

        private void WebView2_NewWindowRequested(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NewWindowRequestedEventArgs args)
        {
            // Marking the request handled prevents a separate window; the target loads here and
            // goes through the usual ProcessUri check.
            args.Handled = true;
            _webView2.Source = new Uri(args.Uri);
        }

        private void Client_ProcessingUri(object sender, EventArgs args)
        {
            // Queued through the Dispatcher so the dependency property is set on the UI thread.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                IsNavigating = true;
            }));
        }

        private void Client_ProcessedUri(object sender, EventArgs args)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                IsNavigating = false;
                // True is the success result seen by whoever called ShowDialog.
                DialogResult = true;
                Close();
            }));
        }

        private void Client_Error(object sender, ErrorEventArgs args)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                Exception e = args.GetException();

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    Console.WriteLine(e.Message);
                    Console.WriteLine(e.StackTrace);
                }

                // The error message is shown modally over this dialog first; the dialog then
                // closes with false.
                new MessageDialog()
                {
                    Title = "Authorisation Error",
                    Message = "An authorisation error occurred.",
                    AdditionalInformation = e.Message,
                    Owner = this
                }.ShowDialog();

                DialogResult = false;
                Close();
            }));
        }
    }
}
