/*
 * Runs XSLT over an XML string and returns the output text, reusing compiled stylesheets from a
 * static cache when a key is given. Two helpers build the argument lists passed into Transform.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.OSX.Support
{
    // https://msdn.microsoft.com/en-us/library/system.xml.xsl.xslcompiledtransform(v=vs.110).aspx


    public class XslHelper
    {
        // http://stackoverflow.com/questions/10555729/best-way-to-cache-xslcompiledtransform-in-c-sharp
        private static Dictionary<string, XslCompiledTransform> transformCache = new Dictionary<string, XslCompiledTransform>();


        /// <summary>
        /// A cache hit returns the stored transform without looking at xsltPath, so each cacheKey
        /// must stand for one stylesheet path. A null key loads and compiles the stylesheet on
        /// every call and stores nothing.
        /// </summary>
        public static string Transform(string xml, string xsltPath, XsltArgumentList xsltArguments, string cacheKey)
        {
            XPathDocument source = null;

            // XmlDocument matches want we want (System.Xml.XmlDocument), but:
            //doc.Load(System.Xml.XmlReader 
            // loses all extensions. So change to just use strings...
            using (StringReader textReader = new StringReader(xml)) {
                 // XPathDocument reads the whole input in its constructor, so the reader can be
                 // disposed before the transform runs.
                 source = new XPathDocument(textReader);
            }
            

            XslCompiledTransform transform = null;

            if (cacheKey != null) {
               transformCache.TryGetValue(cacheKey, out transform);
            }

            if (transform == null || cacheKey == null) {

                // create and cache
                XPathDocument stylesheet =   
                    new XPathDocument(xsltPath);
        
                transform = new XslCompiledTransform();
                transform.Load(stylesheet);

                if (cacheKey != null) {
                   transformCache[cacheKey ] = transform;
                }
            }

            string result = null;
            using (var writer = new Utf8StringWriter()) {
               transform.Transform(
                    source, 
                    xsltArguments, 
                    writer);  
               result = writer.ToString();
            }

            return result;

        }




        /// <summary>
        /// Registers XsltExtensionUtilities under the urn:Utilities namespace and passes font,
        /// output and employer name parameters in the empty namespace. entities.Employer must be
        /// non-null.
        /// </summary>
        public static XsltArgumentList RtiSubmissionHtmlXsltArgumentList(Entities entities) {

            XsltArgumentList xslArg = new XsltArgumentList();
            xslArg.AddExtensionObject("urn:Utilities", new XsltExtensionUtilities());
            xslArg.AddParam("fontFamily", "", "Arial");
            xslArg.AddParam("fontSize", "", 12);
            xslArg.AddParam("output", "", "html");
            xslArg.AddParam("employerName", "", entities.Employer.Name);

            return xslArg;
        }



        /// <summary>
        /// Supplies only the two font parameters, with no extension object registered.
        /// </summary>
        public static XsltArgumentList XmlToHtmlXsltArgumentList() {

            XsltArgumentList xslArg = new XsltArgumentList();  
            xslArg.AddParam("fontFamily", "", "Mono, Courier New, Courier, Verdana");
            xslArg.AddParam("fontSize", "", 14);                    

            return xslArg;

        }

      
    }
}
