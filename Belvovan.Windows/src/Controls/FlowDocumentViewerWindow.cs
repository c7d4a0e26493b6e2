using System;
using System.Configuration;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using Belvovan.Windows.Documents;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// Shows a flow document in the fixed document viewer, paginated with the print page size and
    /// margins kept in the settings (keys such as "P45_PrintPageWidth" when PageSetupHeader is
    /// "P45", or "PrintPageWidth" with no header; sizes in inches).
    /// </summary>
    public class FlowDocumentViewerWindow : FixedDocumentViewerWindow
    {
        private readonly ApplicationSettingsBase _settings;

        public string PageSetupHeader { get; set; }

        public FlowDocument FlowDocument { get; set; }

        public FlowDocumentViewerWindow(ApplicationSettingsBase settings)
        {
            _settings = settings;
            IsIndeterminateLoading = true;
            Loaded += FlowDocumentViewerWindow_Loaded;
        }

        private void FlowDocumentViewerWindow_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= FlowDocumentViewerWindow_Loaded;
            if (FlowDocument == null)
                return;

            string path = Path.GetTempFileName();
            FlowDocument.SaveAsXpsDocument(path, _settings, string.IsNullOrWhiteSpace(PageSetupHeader) ? null : PageSetupHeader + "_");
            var xpsDocument = new XpsDocument(path, FileAccess.Read);
            Closed += (s, a) =>
            {
                xpsDocument.Close();
                try { File.Delete(path); }
                catch { }
            };
            IsIndeterminateLoading = false;
            Document = xpsDocument.GetFixedDocumentSequence();
        }
    }
}
