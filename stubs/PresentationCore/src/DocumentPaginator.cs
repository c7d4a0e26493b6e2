// Stand-in for System.Windows.Documents.DocumentPaginator, DocumentPage and IDocumentPaginatorSource
// of WPF's PresentationCore, which Mono does not have: the members the contracts libraries'
// paginators (ContractDocumentPaginator, HandbookDocumentPaginator, PrivacyPolicyDocumentPaginator)
// override or call. Pages are rendered by WPF only; nothing here lays out a document.
using System.Windows;

namespace System.Windows.Documents
{
    public interface IDocumentPaginatorSource
    {
        DocumentPaginator DocumentPaginator { get; }
    }

    public class DocumentPage
    {
    }

    public abstract class DocumentPaginator
    {
        public abstract DocumentPage GetPage(int pageNumber);

        public abstract bool IsPageCountValid { get; }

        public abstract int PageCount { get; }

        public abstract Size PageSize { get; set; }

        public abstract IDocumentPaginatorSource Source { get; }

        public virtual void ComputePageCount()
        {
        }
    }
}
