using System.Windows;
using System.Windows.Input;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Documents;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;

namespace Belvovan.IE.BrightPay.UI.PayeMod
{
    /// <summary>
    /// Shows the log of the updates made to employees from their RPNs.
    /// </summary>
    public partial class RpnActionsDialog
    {
        public RpnActionsDialog()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= Window_Loaded;

            _documentControl.DataContext = new RpnActionsDocument(Entities);
        }

        private void Print_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            if (!(_documentControl.DataContext is FlowDocument document))
            {
                return;
            }

            this.FindWindow<MainWindow>().RegisterChildWindow(document.GetPrintDocument().PrintPreview(Dispatcher, new DocumentInfo(new DocumentSettings("RPN Update Log", false), PageOrientation.Portrait, Entities.Employer.GetClientRecipientOptions())
            {
                Title = string.Format("{0} - RPN Update Log", Entities.Employer.Name),
                ExportPath = App.GetExportPath(Entities.FilePath, "Reports")
            }));
        }
    }
}
