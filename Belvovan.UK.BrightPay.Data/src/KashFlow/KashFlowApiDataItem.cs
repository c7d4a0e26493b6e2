/*
 * Reads one record from an XML response element, matching child elements by local name so that
 * namespace prefixes are ignored; a missing ID or Value child leaves that property null.
 */
using System.Xml.Linq;
using System.Xml.XPath;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data.KashFlow
{
  internal class KashFlowApiDataItem : JournalApiDataItem
  {
    public KashFlowApiDataItem(XElement element)
    {
      ID = (int?)element.XPathSelectElement("./*[local-name() = 'ID']");
      Key = element.XPathSelectElement("./*[local-name() = 'Name']")?.Value;
      Description = element.XPathSelectElement("./*[local-name() = 'Description']")?.Value;
      Value = (decimal?)element.XPathSelectElement("./*[local-name() = 'Value']");
    }
  }
}
