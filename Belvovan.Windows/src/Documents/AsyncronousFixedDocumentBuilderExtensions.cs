using System.Windows;
using Belvovan.Utilities.Documents;
using Belvovan.Windows.Controls;

namespace Belvovan.Windows.Documents
{
    public static class AsyncronousFixedDocumentBuilderExtensions
    {
        /// <summary>
        /// Shows the document in a viewer window (from which it can be printed, exported or sent)
        /// and returns the window.
        /// </summary>
        public static Window PrintPreview(this AsyncronousFixedDocumentBuilder document, DocumentInfo documentInfo)
        {
            var window = new FixedDocumentViewerWindow(document, documentInfo);
            window.Show();
            return window;
        }
    }
}
