/*
 * Turns a payslip into AE letter HTML: the employer builds the letter XML, which is parsed and run
 * through an XSLT stylesheet embedded in the assembly and kept compiled in a static field. Passing
 * bodyOnly sets the stylesheet's bodyOnly parameter.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System.IO;
    using System.Reflection;
    using System.Xml.Xsl;
    using System.Xml.XPath;
    using Belvovan.Utilities;

    public class AeLetter
    {
        private static XslCompiledTransform _transform;

        public static string GetHtml(Payslip payslip, bool bodyOnly = false)
        {
            var xml = payslip.Context.Employer.GetAeLetterXml(payslip);

            XPathDocument xpathDocument;

            using (var sr = new StringReader(xml))
            {
                xpathDocument = new XPathDocument(sr);
            }

            // The stylesheet is read from the embedded resource and compiled only on the first
            // call; later calls reuse the cached transform.
            if (_transform == null)
            {
                var xslResource = Assembly.GetExecutingAssembly()
                    .GetManifestResourceStream("Belvovan.IE.BrightPay.Data.Resources.Xslt.AeLetterXmlToHtml.xslt"); 
                var xslContents = new XPathDocument(xslResource);
                _transform = new XslCompiledTransform();
                _transform.Load(xslContents);
            }

            // Left null when bodyOnly is false, so the stylesheet runs with its own default
            // parameter values.
            XsltArgumentList argsList = null;

            if (bodyOnly)
            {
                argsList = new XsltArgumentList();

                if (bodyOnly)
                {
                    argsList.AddParam("bodyOnly", "", true);
                }
            }

            using (var sw = new Utf8StringWriter())
            {
                _transform.Transform(xpathDocument, argsList, sw);
                return sw.ToString();
            }
        }
    }
}
