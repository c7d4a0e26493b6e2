using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Microsoft.Web.WebView2.Core;
using Belvovan.Utilities;

namespace Belvovan.Windows.Notices
{
    /// <summary>
    /// Notice dialog.
    /// </summary>
    public partial class NoticeDialog
    {
        private readonly Notice _notice;

        /// <summary>
        /// A DependencyProperty that determines if the notice is to be turned off.
        /// </summary>
        public static readonly DependencyProperty IsTurnedOffProperty = DependencyProperty.Register(nameof(IsTurnedOff),
            typeof(bool), typeof(NoticeDialog), new PropertyMetadata(default(bool)));

        /// <summary>
        /// Gets or sets a value indicating whether the notice is to be turned off.
        /// </summary>
        public bool IsTurnedOff
        {
            get
            {
                return (bool) GetValue(IsTurnedOffProperty);
            }

            set
            {
                SetValue(IsTurnedOffProperty, value);
            }
        }

        /// <summary>
        /// Default constructor, accepting the <paramref name="notice"/> to be shown.
        /// </summary>
        /// <param name="notice">
        /// Notice to be shown.
        /// </param>
        public NoticeDialog(Notice notice)
        {
            // The DataContext is set before InitializeComponent, so the PreventTurnOff trigger
            // binds to the notice from the start.
            this.DataContext = _notice = notice;
            this.InitializeComponent();
            // The defaults 920 by 680 apply when the notice gives no size.
            this.Width = _notice.BrowserWidth ?? 920;
            this.Height = _notice.BrowserHeight ?? 680;
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Handler detached so reloading the window does not create the browser again.
            this.Loaded -= Window_Loaded;
            
            // Without the WebView2 runtime, the dialog closes instead of showing an empty window.
            if (!Utilities.CheckWebView2RuntimeAvailability(Dispatcher))
            {
                Close();
                return;
            }

            // Creation properties must be set before Source, because setting Source starts
            // creating the browser control.
            _webView2.CreationProperties = Utilities.GetDefaultWebView2CreationProperties();

            // Without a URL there is nothing to show, so the dialog closes.
            if (_notice.Url == null)
            {
                Close();
                return;
            }

            // this will start loading the UI and raise the NavigationStarting event...
            _webView2.Source = new Uri(_notice.Url);
        }

        private void Window_Closed(Object sender, EventArgs args)
        {
            // Handler removed before Stop, so no navigation logging runs against a closing window.
            _webView2.NavigationStarting -= WebView2_NavigationStarting;
            try
            {
                _webView2.Stop();
            }
            catch (Exception exception)
            {
                LogItem.Log($"Exception closing {nameof(NoticeDialog)} dialog : " + exception.Message, LogItemLevel.Error, LogItemFlags.Log);
            }
        }

        private void WebView2_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs args)
        {
            // A null Uri is treated as the initial load of the UI, which is not logged.
            if (args.Uri == null)
            {
                // UI is loaded...
                return;
            }

            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine($"{nameof(NoticeDialog)} - navigating to " + args.Uri);
            }
        }

        /// <summary>
        /// Raised when the check box writes IsTurnedOff back to the window, because the binding
        /// sets NotifyOnSourceUpdated.
        /// </summary>
        private void IsTurnedOffCheckbox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            if ((Application.Current.Properties["Settings"] == null) || !(Application.Current.Properties["Settings"] is System.Configuration.ApplicationSettingsBase))
            {
                return;
            }

            // update the TurnOffNotices stringcollection accordingly...
            System.Configuration.ApplicationSettingsBase settings = (System.Configuration.ApplicationSettingsBase)Application.Current.Properties["Settings"];

            if (this.IsTurnedOff)
            {
                if (settings["TurnOffNotices"] is System.Collections.Specialized.StringCollection turnedOffNotices)
                {
                    // Ticking the box repeatedly can add the same Id more than once. The removal
                    // loop below removes every copy.
                    turnedOffNotices.Add(_notice.Id);
                }
                else
                {
                    // The first turned-off notice creates the collection, because the setting may
                    // have no value yet.
                    settings["TurnOffNotices"] = new System.Collections.Specialized.StringCollection { _notice.Id };
                }
            }
            else
            {
                // we need to remove the notice from the collection...
                if (settings["TurnOffNotices"] is System.Collections.Specialized.StringCollection turnedOffNotices)
                {
                    // Iterating over a copied list allows removal from the live collection during
                    // the loop.
                    foreach (string id in turnedOffNotices.Cast<string>().ToList())
                    {
                        if (string.Equals(id, _notice.Id))
                        {
                            turnedOffNotices.Remove(id);
                        }
                    }
                }
            }

            try
            {
                // A failed save leaves the change in memory only, so it is lost when the
                // application closes.
                settings.Save();
            }
            catch
            {
                // userconfig file cant be created probably due to OS permissions. Nothing can be done...
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs args)
        {
            this.Close();
        }
    }
}
