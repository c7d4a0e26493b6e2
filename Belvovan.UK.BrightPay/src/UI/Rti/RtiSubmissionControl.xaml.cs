using System.Threading;
using System;
using System.Linq;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Threading;
using Belvovan.UK.BrightPay.Converters;

using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;
using Belvovan.Windows.Converters;

namespace Belvovan.UK.BrightPay.UI.Rti
{
    /// <summary>
    /// Interaction logic for RtiSubmissionControl.xaml
    /// </summary>
    public partial class RtiSubmissionControl : Controls.UserControl
    {
        /// <summary>
        /// Set when the XML changes while the control is hidden, so that the rebuild waits until
        /// the control becomes visible.
        /// </summary>
        private bool _isRefreshTabOnVisible;
        /// <summary>
        /// Set by either Send button and cleared only when the data context changes. While it is
        /// set, every TargetUpdated re-checks for a credential rejection.
        /// </summary>
        private bool _isAfterSending;
        /// <summary>
        /// Both converters are created on first use of their tab and kept for later refreshes.
        /// </summary>
        private RtiSubmissionXmlToFlowDocumentConverter _rtiSubmissionXmlToFlowDocumentConverter;
        private XmlToFlowDocumentConverter _xmlToFlowDocumentConverter;

        #region IsCancellable DependencyProperty

        /// <summary>
        /// Identifies the IsCancellable dependency property.
        /// </summary>
        public static readonly DependencyProperty IsCancellableProperty =
            DependencyProperty.Register("IsCancellable", typeof(Boolean), typeof(RtiSubmissionControl), new PropertyMetadata(true));
        
        /// <summary>
        /// Gets or sets if this submission can be cancelled.
        /// </summary>
        public Boolean IsCancellable
        {
            get { return (Boolean)GetValue(IsCancellableProperty); }
            set { SetValue(IsCancellableProperty, value); }
        }

        #endregion

        #region CancelMessage DependencyProperty

        /// <summary>
        /// Identifies the CancelMessage dependency property.
        /// </summary>
        public static readonly DependencyProperty CancelMessageProperty =
            DependencyProperty.Register("CancelMessage", typeof(String), typeof(RtiSubmissionControl));
        
        /// <summary>
        /// Gets or sets the message indicating why this submission was cancelled.
        /// </summary>
        public String CancelMessage
        {
            get { return (String)GetValue(CancelMessageProperty); }
            set { SetValue(CancelMessageProperty, value); }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the RTI submission for this control.
        /// </summary>
        public GatewaySubmission Submission
        {
            get
            {
                // Null whenever the data context is anything other than a GatewaySubmission, so every
                // handler checks for null before using it.
                return this.DataContext as GatewaySubmission;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public RtiSubmissionControl()
        {
            // Takes the same shared component-loading lock as the other controls.
            lock (Belvovan.Windows.Locks.LoadComponentLock)
            {
                this.InitializeComponent();
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the DataContextChanged event of our control.
        /// </summary>
        /// <param name="sender">The source of this event.</param>
        /// <param name="args">A <see cref="DependencyPropertyChangedEventArgs"/> object that describes the event arguments.</param>
        private void RtiSubmissionControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Reset member variables
            _isRefreshTabOnVisible = false;
            // Resetting these flags stops state from the previous submission from triggering a
            // refresh or the credential dialog for the new one.
            _isAfterSending = false;

            // Clear any existing handlers
            GatewaySubmission oldSubmission = args.OldValue as GatewaySubmission;
            if (oldSubmission != null)
            {
                // Unsubscribing stops the old submission's XML changes from clearing this
                // control's viewers, and stops it holding a reference to this control.
                oldSubmission.XmlChanged -= Submission_XmlChanged;
            }

            // Determine if this submission has been cancelled, and refresh the cancel message
            RefreshCancelMessage();

            // Scroll to the top of our content tab
            foreach (FlowDocumentScrollViewer fdsv in this.FindDescendants<FlowDocumentScrollViewer>())
            {
                ScrollViewer sv = fdsv.FindVisualDescendant<ScrollViewer>();
                if (sv != null)
                {
                    // A viewer whose template has not been applied yet has no ScrollViewer, hence
                    // the null check.
                    sv.ScrollToTop();
                }
            }

            // Force the flow document viewers to clear their flow document
            this.ContentFlowDocumentViewer.Document = null;
            // RefreshTab only converts into a viewer whose Document is null, so clearing both
            // documents forces a rebuild for the new submission. The refresh below is queued at
            // Background priority.
            this.XmlFlowDocumentViewer.Document = null;

            // If we have a submission, refresh the tab where necessary when the xml changes
            if (this.Submission != null)
            {
                // Refresh the active tab
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(RefreshTab));

                // Subscribe to the XmlChanged event
                this.Submission.XmlChanged += Submission_XmlChanged;
            }
        }

        /// <summary>
        /// Handles the IsVisibleChanged event of our control.
        /// </summary>
        /// <param name="sender">The source of this event.</param>
        /// <param name="args">A <see cref="DependencyPropertyChangedEventArgs"/> object that describes the event arguments.</param>
        private void RtiSubmissionControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Hidden controls are ignored. Any refresh deferred while hidden runs once, queued at
            // Background priority.
            if (!this.IsVisible) return;
            if (_isRefreshTabOnVisible)
            {
                _isRefreshTabOnVisible = false;
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(RefreshTab));
            }
        }
        
        /// <summary>
        /// Handles the XmlChanged event of our Submission.
        /// </summary>
        /// <param name="sender">The source of this event.</param>
        /// <param name="args">An <see cref="EventArgs"/> object that describes the event arguments.</param>
        private void Submission_XmlChanged(object sender, EventArgs args)
        {
            // Force the flow document viewers to clear their flow document
            this.ContentFlowDocumentViewer.Document = null;
            // Both documents are cleared even though only one tab is showing, so the other tab
            // rebuilds from the new XML when it is next selected.
            this.XmlFlowDocumentViewer.Document = null;
            
            // Refresh the active tab
            if (this.IsVisible)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(RefreshTab));
            }
            else
            {
                _isRefreshTabOnVisible = true;
            }
        }

        #endregion

        /// <summary>
        /// Refreshes the CancelMessage.
        /// </summary>
        public void RefreshCancelMessage()
        {
            // A cancel message appears only for a submission ready to send again, and only the latest message by Date
            // decides it. Name matching is case-sensitive substring matching, checked in order: a
            // name containing both "Shutdown" and "Timeout" gets the shutdown text.
            if (this.Submission != null && this.Submission.Status == GatewaySubmissionStatus.ReadyToSend)
            {
                // With no messages, FirstOrDefault gives null and the message is cleared.
                GatewayMessage msg = this.Submission.Messages.OrderByDescending(e => e.Date).FirstOrDefault();
                if (msg != null && msg.Name.Contains("Cancel"))
                {
                    if (msg.Name.Contains("Shutdown"))
                    {
                        this.CancelMessage = "A previous attempt to send this message was interrupted by an application shutdown. The submission was cancelled.";
                    }
                    else if (msg.Name.Contains("Timeout"))
                    {
                        this.CancelMessage = "A previous attempt to send this message did not not get a response from HMRC. The submission was cancelled.";
                    }
                    else if (msg.Name.Contains("Connection"))
                    {
                        this.CancelMessage = "A previous attempt to send this message failed due to a connectivity error. The submission was cancelled.";
                    }
                    else
                    {
                        this.CancelMessage = "A previous attempt to send this message was manually cancelled.";
                    }
                }
                else
                {
                    this.CancelMessage = null;
                }
            }
            else
            {
                this.CancelMessage = null;
            }
        }

        /// <summary>
		/// Handles the TargetUpdated event of the our content control.
		/// </summary>
		/// <remarks>
		/// We refresh the cancel message, and after sending check whether the submission was rejected because of invalid credentials.
		/// </remarks>
		/// <param name="sender">The source of this event.</param>
		/// <param name="args">A <see cref="DataTransferEventArgs"/> object that describes the event arguments.</param>
        private void FrameworkElement_TargetUpdated(object sender, DataTransferEventArgs args)
        {
            // Prevent any higher elements handling this event
            args.Handled = true;

            // Determine if this submission has been cancelled, and refresh the cancel message
            RefreshCancelMessage();
            // Only after a send, for a rejected submission, does a "Submission Error" message whose XML
            // contains "<Number>1046</Number>" prompt about the Sender ID and password.
            if (_isAfterSending)
            {
                if (this.Submission != null)
                {
                    if (this.Submission.Status == GatewaySubmissionStatus.Rejected)
                    {
                        if (this.Submission.Messages.Any(e => e.Name == "Submission Error" && e.Xml.IndexOf("<Number>1046</Number>") > -1))
                        {
                            YesNoDialog dlg = new YesNoDialog()
                            {
                                Title = "BrightPay 2013/14",
                                Message = "Your submission was rejected because of an incorrect Sender ID and Password combination.",
                                AdditionalInformation = "Please ensure you have entered your Sender ID and Password correctly.",
                                YesButtonLabel = "Edit Sender ID / Password",
                                NoButtonLabel = "Close",
                                Owner = Window.GetWindow(this)
                            };
                            bool? result = dlg.ShowDialog();
                            if (result.HasValue && result.Value)
                            {
                                // Yes navigates to the employer's RTI settings. No, or closing the
                                // dialog, which gives a null result, does nothing further.
                                this.FindNavigator().Navigate(this.Dispatcher, "Employer/Details/RTI Submissions");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the TabControls.
        /// </summary>
        /// <param name="sender">The source of this event.</param>
        /// <param name="args">A <see cref="SelectionChangedEventArgs"/> object that describes the event arguments.</param>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // Queued at Background priority so RefreshTab runs after the selection change
            // completes. It does nothing when the selected tab already has a document.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(RefreshTab));
        }

        /// <summary>
		/// Handles the Clicked event of the our Send buttons
		/// </summary>
		/// <param name="sender">The source of this event.</param>
		/// <param name="args">A <see cref="RoutedEventArgs"/> object that describes the event arguments.</param>
        private void SendButton_Click(object sender, RoutedEventArgs args)
        {
            // The click only records that a send happened, so that later binding updates check the
            // result for a credential rejection.
            _isAfterSending = true;
        }
        

        /// <summary>
        /// This method is used to only update the currently visible tab after data has changed.
        /// </summary>
        private void RefreshTab()
        {
            // Each tab converts at most once per XML change, and only while it is selected and its
            // viewer is empty.
            if (this.Submission == null) return;
            if (this.ContentTabItem.IsSelected && this.ContentFlowDocumentViewer.Document == null)
            {
                // An empty Background-priority Invoke lets pending higher-priority work, such as
                // rendering, run before the conversion blocks the UI thread.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));

                // Initialise our converter
                if (_rtiSubmissionXmlToFlowDocumentConverter == null)
                {
                    _rtiSubmissionXmlToFlowDocumentConverter = new RtiSubmissionXmlToFlowDocumentConverter();
                }

                // Convert the XML
                FlowDocument fd = (FlowDocument)_rtiSubmissionXmlToFlowDocumentConverter.Convert(this.Submission.Xml,
                    typeof(FlowDocument), null, CultureInfo.CurrentUICulture);

                // Load this onto the flow document viewer
                this.ContentFlowDocumentViewer.Document = fd;
            }
            else if (this.XmlTabItem.IsSelected && this.XmlFlowDocumentViewer.Document == null)
            {
                // Same flush as for the content tab, before the raw XML conversion blocks the
                // thread.
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));

                // Initialise our converter
                if (_xmlToFlowDocumentConverter == null)
                {
                    _xmlToFlowDocumentConverter = new XmlToFlowDocumentConverter();
                }

                // Convert the XML
                FlowDocument fd = (FlowDocument)_xmlToFlowDocumentConverter.Convert(this.Submission.Xml,
                    typeof(FlowDocument), null, CultureInfo.CurrentUICulture);

                // Load this onto the flow document viewer
                this.XmlFlowDocumentViewer.Document = fd;
            }
        }
    }
}
