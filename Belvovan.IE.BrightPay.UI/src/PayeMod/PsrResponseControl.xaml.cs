using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Win32;
using Newtonsoft.Json;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Documents;
using Belvovan.IE.BrightPay.Data.Ros;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;

namespace Belvovan.IE.BrightPay.UI.PayeMod
{
    /// <summary>
    /// Shows Revenue's response to a PSR: the per-employee results and the response JSON.
    /// </summary>
    public partial class PsrResponseControl : Belvovan.IE.BrightPay.Controls.UserControl
    {
        public PsrResponseControl()
        {
            InitializeComponent();
        }

        public PsrResponseControl(Psr psr)
        {
            DataContext = psr;

            InitializeComponent();
        }

        public Psr Psr
        {
            get { return DataContext as Psr; }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;

            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                if (Psr != null)
                {
                    UserControl_DataContextChanged(this, new DependencyPropertyChangedEventArgs(DataContextProperty, null, Psr));
                }
            }));
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            _summaryDocumentControl.DataContext = null;
            _jsonDocumentControl.DataContext = null;

            if (!(args.NewValue is Psr))
            {
                return;
            }

            ((TabItem)_tabControl.SelectedItem).RaiseEvent(new RoutedEventArgs(TabControl.SelectedEvent));
        }

        private void SummaryTabItem_Selected(object sender, RoutedEventArgs args)
        {
            if (_summaryDocumentControl == null || _summaryDocumentControl.DataContext != null)
            {
                return;
            }

            var items = GetResponseItems();

            if (items.Count == 0)
            {
                return;
            }

            _summaryDocumentControl.DataContext = new PsrResponseDocument(items);
        }

        private void JsonTabItem_Selected(object sender, RoutedEventArgs args)
        {
            if (_jsonDocumentControl == null || _jsonDocumentControl.DataContext != null)
            {
                return;
            }

            if (Psr?.CompressedResponseJson == null)
            {
                return;
            }

            _jsonDocumentControl.DataContext = new JsonDocument(Psr.ResponseJson);
        }

        /// <summary>
        /// One row per error of each rejected payslip, then one row per accepted payslip; rejected
        /// rows come first so the document heads each group once.
        /// </summary>
        private List<PsrResponseItemData> GetResponseItems()
        {
            var items = new List<PsrResponseItemData>();

            if (Psr?.CompressedResponseJson == null || Psr.IsDeletion)
            {
                return items;
            }

            var response = JsonConvert.DeserializeObject<PsrResponse>(Psr.ResponseJson);

            if (response == null)
            {
                return items;
            }

            var rejectedLineItemIds = new List<string>();

            foreach (var invalidPayslip in response.InvalidPayslips ?? new List<PsrPayslipResult>())
            {
                rejectedLineItemIds.Add(invalidPayslip.LineItemId);

                var payslip = Psr.PayslipAssociations.FirstOrDefault(e => string.Equals(e.LineItemId, invalidPayslip.LineItemId, StringComparison.OrdinalIgnoreCase))?.Payslip;

                if (payslip == null)
                {
                    continue;
                }

                foreach (var error in invalidPayslip.Errors ?? new List<RosError>())
                {
                    items.Add(new PsrResponseItemData { Employee = payslip.Employee, Result = "Rejected", Code = error.Code, Description = error.Description });
                }
            }

            foreach (var payslipAssociation in Psr.PayslipAssociations.Where(e => !rejectedLineItemIds.Contains(e.LineItemId, StringComparer.OrdinalIgnoreCase)))
            {
                items.Add(new PsrResponseItemData { Employee = payslipAssociation.Payslip.Employee, Result = "Accepted" });
            }

            return items;
        }

        /// <summary>
        /// Prints the document on the visible tab; the command parameter must supply the Period.
        /// </summary>
        private void Print_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            if (!(this.FindDescendant((DocumentControl e) => e.IsVisible)?.DataContext is Utilities.Documents.FlowDocument document))
            {
                new MessageDialog { Title = "BrightPay 2026", Message = "The selected content is not printable.", Owner = Window.GetWindow(this) }.ShowDialog();
                return;
            }

            if (!(args.Parameter is Period period))
            {
                return;
            }

            var name = document is JsonDocument ? "PSR Response JSON" : "PSR Response Summary";

            DocumentUtilities.AddTitleHeader(document, "PSR", "#006fb6", period.Context.Employer.Name, string.Format("{0} {1} – Response", period.Type.Name, period.Number), 0.16);

            this.FindWindow<MainWindow>().RegisterChildWindow
            (
                document.GetPrintDocument().PrintPreview
                (
                    Dispatcher, new DocumentInfo(new DocumentSettings(name, false), PageOrientation.Portrait, Entities.Employer.GetClientRecipientOptions())
                    {
                        Title = string.Format("{0} - {1} - {2} {3}", Entities.Employer.Name, name, period.Type.Name, period.Number),
                        ExportPath = App.GetExportPath(Entities.FilePath, "Reports")
                    }
                )
            );

            document.RemoveAt(0);
        }

        /// <summary>
        /// Export writes the response JSON, whichever tab is showing.
        /// </summary>
        private void Export_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            if (Psr?.CompressedResponseJson == null)
            {
                new MessageDialog { Title = "BrightPay 2026", Message = "The selected content is not exportable.", Owner = Window.GetWindow(this) }.ShowDialog();
                return;
            }

            var saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = App.GetExportPath(Entities.FilePath, "Submissions"),
                FileName = FileUtilities.RemoveInvalidFilenameCharacters(string.Format("{0} - PSR Response JSON - {1} {2}", Entities.Employer.Name, Psr.Period.Type.Name, Psr.Period.Number), ""),
                Filter = "JSON Files (*.json)|*.json|All Files (*.*)|*.*",
                OverwritePrompt = true,
                AddExtension = true
            };

            if (saveFileDialog.ShowDialog() != true)
            {
                return;
            }

            try
            {
                File.WriteAllText(saveFileDialog.FileName, Psr.ResponseJson.ToFormattedJson(), Encoding.UTF8);
            }
            catch
            {
                new MessageDialog
                {
                    Title = "BrightPay 2026",
                    Message = "There was an error saving the file.",
                    AdditionalInformation = "Please ensure the selected file location is valid, not already in use by another process, and that you have the required permissions."
                }.ShowDialog();
            }
        }
    }
}
