using System;
using Belvovan.Utilities.Documents;
using Xunit;

namespace Belvovan.Utilities.Tests
{
	public class StyleSetTests
	{
		[Fact]
		public void CssNamesAreMappedToStylesAndWrittenBackPerFormat()
		{
			var paragraph = new Paragraph("x").WithStyles("color:#80FF0000;page-break-before:always;margin:1 2 3 4;text-decoration:strikethrough;border-spacing:0");

			Assert.True(paragraph.HasStyle(Style.Foreground));
			Assert.True(paragraph.HasStyle(Style.BreakPageBefore));
			Assert.True(paragraph.HasStyle(Style.CellSpacing));

			var html = new FlowDocument(paragraph).GetHtml();
			Assert.Contains("color:#FF000080;", html);
			Assert.Contains("page-break-before:always;", html);
			Assert.Contains("margin:1px 2px 3px 4px;", html);
			Assert.Contains("text-decoration:line-through;", html);
			Assert.Contains("border-spacing:0px;border-collapse:collapse;", html);
			Assert.Contains("background-color:LightGray;", new FlowDocument(new Paragraph("x").WithStyles("background-color:LightGray")).GetHtml());

			var xaml = new FlowDocument(new Paragraph("x").WithStyles("margin:1 2 3 4;font-weight:bold;page-break-before:true")).GetXaml();
			Assert.Contains("Margin=\"4 1 2 3\"", xaml);
			Assert.Contains("FontWeight=\"Bold\"", xaml);
			Assert.Contains("BreakPageBefore=\"True\"", xaml);
		}

		[Fact]
		public void AnEmptyValueRemovesAStyleAndAnUnknownKeyThrows()
		{
			var paragraph = new Paragraph("x").WithStyles("font-size:12;font-style:italic");

			paragraph.SetStyle("font-size", "");

			Assert.False(paragraph.HasStyle(Style.FontSize));
			Assert.True(paragraph.HasStyle(Style.FontStyle));
			Assert.Throws<ArgumentException>(() => paragraph.SetStyles("colour:red"));
		}

		[Fact]
		public void StoredStylesWithAnUnknownNameAreRejected()
		{
			var xml = new FlowDocument(new Paragraph("x").WithStyles("font-size:12")).GetXml();

			Assert.Equal(xml, FlowDocument.Parse(xml).GetXml());
			Assert.Throws<Exception>(() => FlowDocument.Parse(xml.Replace("FontSize:12", "Size:12")));
		}
	}
}
