/*
 * Lets the user choose which payslip columns appear in the period summary. The employer stores
 * these as one semicolon-separated string of property names. The dialog wraps each available
 * column in a selectable item ticked when its name is stored. OK writes the ticked names back and
 * saves the context, refusing an empty selection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Payroll;

public partial class SelectPeriodSummaryColumnsDialog
{
    private readonly Entities _context;

    public CollectionViewSource ColumnsSelectionViewSource { get; set; }

    public SelectPeriodSummaryColumnsDialog(Entities context)
    {
        _context = context;
        // Names are matched exactly, so a stored name that no longer matches any column is
        // silently dropped on the next save.
        var selectedPropertyNames = _context.Employer.PeriodSummaryColumns.Split(';');

        ColumnsSelectionViewSource = new CollectionViewSource()
        {
            Source = Payslip.GetColumns().Select(e => new Selectable<ColumnData>(e, selectedPropertyNames.Contains(e.PropertyName))).ToList()
        };

        InitializeComponent();
    }

    private void OkButton_Click(object sender, RoutedEventArgs args)
    {
        // For example, ticking columns A and B produces "A;B".
        var selectedColumns = string.Join(
            ";",
            (ColumnsSelectionViewSource.Source as List<Selectable<ColumnData>>)
            .Where(e => e.IsSelected)
            .Select(e => e.Item.PropertyName));

        // An empty join means nothing was ticked. The dialog shows a message and stays open
        // without saving.
        if (string.IsNullOrEmpty(selectedColumns))
        {
            var messageDialog = new MessageDialog()
            {
                Title = Title,
                Message = "Please select at least one item.",
                Owner = this
            };
            messageDialog.ShowDialog();
            return;
        }

        _context.Employer.PeriodSummaryColumns = selectedColumns;
        // This saves the whole context, including any other pending changes it holds.
        _context.SaveChanges();

        DialogResult = true;
        Close();
    }

    private void CancelButton_Click(object sender, RoutedEventArgs args)
    {
        DialogResult = false;
        Close();
    }
}
