/*
 * Shows a sign-in page in a WebView2 control inside a window and closes it as a dialog once
 * navigation reaches a URI ending in "Connected". Window_Loaded checks that the WebView2 runtime
 * is present, applies creation properties and sets Source, which starts the first navigation. The
 * navigation handlers keep IsNavigating current. After the first completed navigation, popup
 * requests are redirected into the same view. On close, handlers are detached, cookies are cleared
 * and navigation is stopped.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;
using Belvovan.Windows;

namespace Belvovan.BrightPay.Cloud.Wpf
{
    public partial class SignInPopupControl : Window
    {
        /// <summary>
        /// Ensures NewWindowRequested is subscribed once, after the first completed navigation,
        /// when CoreWebView2 already exists.
        /// </summary>
        private bool _isFirstNavigation = true;
        public static readonly DependencyProperty IsNavigatingProperty = DependencyProperty.Register(nameof(IsNavigating), typeof(bool), typeof(SignInPopupControl));
        public static readonly DependencyProperty AuthenticationUrlProperty = DependencyProperty.Register(nameof(AuthenticationUrl), typeof(string), typeof(SignInPopupControl));

        public bool IsNavigating
        {
            get => (bool)GetValue(IsNavigatingProperty);
            set => SetValue(IsNavigatingProperty, value);
        }

        public string AuthenticationUrl
        {
            get => (string)GetValue(AuthenticationUrlProperty);
            set => SetValue(AuthenticationUrlProperty, value);
        }

        public SignInPopupControl(string authenticationUrl, int width = 800, int height = 900)
        {
            this.InitializeComponent();
            this.AuthenticationUrl = authenticationUrl;
            this.Width = width;
            this.Height = height;

            this.InitializeComponent();

            Belvovan.Windows.Utilities.SuppressWininetBehavior();
        }

        private void _webView2_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            // EndsWith compares the whole URI string, so ".../Connected" matches but
            // ".../Connected?x=1" does not.
            if (e.Uri.EndsWith("Connected"))
            {
                e.Cancel = true;
                this._webView2.Stop();
                // A true DialogResult tells the ShowDialog caller that sign-in finished.
                this.DialogResult = true;
                Close();
            }
            else
            {
                this.IsNavigating = true;
            }
        }

        private void _webView2_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            this.IsNavigating = false;
            if (this._isFirstNavigation)
            {
                this._isFirstNavigation = false;
                this._webView2.CoreWebView2.NewWindowRequested += this._webView2_NewWindowRequested;
            }
        }

        private void _webView2_NewWindowRequested(object sender, CoreWebView2NewWindowRequestedEventArgs args)
        {
            // Marking the request handled suppresses the separate popup window, and the requested
            // page replaces the current one in this view.
            args.Handled = true;
            this._webView2.Source = new Uri(args.Uri);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes initialization run only once even if Loaded fires again.
            this.Loaded -= this.Window_Loaded;
            if (!Belvovan.Windows.Utilities.CheckWebView2RuntimeAvailability(this.Dispatcher))
            {
                // A false result lets the caller tell a missing runtime apart from success.
                this.DialogResult = false;
                Close();
                return;
            }

            // CreationProperties must be set before Source triggers creation of the core.
            this._webView2.CreationProperties = Belvovan.Windows.Utilities.GetDefaultWebView2CreationProperties();
            this._webView2.Source = new Uri(this.AuthenticationUrl);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            if (this._webView2.CoreWebView2 != null)
            {
                try
                {
                    // The returned task is discarded, so this catch only sees exceptions thrown
                    // before the call returns.
                    _ = this._webView2.CoreWebView2.CallDevToolsProtocolMethodAsync("Network.clearBrowserCookies", "{}");
                }
                catch (Exception)
                {
                }

                this._webView2.CoreWebView2.NewWindowRequested -= this._webView2_NewWindowRequested;
            }

            this._webView2.NavigationStarting -= this._webView2_NavigationStarting;
            this._webView2.NavigationCompleted -= this._webView2_NavigationCompleted;
            // Any failure while stopping is ignored so that closing completes.
            try
            {
                this._webView2.Stop();
            }
            catch (Exception)
            {
            }
        }
    }
}
