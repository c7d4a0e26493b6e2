/*
 * Merges flow documents and renders them as paged XPS. SaveAsXpsDocument paginates a document into
 * an XPS file, optionally applying page size, margins and orientation from application settings
 * and restoring the document's layout afterwards. The PrintPreview overloads show a viewer window
 * in its loading state, save the document to a temporary file through the dispatcher, then open
 * that file for the window. The file stays open while the window is up and is deleted when it
 * closes, or at once if the window was closed during the save.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Belvovan.Windows.Controls;
using FlowDocument = System.Windows.Documents.FlowDocument;

namespace Belvovan.Windows.Documents
{
    public static class FlowDocumentExtensions
    {
        public static void AddDocument(this FlowDocument masterDocument, FlowDocument document, bool breakPageBefore = false)
        {
            // Copying to a list lets the first block be indexed, and the source collection is not
            // enumerated while its blocks are added elsewhere. An empty document changes nothing.
            var blocks = document.Blocks.ToList();
            if (blocks.Count == 0)
            {
                return;
            }

            if (breakPageBefore)
            {
                blocks[0].BreakPageBefore = true;
            }

            masterDocument.Blocks.AddRange(blocks);
        }

        public static Window PrintPreview(this FlowDocument document, Dispatcher dispatcher, string title, ApplicationSettingsBase settings = null, string settingsPrefix = null, PageOrientation? overridingOrientation = null)
        {
            // Same as the next overload, without an export path.
            return document.PrintPreview(dispatcher, title, null, settings, settingsPrefix, overridingOrientation);
        }

        public static Window PrintPreview(this FlowDocument document, Dispatcher dispatcher, string title, string exportPath, ApplicationSettingsBase settings = null, string settingsPrefix = null, PageOrientation? overridingOrientation = null)
        {
            // Landscape comes from overridingOrientation when given. Otherwise it comes from the
            // PrintIsLandscape setting, named with the prefix and an underscore unless the prefix
            // is blank (prefix Report reads Report_PrintIsLandscape). Otherwise it is false.
            var fixedDocumentViewerWindow = new FixedDocumentViewerWindow
            {
                Title = title,
                IsIndeterminateLoading = true,
                ExportPath = exportPath,
                IsPrintLandscape = overridingOrientation != null ? overridingOrientation.Value == PageOrientation.Landscape : settings != null && (bool) settings[(string.IsNullOrWhiteSpace(settingsPrefix) ? null : settingsPrefix + "_") + "PrintIsLandscape"]
            };
            // Shown first so it can display its loading state during the save.
            fixedDocumentViewerWindow.Show();

            var path = Path.GetTempFileName();

            // Invoke waits for the save to finish. At Background priority the dispatcher first
            // handles queued work of higher priority, such as rendering the window just shown.
            dispatcher.Invoke(DispatcherPriority.Background, new Action(() => document.SaveAsXpsDocument(path, settings, !string.IsNullOrWhiteSpace(settingsPrefix) ? settingsPrefix + "_" : null, overridingOrientation)));

            // A window closed during the save has nothing to show, so the temporary file is
            // removed, ignoring errors, and null is returned.
            if (!fixedDocumentViewerWindow.IsLoaded)
            {
                try { File.Delete(path); }
                catch { }

                return null;
            }

            var xpsDocument = new XpsDocument(path, FileAccess.Read);
            // The package must stay open while the viewer shows its pages, so it is closed, and
            // the file deleted, only when the window closes.
            fixedDocumentViewerWindow.Closed += (s, a) =>
            {
                xpsDocument.Close();
                try { File.Delete(path); }
                catch { }
            };
            
            fixedDocumentViewerWindow.IsIndeterminateLoading = false;
            fixedDocumentViewerWindow.Document = xpsDocument.GetFixedDocumentSequence();
            // Queued to clear any application-wide cursor override.
            dispatcher.BeginInvoke(new Action(() => Mouse.OverrideCursor = null));

            return fixedDocumentViewerWindow;
        }

        /// <summary>
        /// Shows the document in a viewer window set up from the document info: its title, and its
        /// page size and margins (in inches) when it has them. Returns null when the window is
        /// closed before the document is ready.
        /// </summary>
        public static Window PrintPreview(this FlowDocument document, Dispatcher dispatcher, DocumentInfo documentInfo)
        {
            var fixedDocumentViewerWindow = new FixedDocumentViewerWindow(documentInfo)
            {
                Title = documentInfo.Title,
                IsIndeterminateLoading = true
            };
            fixedDocumentViewerWindow.Show();

            var path = Path.GetTempFileName();
            dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                // Both page dimensions must be positive for any page setting to apply, and margins
                // convert at 96 pixels per inch like the page size. These changes remain on the
                // document afterwards.
                if (documentInfo.PageWidth > 0 && documentInfo.PageHeight > 0)
                {
                    document.PageWidth = MeasurementUnitUtilities.ConvertToPixels(documentInfo.PageWidth, 96d, MeasurementUnit.Inch);
                    document.PageHeight = MeasurementUnitUtilities.ConvertToPixels(documentInfo.PageHeight, 96d, MeasurementUnit.Inch);
                    document.PagePadding = new Thickness(
                        MeasurementUnitUtilities.ConvertToPixels(documentInfo.LeftMargin, 96d, MeasurementUnit.Inch),
                        MeasurementUnitUtilities.ConvertToPixels(documentInfo.TopMargin, 96d, MeasurementUnit.Inch),
                        MeasurementUnitUtilities.ConvertToPixels(documentInfo.RightMargin, 96d, MeasurementUnit.Inch),
                        MeasurementUnitUtilities.ConvertToPixels(documentInfo.BottomMargin, 96d, MeasurementUnit.Inch));
                    // A ColumnWidth equal to the width between the margins lays each page out as a
                    // single column.
                    document.ColumnWidth = document.PageWidth - document.PagePadding.Left - document.PagePadding.Right;
                }
                document.SaveAsXpsDocument(path);
            }));

            // Same closing and cleanup rules as the overload above.
            if (!fixedDocumentViewerWindow.IsLoaded)
            {
                try { File.Delete(path); }
                catch { }

                return null;
            }

            var xpsDocument = new XpsDocument(path, FileAccess.Read);
            fixedDocumentViewerWindow.Closed += (s, a) =>
            {
                xpsDocument.Close();
                try { File.Delete(path); }
                catch { }
            };

            fixedDocumentViewerWindow.IsIndeterminateLoading = false;
            fixedDocumentViewerWindow.Document = xpsDocument.GetFixedDocumentSequence();
            dispatcher.BeginInvoke(new Action(() => Mouse.OverrideCursor = null));

            return fixedDocumentViewerWindow;
        }

        /// <summary>
        /// A null path or document writes nothing. With settings, the page width, height and four
        /// margins are read as inches from the prefixed Print settings, each of which must exist
        /// and hold a double. They are converted at 96 pixels per inch, used for pagination and
        /// then restored, so the caller's document keeps its layout.
        /// </summary>
        public static void SaveAsXpsDocument(this FlowDocument flowDocument, string path, ApplicationSettingsBase settings = null, string settingsPrefix = null, PageOrientation? overridingOrientation = null)
        {
            if (path == null || flowDocument == null) return;
            
            var oldPageWidth = 0d;
            var oldPageHeight = 0d;
            var oldPagePadding = new Thickness(0);
            var oldColumnWidth = 0d;

            if (settings != null)
            {
                oldPageWidth = flowDocument.PageWidth;
                oldPageHeight = flowDocument.PageHeight;
                oldPagePadding = flowDocument.PagePadding;
                oldColumnWidth = flowDocument.ColumnWidth;

                flowDocument.PageWidth = MeasurementUnitUtilities.ConvertToPixels((double) settings[settingsPrefix + "PrintPageWidth"], 96d, MeasurementUnit.Inch);
                flowDocument.PageHeight = MeasurementUnitUtilities.ConvertToPixels((double) settings[settingsPrefix + "PrintPageHeight"], 96d, MeasurementUnit.Inch);

                if (overridingOrientation != null)
                {
                    // Width and height swap only when they disagree with the override. For
                    // example, 8.5 by 11 inch settings with Landscape have width below height, so
                    // the page becomes 11 by 8.5.
                    if (overridingOrientation == PageOrientation.Portrait && flowDocument.PageWidth > flowDocument.PageHeight || overridingOrientation == PageOrientation.Landscape && flowDocument.PageWidth < flowDocument.PageHeight)
                    {
                        var t = flowDocument.PageHeight;
                        flowDocument.PageHeight = flowDocument.PageWidth;
                        flowDocument.PageWidth = t;
                    }
                }

                flowDocument.PagePadding = new Thickness(
                    MeasurementUnitUtilities.ConvertToPixels((double) settings[settingsPrefix + "PrintLeftMargin"], 96d, MeasurementUnit.Inch),
                    MeasurementUnitUtilities.ConvertToPixels((double) settings[settingsPrefix + "PrintTopMargin"], 96d, MeasurementUnit.Inch),
                    MeasurementUnitUtilities.ConvertToPixels((double) settings[settingsPrefix + "PrintRightMargin"], 96d, MeasurementUnit.Inch),
                    MeasurementUnitUtilities.ConvertToPixels((double) settings[settingsPrefix + "PrintBottomMargin"], 96d, MeasurementUnit.Inch)
                );
                flowDocument.ColumnWidth = flowDocument.PageWidth - flowDocument.PagePadding.Left - flowDocument.PagePadding.Right;
            }
            
            // Any existing file, such as the empty one Path.GetTempFileName creates, is removed so
            // a new package is created; a failed delete is ignored.
            if (File.Exists(path))
            {
                try { File.Delete(path); }
                catch { }
            }

            using (var xpsDocument = new XpsDocument(path, FileAccess.ReadWrite))
            {
                var writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
                // Pagination uses the page size and padding in force at this point.
                writer.Write(((IDocumentPaginatorSource) flowDocument).DocumentPaginator);
                xpsDocument.Close();
            }

            if (settings != null)
            {
                flowDocument.PageWidth = oldPageWidth;
                flowDocument.PageHeight = oldPageHeight;
                flowDocument.PagePadding = oldPagePadding;
                flowDocument.ColumnWidth = oldColumnWidth;
            }
        }
    }
}
