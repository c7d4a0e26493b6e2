/*
 * Prints, or previews in the main window's document viewer, a tax period's or a single
 * subcontractor's closed payment and deduction statements with non-zero net pay. Selection works
 * as in the export dialog. The print template comes from the employer's stored setting, which on
 * load is reset to the first known template if it names none in the list. That change, like any
 * made while the dialog is open, is saved on close only when the context had no unsaved changes at
 * load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Extensions = Belvovan.Windows.Extensions;
using Belvovan.BrightPay.Cloud.Wpf;

namespace Belvovan.UK.BrightPay.UI.Cis
{
    public partial class PrintStatementsDialog
    {
        /// <summary>
        /// True when the entity context already had unsaved changes at load; closing then skips
        /// saving.
        /// </summary>
        private bool _alreadyHasChanges;

        private TaxPeriod Period => DataContext as TaxPeriod;
        
        private Subcontractor Subcontractor => DataContext as Subcontractor;

        public PrintStatementsDialog()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= Window_Loaded;
            _alreadyHasChanges = Entities.HasChanges();
            Closing += Window_Closing;
            if (Period != null)
            {
                Title = $"Print Payment and Deduction Statements ({Period.Type.Name} Ending {Period.EndDate.ToString("d MMMM")})";
                PayslipSelectionListControl.AddRange(Period.GetSubcontractorPayslipDelegates(Entities).Where(e => !e.IsOpen && e.NetPay != 0), false);
            }
            else if (Subcontractor != null)
            {
                Title = $"Print Payment and Deduction Statements ({Subcontractor.TradingName})";
                PayslipSelectionListControl.IsSubcontractorOrderingDisabled = true;
                PayslipSelectionListControl.AddRange(Subcontractor.GetClosedPayslips().Where(e => e.NetPay != 0), false);
            }
            var designTemplates = GetDesignTemplates();
            if (!designTemplates.Any(e => e.Identifier == Entities.Employer.SubcontractorPayslipPrintTemplate))
            {
                // First() is safe here because GetDesignTemplates always returns one template.
                Entities.Employer.SubcontractorPayslipPrintTemplate = designTemplates.First().Identifier;
            }
            TemplateComboBox.ItemsSource = designTemplates;
        }

        /// <summary>
        /// Builds a new list on each call; the load check above relies on its first entry as the
        /// fallback.
        /// </summary>
        internal static List<DesignTemplate> GetDesignTemplates()
        {
            return new List<DesignTemplate>
            {
                new DesignTemplate("Hmrc", "HMRC - One Per Page - A4 Blank", "Prints one statement per page on blank A4 paper.", "/Resources/Templates/Cis/Hmrc-PrintPreview.png")
            };
        }

        private void Window_Closing(object sender, CancelEventArgs args)
        {
            if (!_alreadyHasChanges) 
            {
                Entities.SaveChanges();
            }
        }

        private void PrintButton_Click(object sender, RoutedEventArgs args)
        {
            var dialog = new PrintDialog();
            dialog.FixPrintTicket();
            // Landscape is set before the dialog opens, so the user sees and can still change it.
            if (((DesignTemplate) TemplateComboBox.SelectedItem).IsPrintLandscape)
            {
                dialog.PrintTicket.PageOrientation = PageOrientation.Landscape;
            }
            // A cancelled print dialog leaves this dialog open with nothing printed.
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            // The document is built only after the user confirms, from the selected payslips'
            // printable forms and the employer's stored template.
            var document = new SubcontractorPayslipDocument(GetRelevantPayslips().Select(e => e.GetPrintablePayslip()).ToArray(), Entities.Employer.SubcontractorPayslipPrintTemplate);
            document.AddAllPages();
            dialog.PrintDocument(document.GetDocumentPaginator(), "Payment and Deduction Statements");
            Close();
        }

        private void PrintPreviewButton_Click(object sender, RoutedEventArgs args)
        {
            string title;
            // Without a period or subcontractor as DataContext there is no title, and no preview
            // opens.
            if (Period != null)
            {
                title = $"Payment and Deduction Statements in {Period.Type.Name} ending {Period.EndDate.ToString("d MMMM")} ";
            }
            else if (Subcontractor != null)
            {
                title = $"{Subcontractor.TradingName} - Payment and Deduction Statements";
            }
            else
            {
                return;
            }
            // The preview opens in the main window's viewer and leaves this dialog open.
            this.FindWindow<MainWindow>().ShowSubcontractorPayslipsDocumentViewerWindow(title, Entities.Employer.SubcontractorPayslipPrintTemplate, GetRelevantPayslips().Select(e => e.GetPrintablePayslip()).ToArray());
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;
            Close();    
        }

        private IEnumerable<SubcontractorPayslip> GetRelevantPayslips()
        {
            // Period mode looks up each selected subcontractor's payslip for the period;
            // subcontractor mode uses the selected payslips. Nulls are dropped, and evaluation is
            // lazy.
            return PayslipSelectionListControl.GetSelectedPayslips().Select(e => Period == null ? e as SubcontractorPayslip : e.Subcontractor.GetPayslip(Period)).Where(e => e != null);
        }

    }
}
