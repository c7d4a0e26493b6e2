/*
 * A dialog that runs an OAuthClient inside a web browser. On load it opens the client's initial
 * URL and offers each navigation URI to the client. Once the client accepts one, the browser stops
 * reporting navigations and shows a wait page. The client's events then decide the result:
 * ProcessedUri closes the dialog with true, and Error shows a message and closes it with false.
 * IsNavigating is true while a page loads or the client is working.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Belvovan.Utilities;
using Belvovan.Windows;

namespace Belvovan.Windows
{
    public partial class OAuthClientDialog
    {
        public static readonly DependencyProperty IsNavigatingProperty = DependencyProperty.Register("IsNavigating", typeof(bool), typeof(OAuthClientDialog));

        private readonly OAuthClient _client;

        /// <summary>
        /// A null client is allowed; the dialog then closes itself with false when loaded. The size
        /// comes from the client and is set before InitializeComponent.
        /// </summary>
        public OAuthClientDialog(OAuthClient client)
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

        public bool IsNavigating
        {
            get { return (bool)GetValue(IsNavigatingProperty); }
            set { SetValue(IsNavigatingProperty, value); }
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unhooks itself so the initial navigation happens only once.
            Loaded -= Window_Loaded;

            if (_client == null)
            {
                DialogResult = false;
                Close();
                return;
            }

            _webBrowser.Navigate(_client.InitialUrl);
        }

        private void Window_Closed(object sender, EventArgs args)
        {
            // Detaches from the client so it no longer calls into the closed window, and blanks
            // the browser to leave the page.
            if (_client != null)
            {
                _client.ProcessingUri -= Client_ProcessingUri;
                _client.ProcessedUri -= Client_ProcessedUri;
                _client.Error -= Client_Error;
            }
            _webBrowser.Navigating -= WebBrowser_Navigating;
            _webBrowser.Navigated -= WebBrowser_Navigated;
            _webBrowser.Navigate("about:blank");
        }

        private void WebBrowser_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs args)
        {
            if (_client == null || args.Uri == null) return;

            if (Debugger.IsAttached)
            {
                Console.WriteLine("OAuthClientDialog - navigating to:");
                Console.WriteLine(args.Uri);
            }

            // When the client takes this URI, the navigation handlers are removed so the wait
            // page's own load is neither offered to the client nor tracked.
            if (_client.ProcessUri(args.Uri))
            {
                _webBrowser.Navigating -= WebBrowser_Navigating;
                _webBrowser.Navigated -= WebBrowser_Navigated;
                _webBrowser.NavigateToString("<html><body><p style=\"padding-top:75px;font-family:'Segoe UI',sans-serif;text-align:center;color:#7f7f7f;font-size:10pt;\">Please wait...</p></body></html>");
                return;
            }

            // WebBrowser_Navigated clears this again when the page arrives.
            IsNavigating = true;
        }

        private void WebBrowser_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs args)
        {
            IsNavigating = false;
            _webBrowser.SuppressScriptErrorPrompts();
        }

        private void Client_ProcessingUri(object sender, EventArgs args)
        {
            IsNavigating = true;
        }

        private void Client_ProcessedUri(object sender, EventArgs args)
        {
            IsNavigating = false;
            DialogResult = true;
            Close();
        }

        private void Client_Error(object sender, System.IO.ErrorEventArgs args)
        {
            // Details reach the console only under a debugger. The user sees the exception message
            // in a modal box owned by this dialog before it closes with false.
            var exception = args.GetException();
            if (Debugger.IsAttached)
            {
                Console.WriteLine(exception.Message);
                Console.WriteLine(exception.StackTrace);
            }
            var dialog = new MessageDialog
            {
                Title = "Authorisation Error",
                Message = "An authorisation error occurred.",
                AdditionalInformation = exception.Message,
                Owner = this
            };
            dialog.ShowDialog();
            DialogResult = false;
            Close();
        }
    }
}
