// Stand-in for PdfSharp.Xps.XpsConverter (the PDFsharp XPS-to-PDF converter, not served by any
// package feed). Only the called member is here: Convert(xpsPath, pdfPath, quality). Each XPS page
// is rendered to an image at 192 dpi and placed on a PDF page of the same size, so the text of the
// PDF is not selectable.
using System.IO;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace PdfSharp.Xps
{
    public static class XpsConverter
    {
        private const double Dpi = 192;

        /// <summary>
        /// Writes the pages of the XPS file as a PDF file. A quality from 1 to 100 stores the
        /// pages as JPEG images of that quality; 0 stores them losslessly (PNG).
        /// </summary>
        public static void Convert(string xpsFilename, string pdfFilename, int quality)
        {
            using (var xpsDocument = new XpsDocument(xpsFilename, FileAccess.Read))
            using (var pdfDocument = new PdfDocument())
            {
                DocumentPaginator paginator = xpsDocument.GetFixedDocumentSequence().DocumentPaginator;
                paginator.ComputePageCount();
                for (int i = 0; i < paginator.PageCount; i++)
                {
                    DocumentPage documentPage = paginator.GetPage(i);
                    var bitmap = new RenderTargetBitmap((int)(documentPage.Size.Width * Dpi / 96), (int)(documentPage.Size.Height * Dpi / 96), Dpi, Dpi, PixelFormats.Pbgra32);
                    var background = new DrawingVisual();
                    using (DrawingContext context = background.RenderOpen())
                        context.DrawRectangle(Brushes.White, null, new System.Windows.Rect(documentPage.Size));
                    bitmap.Render(background);
                    bitmap.Render(documentPage.Visual);

                    BitmapEncoder encoder = quality > 0 ? new JpegBitmapEncoder { QualityLevel = quality } : (BitmapEncoder)new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bitmap));
                    var imageStream = new MemoryStream();
                    encoder.Save(imageStream);
                    imageStream.Position = 0;

                    // 96 WPF units make an inch and 72 PDF points make an inch.
                    PdfPage pdfPage = pdfDocument.AddPage();
                    pdfPage.Width = XUnit.FromPoint(documentPage.Size.Width * 72 / 96);
                    pdfPage.Height = XUnit.FromPoint(documentPage.Size.Height * 72 / 96);
                    using (XGraphics graphics = XGraphics.FromPdfPage(pdfPage))
                    using (XImage image = XImage.FromStream(imageStream))
                        graphics.DrawImage(image, 0, 0, pdfPage.Width.Point, pdfPage.Height.Point);
                }
                pdfDocument.Save(pdfFilename);
            }
        }
    }
}
