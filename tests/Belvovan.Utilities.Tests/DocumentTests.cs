using System.Globalization;
using System.Threading;
using Belvovan.Utilities.Documents;
using Xunit;

namespace Belvovan.Utilities.Tests
{
	public class DocumentTests
	{
		private static FlowDocument BuildDocument()
		{
			var table = new Table(new TableRow("Name", "Amount") { CellClassName = "th" }, new[] { new TableRow("Basic pay", "1,000.00"), new TableRow("Bonus", "250.00") });
			table.SetColumns(0.75, 0.25);
			var document = new FlowDocument(
				new Paragraph("Payslip & summary").WithClass("h1").WithStyles("font-size:20;text-align:center"),
				table)
			{
				Title = "Summary"
			};
			document.SetClasses(new Class<Paragraph>("h1", "font-weight:bold"));
			return document;
		}

		[Fact]
		public void DocumentIsWrittenAsXmlHtmlAndTextAndTheXmlReadsBack()
		{
			var document = BuildDocument();

			var xml = document.GetXml();
			var html = document.GetHtml();
			var text = document.GetPlainText();

			Assert.Contains("Payslip &amp; summary", xml);
			Assert.Contains("FontSize:20;", xml);
			Assert.Contains("<body", html);
			Assert.Contains("font-size:20px;", html);
			Assert.Contains("text-align:center;", html);
			Assert.Contains("Payslip & summary", text);
			Assert.Contains("Basic pay", html);
			Assert.Contains("250.00", xml);

			var parsed = FlowDocument.Parse(xml);
			Assert.Equal(xml, parsed.GetXml());
			Assert.Equal(text, parsed.GetPlainText());
		}

		[Fact]
		public void ColumnWidthsWrittenUnderOneCultureReadTheSameUnderAnother()
		{
			var culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				var xml = BuildDocument().GetXml();
				Assert.Contains("width=\"25%\"", FlowDocument.Parse(xml.Replace(",25", ".25")).GetHtml());
				Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
				Assert.Contains("width=\"25%\"", FlowDocument.Parse(xml).GetHtml());
				Assert.Contains("width=\"25%\"", FlowDocument.Parse(xml.Replace(".25", ",25")).GetHtml());
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}
	}
}
