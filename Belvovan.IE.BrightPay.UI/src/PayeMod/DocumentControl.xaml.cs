/*
 * Shows a flow document taken from the data context, converting it to a print document
 * asynchronously with a loading control visible meanwhile.
 */
using System.Windows;
using System.Windows.Controls;
using Belvovan.IE.BrightPay.Data;
using Belvovan.Windows.Documents;
using Utilities = Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.UI.PayeMod
{
    public partial class DocumentControl : UserControl
    {
        public DocumentControl()
        {
            InitializeComponent();
        }

        private async void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Clearing first keeps an old document from showing while a new one loads, or when the
            // new context is not a flow document.
            _documentViewer.Document = null;

            if (!(args.NewValue is Utilities.Documents.FlowDocument document))
            {
                return;
            }

            if (_loadingContentControl.Content == null)
            {
                _loadingContentControl.Content = new LoadingControl();
            }

            var printDocument = await document.GetPrintDocumentAsync();

            _documentViewer.Document = printDocument;
            _loadingContentControl.Content = null;
        }
    }
}
