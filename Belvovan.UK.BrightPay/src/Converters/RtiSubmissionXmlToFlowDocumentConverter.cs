using System;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;

using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Converters
{
    /// <summary>
    /// Converts an XML fragment into a FlowDocument.
    /// </summary>
    internal class RtiSubmissionXmlToFlowDocumentConverter : IValueConverter
    {
        #region Private Fields

        /// <summary>
        /// This is used to hold a transform stylesheet.
        /// </summary>
        private static XslCompiledTransform _xslt;

        #endregion

        /// <summary>
        /// Converts an XML fragment into a FlowDocument.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The target type to which the converter is trying to convert to.</param>
        /// <param name="parameter">An optional parameter to use in the converter.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A WPF FlowDocument representing the HMRC Generic XML, or null if no XML was supplied.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Check we have a valid value
            string xml = value as string;
            // A null value, a non-string value or an empty string all give null, so the viewer
            // shows no document.
            if (String.IsNullOrEmpty(xml)) return null;

            // Load the XML fragment into an XPath document
            XPathDocument xPathDocument;
            using (StringReader sr = new StringReader(xml))
            using (XmlReader xr = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                xPathDocument = new XPathDocument(xr);
            }

            // If we don't already have a transform, initialise it 
            if (_xslt == null)
            {
                // Load the XSLT into an XPath document to improve performance
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                // GetManifestResourceStream returns null unless the name exactly matches the
                // embedded resource, and loading the stylesheet then fails.
                Stream manifestResourceStream = executingAssembly.GetManifestResourceStream("Belvovan.UK.BrightPay.Resources.Xslt.RtiSubmissionXmlToFlowDocument.xslt");
                XPathDocument xsltPathDocument = new XPathDocument(manifestResourceStream);

                // Initialise and load the compiled transform
                _xslt = new XslCompiledTransform();
                // The stylesheet is compiled once and kept in a static field that all instances
                // share, so only the first conversion pays the compile cost.
                _xslt.Load(xsltPathDocument);
            }

            // Transform the XML into XAML
            string result;
            using (Utf8StringWriter sw = new Utf8StringWriter())
            {
                XsltArgumentList xsltArgumentList = new XsltArgumentList();
                // Extension functions that the stylesheet binds to the urn:Utilities namespace
                // resolve to this object's public methods. The URI must match the stylesheet's own
                // declaration.
                xsltArgumentList.AddExtensionObject("urn:Utilities", new XsltExtensionUtilities());
                _xslt.Transform(xPathDocument, xsltArgumentList, sw);
                // The output must be XAML whose root is a FlowDocument. XamlReader.Parse builds
                // it, and the cast below throws for any other root.
                result = sw.ToString();
            }

            // Return the generated FlowDocument
            return (FlowDocument)XamlReader.Parse(result);
        }

        /// <summary>
        /// Convert a target value into a source value.
        /// </summary>
        /// <remarks>Not supported by this converter.</remarks>
        /// <param name="value">The value to convert</param>
        /// <param name="targetType">The target type to which the converter is trying to convert to, in this case a string.</param>
        /// <param name="parameter">An optional parameter to use in the converter.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Always null.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way converter: nothing is ever converted back.
            return null;
        }
    }
}
