using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Belvovan.UK.BrightPay.Converters;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows.Converters;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// Shows the gateway submission in its DataContext: its content, HMRC's response and its XML,
    /// each on a tab. A tab's document is built when the tab is first shown for the submission.
    /// </summary>
    public partial class GatewaySubmissionControl : UserControl
    {
        private readonly RtiSubmissionXmlToFlowDocumentConverter _contentConverter = new RtiSubmissionXmlToFlowDocumentConverter();
        private readonly XmlToFlowDocumentConverter _xmlConverter = new XmlToFlowDocumentConverter();

        public GatewaySubmissionControl()
        {
            InitializeComponent();
        }

        public GatewaySubmission Submission => DataContext as GatewaySubmission;

        /// <summary>A late reporting reason is given only on a full payment submission.</summary>
        public bool IsLateReportingReasonApplicable => Submission != null && (Submission.Type == GatewaySubmissionType.Fps || Submission.Type == GatewaySubmissionType.AdditionalFps);

        public FlowDocument GetContentDocument()
        {
            return (FlowDocument) _contentConverter.Convert(Submission?.Xml, typeof(FlowDocument), null, CultureInfo.CurrentUICulture);
        }

        public FlowDocument GetResponseContentDocument()
        {
            return (FlowDocument) _xmlConverter.Convert(Submission?.ResponseContent, typeof(FlowDocument), null, CultureInfo.CurrentUICulture);
        }

        public FlowDocument GetXmlDocument()
        {
            return (FlowDocument) _xmlConverter.Convert(Submission?.Xml, typeof(FlowDocument), null, CultureInfo.CurrentUICulture);
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            ContentFlowDocumentViewer.Document = null;
            ResponseContentFlowDocumentViewer.Document = null;
            XmlFlowDocumentViewer.Document = null;
            RefreshTab();
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // Selection changes bubble up from controls inside the tabs too.
            if (args.Source is TabControl)
                RefreshTab();
        }

        private void RefreshTab()
        {
            if (Submission == null)
                return;
            if (ContentTabItem.IsSelected && ContentFlowDocumentViewer.Document == null)
                ContentFlowDocumentViewer.Document = GetContentDocument();
            else if (ResponseContentTabItem.IsSelected && ResponseContentFlowDocumentViewer.Document == null)
                ResponseContentFlowDocumentViewer.Document = GetResponseContentDocument();
            else if (XmlTabItem.IsSelected && XmlFlowDocumentViewer.Document == null)
                XmlFlowDocumentViewer.Document = GetXmlDocument();
        }
    }
}
