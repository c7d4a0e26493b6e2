using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Xps;
using FlowDocument = System.Windows.Documents.FlowDocument;

namespace Belvovan.Windows.Documents
{
    /// <summary>
    /// Saving documents as PDF files (through a temporary XPS file), protected by a password when
    /// one is given; nothing is written once the cancellation source is cancelled.
    /// </summary>
    public static class PdfFileExtensions
    {
        /// <summary>
        /// Converts the XPS file at this path to a PDF file at pdfPath.
        /// </summary>
        public static void SaveXpsDocumentToPdfFile(this string xpsPath, string pdfPath, string password, CancellationTokenSource cancellationTokenSource)
        {
            if (cancellationTokenSource?.IsCancellationRequested == true)
            {
                return;
            }

            if (string.IsNullOrEmpty(password))
            {
                XpsConverter.Convert(xpsPath, pdfPath, 0);
                return;
            }

            string unprotectedPath = Path.GetTempFileName();
            try
            {
                XpsConverter.Convert(xpsPath, unprotectedPath, 0);
                using (PdfDocument pdfDocument = PdfReader.Open(unprotectedPath, PdfDocumentOpenMode.Modify))
                {
                    pdfDocument.SecuritySettings.UserPassword = password;
                    pdfDocument.Save(pdfPath);
                }
            }
            finally
            {
                File.Delete(unprotectedPath);
            }
        }

        public static void SavePdfFile(this FixedDocument document, string pdfPath, string password, CancellationTokenSource cancellationTokenSource)
        {
            string xpsPath = Path.GetTempFileName();
            try
            {
                File.Delete(xpsPath);
                using (XpsDocument xpsDocument = new XpsDocument(xpsPath, FileAccess.ReadWrite))
                {
                    XpsDocument.CreateXpsDocumentWriter(xpsDocument).Write(document.DocumentPaginator);
                }

                xpsPath.SaveXpsDocumentToPdfFile(pdfPath, password, cancellationTokenSource);
            }
            finally
            {
                File.Delete(xpsPath);
            }
        }

        /// <summary>
        /// The document as a PDF file's bytes, laid out on the page of the document info.
        /// </summary>
        public static byte[] GetPdfBytes(this FlowDocument document, string password, DocumentInfo documentInfo, CancellationTokenSource cancellationTokenSource)
        {
            string xpsPath = Path.GetTempFileName();
            string pdfPath = Path.GetTempFileName();
            try
            {
                document.SaveAsXpsDocument(xpsPath, documentInfo);
                xpsPath.SaveXpsDocumentToPdfFile(pdfPath, password, cancellationTokenSource);
                return cancellationTokenSource?.IsCancellationRequested == true ? null : File.ReadAllBytes(pdfPath);
            }
            finally
            {
                File.Delete(xpsPath);
                File.Delete(pdfPath);
            }
        }

        /// <summary>
        /// Writes the document as an XPS file, on the page size and margins of the document info
        /// (in millimetres), in one column.
        /// </summary>
        public static void SaveAsXpsDocument(this FlowDocument document, string path, DocumentInfo documentInfo)
        {
            document.PageWidth = MeasurementUnitUtilities.ConvertToPixels(documentInfo.PageWidth, 96d, MeasurementUnit.Millimetre);
            document.PageHeight = MeasurementUnitUtilities.ConvertToPixels(documentInfo.PageHeight, 96d, MeasurementUnit.Millimetre);
            document.PagePadding = new Thickness(
                MeasurementUnitUtilities.ConvertToPixels(documentInfo.LeftMargin, 96d, MeasurementUnit.Millimetre),
                MeasurementUnitUtilities.ConvertToPixels(documentInfo.TopMargin, 96d, MeasurementUnit.Millimetre),
                MeasurementUnitUtilities.ConvertToPixels(documentInfo.RightMargin, 96d, MeasurementUnit.Millimetre),
                MeasurementUnitUtilities.ConvertToPixels(documentInfo.BottomMargin, 96d, MeasurementUnit.Millimetre));
            document.ColumnWidth = document.PageWidth - document.PagePadding.Left - document.PagePadding.Right;
            document.SaveAsXpsDocument(path);
        }

        /// <summary>
        /// The element that follows this one in its panel, as T (null when there is none or it is
        /// not a T).
        /// </summary>
        public static T GetNextSibling<T>(this FrameworkElement element) where T : class
        {
            if (!(element.Parent is Panel panel))
            {
                return null;
            }

            int index = panel.Children.IndexOf(element);
            return index + 1 < panel.Children.Count ? panel.Children[index + 1] as T : null;
        }
    }
}
