using System.Threading.Tasks;
using System.Windows.Documents;
using System.Windows.Markup;

namespace Belvovan.Windows.Documents
{
    /// <summary>
    /// Turns the documents the data layers build into the WPF documents the viewers print.
    /// </summary>
    public static class PrintDocumentExtensions
    {
        /// <summary>
        /// The document as a WPF flow document (parsed from its XAML).
        /// </summary>
        public static FlowDocument GetPrintDocument(this Belvovan.Utilities.Documents.FlowDocument document)
        {
            return (FlowDocument)XamlReader.Parse(document.GetXaml());
        }

        /// <summary>
        /// As <see cref="GetPrintDocument"/>, with the XAML written off the calling thread; the
        /// WPF document is made on the calling thread, which owns it.
        /// </summary>
        public static async Task<FlowDocument> GetPrintDocumentAsync(this Belvovan.Utilities.Documents.FlowDocument document)
        {
            return (FlowDocument)XamlReader.Parse(await document.GetXamlAsync());
        }

        /// <summary>
        /// Builds every page of the document now, for printing without the viewer.
        /// </summary>
        public static void AddAllPages(this AsyncronousFixedDocumentBuilder builder)
        {
            if (builder.ProjectedNumberOfPages <= 0)
            {
                return;
            }

            while (builder.AddNextPage())
            {
            }
        }

        public static DocumentPaginator GetDocumentPaginator(this FixedDocumentBuilder builder)
        {
            return builder.FixedDocument.DocumentPaginator;
        }
    }
}
