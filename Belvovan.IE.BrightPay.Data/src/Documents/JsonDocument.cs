/*
 * Wraps a JSON string as a printable flow document: the text is reformatted with ToFormattedJson,
 * placed in a single paragraph, and styled through the document's classes so that it renders in a
 * 12-size monospace font.
 */
using Microsoft.Win32;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Table = Belvovan.Utilities.Documents.Table;
using static Belvovan.Utilities.DebugUtilities;

namespace Belvovan.IE.BrightPay.Data.Documents
{
    public class JsonDocument : FlowDocument
    {
        public JsonDocument(string json)
        {
            // The "white-space:preserve" style tells the renderer to keep the line breaks and
            // indentation that the formatter inserted.
            Add(new Paragraph(json.ToFormattedJson()).WithStyles("white-space:preserve"));
            SetClasses(new Class<FlowDocument>("font-family:Courier New, Courier, monospace;font-size:12;"),
                new Class<Paragraph>("font-family:Courier New, Courier, monospace;font-size:12;"),
                new Class<Paragraph>("h1", "font-family:Swis721 BT, Helvetica Neue, Helvetica, Arial, sans-serif;margin:0;font-size:40;font-weight:normal;text-align:left", true),
                new Class("subtitle", "font-family:Swis721 Th BT, Helvetica Neue, Helvetica, Arial, sans-serif;font-weight:100;", false));

        }

    }    
    
}
