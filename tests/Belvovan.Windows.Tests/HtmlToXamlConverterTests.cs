using System.Linq;
using System.Xml.Linq;
using Belvovan.Windows.Documents;
using Xunit;

namespace Belvovan.Windows.Tests
{
	public class HtmlToXamlConverterTests
	{
		private static readonly XNamespace Ns = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

		[Fact]
		public void SectionHtmlBecomesFlowDocumentBlocks()
		{
			string xaml = HtmlToXamlConverter.ConvertHtmlToXaml("<h2>Holidays</h2><p>You get <b>20 days</b> &amp; bank holidays.<br>Ask first.<p>Second<ul><li>One<li>Two</ul><table><tr><th>Day</th><td>Hours</td></tr></table>", true);

			XElement document = XElement.Parse(xaml);
			Assert.Equal(Ns + "FlowDocument", document.Name);
			Assert.Collection(document.Elements(),
				heading => Assert.Equal("Holidays", heading.Value),
				paragraph =>
				{
					Assert.Equal("20 days", paragraph.Element(Ns + "Bold").Value);
					Assert.Equal("You get 20 days & bank holidays.Ask first.", paragraph.Value);
					Assert.NotNull(paragraph.Element(Ns + "LineBreak"));
				},
				paragraph => Assert.Equal("Second", paragraph.Value),
				list => Assert.Equal(2, list.Elements(Ns + "ListItem").Count()),
				table => Assert.Equal(2, table.Descendants(Ns + "TableCell").Count()));
		}

		[Fact]
		public void FragmentHasNoFlowDocumentAroundIt()
		{
			string xaml = HtmlToXamlConverter.ConvertHtmlToXaml("Plain text", false);

			XElement paragraph = XElement.Parse(xaml);
			Assert.Equal(Ns + "Paragraph", paragraph.Name);
			Assert.Equal("Plain text", paragraph.Value);
		}
	}
}
