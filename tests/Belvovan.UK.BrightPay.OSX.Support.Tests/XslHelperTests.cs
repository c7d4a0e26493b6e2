using System;
using System.IO;
using Belvovan.UK.BrightPay.OSX.Support;
using Xunit;

namespace Belvovan.UK.BrightPay.OSX.Support.Tests
{
    public class XslHelperTests
    {
        [Fact]
        public void XmlIsTransformedWithTheStylesheetAtThePathAndItsParameters()
        {
            var xsltPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xslt");
            File.WriteAllText(xsltPath,
                "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">" +
                "<xsl:output method=\"xml\" omit-xml-declaration=\"no\"/>" +
                "<xsl:param name=\"fontSize\"/><xsl:param name=\"fontFamily\"/>" +
                "<xsl:template match=\"/\"><html style=\"font-size:{$fontSize}px;font-family:{$fontFamily}\"><xsl:value-of select=\"//EmpRefs/PayeRef\"/></html></xsl:template>" +
                "</xsl:stylesheet>");
            try
            {
                var html = XslHelper.Transform("<FullPaymentSubmission><EmpRefs><PayeRef>123/AB456</PayeRef></EmpRefs></FullPaymentSubmission>",
                    xsltPath, XslHelper.XmlToHtmlXsltArgumentList(), null);

                Assert.Contains("encoding=\"utf-8\"", html);
                Assert.Contains("font-size:14px;font-family:Mono, Courier New, Courier, Verdana", html);
                Assert.Contains(">123/AB456</html>", html);
            }
            finally
            {
                File.Delete(xsltPath);
            }
        }
    }
}
