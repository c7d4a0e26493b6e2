/*
 * Shows a list of payslip report columns that the user can mark, with buttons to select all or
 * none, and hands back the marked columns. The constructor copies the given columns into a List
 * stored as the view source, and every handler and GetSelectedColumns casts that source back to
 * the same list type. DialogResult records whether OK or Cancel closed the dialog.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Window = Belvovan.UK.BrightPay.Controls.Window;

namespace Belvovan.UK.BrightPay.UI.Analysis3
{
    /// <summary>
    /// Interaction logic for SelectColumnsDialog.xaml
    /// </summary>
    public partial class SelectColumnsDialog : Window
    {
        public CollectionViewSource ColumnsViewSource { get; private set; }

        public SelectColumnsDialog(IEnumerable<Selectable<PayslipReportColumn>> columns)
        {
            // The copy is made before InitializeComponent so the source already exists when the
            // markup is loaded.
            ColumnsViewSource = new CollectionViewSource { Source = columns.ToList() };
            InitializeComponent();
        }

        private void SelectAllButton_Click(object sender, RoutedEventArgs args)
        {
            foreach (Selectable<PayslipReportColumn> item in (List<Selectable<PayslipReportColumn>>)ColumnsViewSource.Source)
            {
                item.IsSelected = true;
            }
        }

        private void SelectNoneButton_Click(object sender, RoutedEventArgs args)
        {
            foreach (Selectable<PayslipReportColumn> item in (List<Selectable<PayslipReportColumn>>)ColumnsViewSource.Source)
            {
                item.IsSelected = false;
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }

        public IEnumerable<PayslipReportColumn> GetSelectedColumns()
        {
            // The query is lazy, so it reflects each item's IsSelected at the moment the result is
            // enumerated.
            return ((List<Selectable<PayslipReportColumn>>)ColumnsViewSource.Source)
                .Where(e => e.IsSelected)
                .Select(e => e.Item);
        }
    }
}
