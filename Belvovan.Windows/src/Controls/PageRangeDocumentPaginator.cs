using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// Passes on only the pages of a user page range (1-based, inclusive) of another paginator.
    /// </summary>
    public class PageRangeDocumentPaginator : DocumentPaginator
    {
        private readonly DocumentPaginator _paginator;
        private readonly int _startIndex;
        private readonly int _endIndex;

        public PageRangeDocumentPaginator(DocumentPaginator paginator, PageRange pageRange)
        {
            _paginator = paginator;
            _paginator.ComputePageCount();
            _startIndex = pageRange.PageFrom - 1;
            _endIndex = System.Math.Min(pageRange.PageTo, _paginator.PageCount) - 1;
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            return _paginator.GetPage(_startIndex + pageNumber);
        }

        public override bool IsPageCountValid => true;

        public override int PageCount => _startIndex > _endIndex ? 0 : _endIndex - _startIndex + 1;

        public override Size PageSize
        {
            get => _paginator.PageSize;
            set => _paginator.PageSize = value;
        }

        public override IDocumentPaginatorSource Source => _paginator.Source;
    }
}
