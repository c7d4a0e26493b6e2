using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// A print dialog that is always shown and used on the owner window's thread.
    /// </summary>
    public class ThreadSafePrintDialog
    {
        private readonly PrintDialog _printDialog = new PrintDialog();

        public bool IsPageRangeEnabled
        {
            get => _printDialog.UserPageRangeEnabled;
            set => _printDialog.UserPageRangeEnabled = value;
        }

        public PageRange PageRange
        {
            get => _printDialog.PageRange;
            set => _printDialog.PageRange = value;
        }

        public PageRangeSelection PageRangeSelection
        {
            get => _printDialog.PageRangeSelection;
            set => _printDialog.PageRangeSelection = value;
        }

        public PrintTicket PrintTicket
        {
            get => _printDialog.PrintTicket;
            set => _printDialog.PrintTicket = value;
        }

        public bool? ShowDialog(Window owner)
        {
            return owner.Dispatcher.Invoke(() => _printDialog.ShowDialog());
        }

        public void PrintDocument(DocumentPaginator documentPaginator, string description)
        {
            _printDialog.PrintDocument(documentPaginator, description);
        }
    }
}
