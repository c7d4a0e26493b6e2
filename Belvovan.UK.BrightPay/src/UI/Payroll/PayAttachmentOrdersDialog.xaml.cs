/*
 * Builds an attachment order requirements report for one pay period and lets the user print or
 * export it. When the dialog loads, the payslips that are not open, have no pre-paying period
 * number and have at least one attachment order deduction are added to a selection list. Each
 * selection change rebuilds the report from the selected payslips, or clears it when none are
 * selected. Printing and exporting act on the visible report control and are enabled only while a
 * visible list box has a selected item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI.Analysis;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using MessageBoxButton = System.Windows.MessageBoxButton;
using UserControl = System.Windows.Controls.UserControl;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
    /// <summary>
    /// The employee attachment order dialog.
    /// </summary>
    public partial class PayAttachmentOrdersDialog
    {
        /// <summary>
        /// Instantiates a new attachment order dialog.
        /// </summary>
        public PayAttachmentOrdersDialog()
        {
            InitializeComponent();
        }

        private Period Period
        {
            // The DataContext must be a Period: any other type makes this cast throw, and a null
            // DataContext makes the Loaded handler fail when it reads Payslips.
            get { return (Period) DataContext; }
        }

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs args)
        {
            // Removing the handler means the list is filled and the selection handler attached
            // only once, even if Loaded is raised again.
            Loaded -= Window_Loaded;
            _payslipSelectionListControl.SelectionChanged += SelectionChanged;
            _payslipSelectionListControl.AddRange(Period.Payslips.Where(e => e.IsOpen == false && e.PrePayingPeriodNumber == null && e.AttachmentOrderDeductions.Any()));
        }

        private void SelectionChanged(object sender, EventArgs args)
        {
            UpdateReport();
        }

        private void UpdateReport()
        {
            var payslips = _payslipSelectionListControl.GetSelectedPayslips();
            // With nothing selected the report is cleared instead of being built from an empty
            // set.
            if (!payslips.Any())
            {
                DataReportControl.ClearReport();
                return;
            }
            DataReportControl.DataSet = Period.GetAttachmentOrdersRequirementsSummary(payslips);
            DataReportControl.RenderOnScreen();
        }

        #region - - Command Executions - -

        private void Print_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // The title and the exported document both come from the visible report control, and
            // the document carries the employer and period subtitle. The window is shown without
            // blocking this dialog.
            var window = new FixedDocumentViewerWindow
            {
                Title = this.FindDescendant<DataReportControl>(e => e.IsVisible).Title,
                Document = this.FindDescendant<DataReportControl>(e => e.IsVisible).ExportFixedDocument(GetSubtitle())
            };
            window.Show();
        }

        private void Print_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            // The null check stops the second lookup from failing when no list box is visible, and
            // an index of -1 means nothing is selected.
            args.CanExecute = this.FindDescendant<ListBox>(e => e.IsVisible) != null && this.FindDescendant<ListBox>(e => e.IsVisible).SelectedIndex > -1;
        }

        private void Export_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            this.FindDescendant<DataReportControl>(e => e.IsVisible).ShowExportDialog(null);
        }

        private void Export_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = this.FindDescendant<ListBox>(e => e.IsVisible) != null && this.FindDescendant<ListBox>(e => e.IsVisible).SelectedIndex > -1;
        }

        #endregion

        #region - - Button / Field Events - -

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new MessageDialog();
            dialog.Title = "BrightPay 2012/13";
            dialog.Message = "Coming soon.";
            dialog.AdditionalInformation = "This feature will be ready for the 2012/13 version of BrightPay.";
            dialog.Owner = this;
            dialog.ShowDialog();
        }

        #endregion

        private string GetSubtitle()
        {
            // For a period whose type is named Weekly and whose number is 5, this gives the
            // employer name, then "Weekly 5", then the end date as day/month/year in brackets.
            return string.Format("{0} - {1} {2} (ending {3})", Entities.Employer.Name, Period.Type.Name, Period.Number, Period.EndDate.ToString("dd/MM/yyyy"));
        }
    }
}
