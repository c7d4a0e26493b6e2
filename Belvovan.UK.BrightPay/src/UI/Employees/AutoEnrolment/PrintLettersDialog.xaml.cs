using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Documents;
using Belvovan.Utilities;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment
{
    /// <summary>
    /// Prints the auto enrolment letter of each employee ticked (all at first), as one print job named after the
    /// letter.
    /// </summary>
    public partial class PrintLettersDialog
    {
        private readonly string _letterName;

        public List<Selectable<Payslip>> Payslips { get; }

        public PrintLettersDialog(IEnumerable<Payslip> payslips, string letterName)
        {
            Payslips = payslips.Select(e => new Selectable<Payslip>(e, true)).ToList();
            _letterName = letterName;
            InitializeComponent();
        }

        /// <summary>
        /// The letters of the payslips as a printable document.
        /// </summary>
        internal static FlowDocument GetLettersDocument(IEnumerable<Payslip> payslips)
        {
            return new AeLetterDocument(payslips).WithDefaultClasses().GetPrintDocument();
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            var payslips = Payslips.Where(e => e.IsSelected).Select(e => e.Item).ToList();
            var dialog = new PrintDialog();
            if (!payslips.Any() || dialog.ShowDialog() != true)
                return;
            FlowDocument document = GetLettersDocument(payslips);
            document.PageWidth = dialog.PrintableAreaWidth;
            document.PageHeight = dialog.PrintableAreaHeight;
            document.PagePadding = new Thickness(72);
            document.ColumnWidth = double.PositiveInfinity;
            dialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, _letterName);
            DialogResult = true;
            Close();
        }
    }
}
