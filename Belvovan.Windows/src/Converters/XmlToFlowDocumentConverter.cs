using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;

namespace Belvovan.Windows.Converters
{
    /// <summary>
    /// Shows an XML string as an indented, monospaced flow document. Text that does not parse as
    /// XML is shown as it is.
    /// </summary>
    public class XmlToFlowDocumentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string xml = value as string ?? string.Empty;
            try
            {
                xml = XDocument.Parse(xml).ToString();
            }
            catch (XmlException)
            {
            }
            return new FlowDocument(new Paragraph(new Run(xml)))
            {
                FontFamily = new FontFamily("Consolas, Courier New"),
                FontSize = 12,
                TextAlignment = TextAlignment.Left,
                PageWidth = 2000
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
